/*
 * Checks edge cases behind the job tests by reaching into the scene directly. It covers toggles
 * set by hand, prefs edited before a run, mood lists trimmed at runtime and bad command lines.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void HighestToggleOnWinsTheBackground()
    {
        Scene.Demo("yorick");
        // The stub's toggles fire nothing, so both are set and the change handler is called by
        // hand. The higher toggle wins, and the lower is cleared.
        Scene.Get<Toggle>("BackgroundToggle1").isOn = true;
        Scene.Get<Toggle>("BackgroundToggle2").isOn = true;
        Scene.Get<ParticleSystemController>("Background").DidChangeBackground();
        Assert.True(Scene.Get<ParticleSystem>("Embers").isPlaying);
        Assert.False(Scene.Get<ParticleSystem>("Snow").isPlaying);
        Assert.False(Scene.Get<Toggle>("BackgroundToggle1").isOn);
    }

    [Fact]
    public void AccessoryIndexOutsideTheListHidesEveryPart()
    {
        var prefs = Scene.NewPrefs();
        // Index 7 is saved, reloaded, and hides every accessory part.
        Scene.Demo("mirror", prefs).Do("click SelectAccessory 7");
        Scene.Demo("mirror", prefs);
        foreach (var part in new[] { "Crown", "GlassesFrame", "GlassesLenses" })
            Assert.False(Scene.Object(part).activeSelf);
    }

    [Fact]
    public void NegativeRotationStepComesBackIntoRange()
    {
        var player = new Player("yorick", Scene.NewPrefs());
        // A rotation of −1 written before the demo loads as 270°. After a slider change, the saved
        // value reads 3.
        PlayerPrefs.SetInt("rotate", -1);
        player.Do("click DidClickDemo");
        Assert.Equal(270, Scene.Angles("Camera").z, 3);
        player.Do("set ZoomSlider 0");
        Assert.Equal(3, PlayerPrefs.GetInt("rotate"));
    }

    [Fact]
    public void MoodThatDoesNotFitTheBones()
    {
        var player = Scene.Demo("mirror");
        var changer = Scene.Get<MoodChanger>("Moods");
        var brow = Scene.Object("BrowBone").transform;

        // Too few positions: that mood's pose is skipped, and the others still work.
        changer.moods[1].positionsOfBones.RemoveAt(0);
        // moods[1] is the Alpha2 mood, so with its pose skipped the brow stays at height 1.
        player.Do("key Alpha2 30");
        Assert.Equal(1, brow.localPosition.y, 3);
        player.Do("key Alpha3 30");
        Assert.InRange(brow.localPosition.y, 1.1f, 1.2f);

        // Too few rotations: mood changes stop altogether.
        changer.moods[0].rotationsOfBones.RemoveAt(0);
        player.Do("key Alpha1");
        // Once the broken mood is chosen, no MoodChanger is found on Moods.
        Assert.Null(Scene.Get<MoodChanger>("Moods"));
        float y = brow.localPosition.y;
        player.Do("key Alpha3 30");
        Assert.Equal(y, brow.localPosition.y);
    }

    [Fact]
    public void PlayerSaysWhyALineFailsAndGoesOn()
    {
        var player = Scene.Demo("mirror");
        var said = new StringWriter();
        var console = Console.Out;
        Console.SetOut(said);
        try
        {
            // Each of the seven bad lines prints one "cannot do" message, counted below. The
            // finally block restores the console.
            foreach (var line in new[] { "jump", "key Q", "wait", "click Nope", "set ZoomSlider far", "set Nothing 1", "click SetKeyLightColor 40" })
                player.Do(line);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal(7, said.ToString().Split("cannot do").Length - 1);
        player.Do("click SelectStyle 1");
        Assert.Equal("GoldSky", RenderSettings.skybox.name);
    }
}
