/*
 * Plays each puppet through Player as text commands (type, click, set, key, wait) and checks the
 * results through Scene's lookups by object name. Most tests open the display scene with
 * Scene.Demo on a fresh prefs path. Only the settings test passes one path to two runs. Assertions
 * also read engine-wide state such as Engine.sceneName, Cursor.visible, RenderSettings.skybox and
 * Application.quitRequested, so these tests rely on running one at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, through the player's scenes, in demo mode.</summary>
public class JobTests
{
    [Theory]
    [InlineData("yorick", "Yorick", "YOR-", "Yorick")]
    [InlineData("mirror", "Mirror Mirror", "MR2-", "MirrorMirror")]
    public void LauncherOffersTheDemoAndOpensTheDisplay(string puppet, string title, string prefix, string display)
    {
        // A fresh player starts in the launcher, unregistered. The title and the serial-number
        // placeholder come from the puppet, e.g. "Mirror Mirror" and a placeholder starting
        // "MR2-".
        var player = new Player(puppet, Scene.NewPrefs());
        Assert.Equal(title, Scene.Get<Text>("UnregisteredTitle").text);
        Assert.StartsWith(prefix, Scene.Get<Text>("SerialNumberPlaceholder").text);
        Assert.True(Scene.Object("UnregisteredDialog").activeSelf);
        Assert.False(Scene.Object("RegisteredDialog").activeSelf);

        // KeyTests rejects this shape of key for both puppets. So the demo button stays, the
        // register button stays hidden, and clicking register anyway leaves the scene at Launcher.
        player.Do("type " + prefix + "QWERTYU-1234");
        Assert.True(Scene.Object("DemoButton").activeSelf);
        Assert.False(Scene.Object("RegisterButton").activeSelf);
        player.Do("click DidClickRegister");
        Assert.Equal("Launcher", Engine.sceneName);

        // The display scene name can differ from the title, e.g. "MirrorMirror" without the space.
        player.Do("click DidClickDemo");
        Assert.Equal(display, Engine.sceneName);
    }

    [Fact]
    public void DemoWatermarkFadesOutAndBackIn()
    {
        var player = Scene.Demo("yorick");
        Assert.True(Scene.Object("DemoWatermark").activeSelf);
        // The watermark is active but starts transparent. It is still 0 at 590 waits, 1 at 610 and
        // 0 again at 910, so it fades in between 590 and 610. The stub's CrossFadeAlpha sets alpha
        // at once, so each check sees the target value.
        Assert.Equal(0, Scene.Get<CanvasRenderer>("DemoWatermark").GetAlpha());
        player.Do("wait 590");
        Assert.Equal(0, Scene.Get<CanvasRenderer>("DemoWatermark").GetAlpha());
        player.Do("wait 20");
        Assert.Equal(1, Scene.Get<CanvasRenderer>("DemoWatermark").GetAlpha());
        player.Do("wait 300");
        Assert.Equal(0, Scene.Get<CanvasRenderer>("DemoWatermark").GetAlpha());
    }

    [Fact]
    public void EscapeAndButtonsOpenOnePanelAtATime()
    {
        var player = Scene.Demo("mirror");
        // The help panel and the cursor show at start. The first Escape hides both, the second
        // opens the main panel, and a panel button swaps main for camera.
        Assert.True(Scene.Object("HelpPanel").activeSelf);
        Assert.True(Cursor.visible);
        player.Do("key Escape");
        Assert.False(Scene.Object("HelpPanel").activeSelf);
        Assert.False(Cursor.visible);
        player.Do("key Escape");
        Assert.True(Scene.Object("MainPanel").activeSelf);
        player.Do("click ShowCameraPanel");
        Assert.True(Scene.Object("CameraPanel").activeSelf);
        Assert.False(Scene.Object("MainPanel").activeSelf);
    }

    [Fact]
    public void SelectAccessoryShowsOnlyItsParts()
    {
        var player = Scene.Demo("yorick");
        // Index 2 shows both glasses parts and hides the crown. The settings test pairs index 1
        // with the crown.
        player.Do("click SelectAccessory 2");
        Assert.True(Scene.Object("GlassesFrame").activeSelf);
        Assert.True(Scene.Object("GlassesLenses").activeSelf);
        Assert.False(Scene.Object("Crown").activeSelf);
    }

    [Fact]
    public void CameraZoomsBetweenExtentsAndTurnsInSteps()
    {
        var player = Scene.Demo("mirror");
        // Zoom 0.5 puts the camera at z = −7, and the settings test pairs zoom 1 with −4. One
        // rotate step turns the camera 90° about z.
        player.Do("set ZoomSlider 0.5");
        Assert.Equal(-7, Scene.Object("Camera").transform.position.z, 3);
        player.Do("click RotateCameraAStep");
        Assert.Equal(90, Scene.Angles("Camera").z, 3);
    }

    [Fact]
    public void FKeyFadesToBlackAndAMoodKeyLiftsIt()
    {
        var player = Scene.Demo("yorick");
        // F flips the fader between black (alpha 1) and clear (0). A mood key pressed while black
        // clears it without a second F.
        player.Do("key F");
        Assert.Equal(1, Scene.Get<CanvasRenderer>("FaderImage").GetAlpha());
        player.Do("key F");
        Assert.Equal(0, Scene.Get<CanvasRenderer>("FaderImage").GetAlpha());
        player.Do("key F");
        player.Do("key Alpha2");
        Assert.Equal(0, Scene.Get<CanvasRenderer>("FaderImage").GetAlpha());
    }

    [Fact]
    public void FloatingBobsAndRestsWhenOff()
    {
        var player = Scene.Demo("mirror");
        // After 60 waits the bone's height is expected to equal sin(1). Turning floating off puts
        // it back at exactly 0, with no tolerance.
        player.Do("wait 60");
        Assert.Equal(Mathf.Sin(1), Scene.Object("FloatBone").transform.localPosition.y, 3);
        player.Do("set FloatingToggle off");
        Assert.Equal(0, Scene.Object("FloatBone").transform.localPosition.y);
    }

    [Fact]
    public void ColourChipsAndSlidersSetTheLights()
    {
        var player = Scene.Demo("yorick");
        // The chosen chip is disabled and shrunk to 0.8 scale, while the other chips stay
        // clickable.
        player.Do("click SetFillLightColor 7");
        Assert.Equal(Color.magenta, Scene.Get<Light>("FillLight").color);
        Assert.False(Scene.Get<Button>("FillLightColor7").interactable);
        Assert.Equal(0.8f, Scene.Object("FillLightColor7").transform.localScale.x);
        Assert.True(Scene.Get<Button>("FillLightColor3").interactable);
        // Light positions act as fractions of a turn. 0.25 gives 90°, and the settings test pairs
        // 0.5 with 180° and 0.75 with 270°.
        player.Do("set KeyLightPosition 0.25");
        Assert.Equal(90, Scene.Angles("KeyLightAnchor").z, 3);
    }

    [Fact]
    public void ArrowKeysTurnTheLookerAndItComesBack()
    {
        var player = Scene.Demo("mirror");
        // A held key takes a count of steps. 30 steps of RightArrow give 30° of yaw, while 30 of
        // UpArrow read 340°, i.e. −20° wrapped into 0–360. Thirty idle waits bring both back to 0.
        player.Do("key RightArrow 30");
        Assert.Equal(30, Scene.Angles("LookBone").y, 3);
        player.Do("key UpArrow 30");
        Assert.Equal(340, Scene.Angles("LookBone").x, 3);
        player.Do("wait 30");
        Assert.Equal(0, Scene.Angles("LookBone").y, 3);
        Assert.Equal(0, Scene.Angles("LookBone").x, 3);
    }

    [Fact]
    public void MoodKeyEasesTheBonesToItsPose()
    {
        var player = Scene.Demo("yorick");
        // One press leaves the brow between 1.01 and 1.19, so the pose is eased in. 60 more waits
        // reach the target: brow at 1.2, tilted 10°, lid scaled to 1.4.
        player.Do("key Alpha3");
        var brow = Scene.Object("BrowBone").transform;
        Assert.InRange(brow.localPosition.y, 1.01f, 1.19f);
        player.Do("wait 60");
        Assert.Equal(1.2f, brow.localPosition.y, 3);
        Assert.Equal(10, Scene.Angles("BrowBone").z, 2);
        Assert.Equal(1.4f, Scene.Object("LidBone").transform.localScale.y, 3);
    }

    [Fact]
    public void FireOrShiftOpensTheJawAndReleaseClosesIt()
    {
        var player = Scene.Demo("mirror");
        // 30 steps of Fire1 open the mouth halfway. 90 more of RightShift stop at 1, not beyond,
        // with the jaw turned 25°.
        player.Do("key Fire1 30");
        Assert.Equal(0.5f, Scene.Get<MouthController>("Mouth").amountOpen, 3);
        player.Do("key RightShift 90");
        Assert.Equal(1, Scene.Get<MouthController>("Mouth").amountOpen);
        Assert.Equal(25, Scene.Angles("JawBone").x, 2);
        player.Do("wait 60");
        Assert.Equal(-0.5f, Scene.Object("JawBone").transform.localPosition.y, 3);
    }

    [Fact]
    public void BackgroundTogglesChooseTheParticles()
    {
        var player = Scene.Demo("yorick");
        // The background toggles act as one group: turning 1 on switches 2 off, and only the
        // chosen toggle's particles play.
        player.Do("set BackgroundToggle2 on");
        Assert.True(Scene.Get<ParticleSystem>("Embers").isPlaying);
        Assert.False(Scene.Get<ParticleSystem>("Snow").isPlaying);
        player.Do("set BackgroundToggle1 on");
        Assert.True(Scene.Get<ParticleSystem>("Snow").isPlaying);
        Assert.False(Scene.Get<ParticleSystem>("Embers").isPlaying);
        Assert.False(Scene.Get<Toggle>("BackgroundToggle2").isOn);
    }

    [Fact]
    public void WavingSwaysAndRestsInTheMiddleWhenOff()
    {
        var player = Scene.Demo("mirror");
        player.Do("wait 60");
        // The sway follows the same sine as floating, scaled to 15° on z.
        Assert.Equal(Mathf.Sin(1) * 15, Scene.Angles("WaveBone").z, 2);
        player.Do("set WavingToggle off");
        Assert.Equal(0, Scene.Angles("WaveBone").z, 3);
    }

    [Fact]
    public void EyeColourChipsTintBothEyes()
    {
        var player = Scene.Demo("yorick");
        player.Do("click ChangeEyeColor 3");
        Assert.Equal(Color.blue, Scene.Get<Renderer>("LeftEye").material.color);
        Assert.Equal(Color.blue, Scene.Get<Renderer>("RightEye").material.color);
        Assert.False(Scene.Get<Button>("EyeColorChip3").interactable);
    }

    [Fact]
    public void SelectStyleSetsTheMirrorsSecondSlotAndTheSkybox()
    {
        var player = Scene.Demo("mirror");
        player.Do("click SelectStyle 1");
        // Only the second material slot follows the style; the first keeps "Frame".
        var slots = Scene.Get<Renderer>("Mirror").materials;
        Assert.Equal(new[] { "Frame", "Gold" }, new[] { slots[0].name, slots[1].name });
        Assert.Equal("GoldSky", RenderSettings.skybox.name);
    }

    [Fact]
    public void QuitButtonAsksToQuit()
    {
        var player = Scene.Demo("yorick");
        Assert.False(Application.quitRequested);
        player.Do("click DidHitQuitButton");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void SettingsComeBackOnTheNextRun()
    {
        // Both yorick runs share one prefs path, so the second run loads what the first saved.
        // Mirror gets its own path for its style check.
        var prefs = Scene.NewPrefs();
        var player = Scene.Demo("yorick", prefs);
        foreach (var line in new[] { "click SelectAccessory 1", "set ZoomSlider 1", "click RotateCameraAStep",
            "set FloatingToggle off", "set WavingToggle off", "click SetFillLightColor 8", "click SetKeyLightColor 10",
            "set FillLightPosition 0.5", "set KeyLightPosition 0.75", "set BackgroundToggle1 on", "click ChangeEyeColor 2" })
            player.Do(line);

        // Every value checked below must come from the first run's saved settings.
        Scene.Demo("yorick", prefs);
        Assert.True(Scene.Object("Crown").activeSelf);
        Assert.Equal(-4, Scene.Object("Camera").transform.position.z, 3);
        Assert.Equal(90, Scene.Angles("Camera").z, 3);
        Assert.False(Scene.Get<Toggle>("FloatingToggle").isOn);
        Assert.False(Scene.Get<Toggle>("WavingToggle").isOn);
        Assert.Equal(Color.red, Scene.Get<Light>("FillLight").color);
        Assert.Equal(Color.yellow, Scene.Get<Light>("KeyLight").color);
        Assert.Equal(180, Scene.Angles("FillLightAnchor").z, 3);
        Assert.Equal(270, Scene.Angles("KeyLightAnchor").z, 3);
        Assert.True(Scene.Get<ParticleSystem>("Snow").isPlaying);
        Assert.Equal(Color.green, Scene.Get<Renderer>("LeftEye").material.color);

        var mirror = Scene.NewPrefs();
        Scene.Demo("mirror", mirror).Do("click SelectStyle 2");
        Scene.Demo("mirror", mirror);
        Assert.Equal("ObsidianSky", RenderSettings.skybox.name);
    }
}
