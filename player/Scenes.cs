/*
 * Builds the launcher and the puppet's display scene from bare game objects and hands each script
 * the references it expects. Every helper creates a new GameObject, and a new GameObject adds
 * itself to the engine's object list, so a scene is simply the objects created while Engine.Load
 * runs its builder. Control records each slider and toggle with the handler that Set calls, and
 * the three background toggles share one group list so that only one of them is on at a time. The
 * yorick flag chooses the Yorick or Mirror Mirror script types and adds either the eye colour part
 * or the mirror material part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The puppets' two scenes, built in code where the engine would load its scene files. The art is
/// left out: bones, lights and materials are named blank placeholders.
/// </summary>
public partial class Player
{
    /// <summary>
    /// Each call makes a fresh object of that name holding its Transform and the one new component.
    /// </summary>
    static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// Graphics also get a CanvasRenderer, whose alpha Show prints.
    /// </summary>
    static T Graphic<T>(string name) where T : Graphic, new()
    {
        var graphic = Add<T>(name);
        graphic.gameObject.AddComponent<CanvasRenderer>();
        return graphic;
    }

    /// <summary>
    /// A bone is an object with only a Transform, so scripts can move it and Show prints its pose.
    /// </summary>
    static Transform Bone(string name)
    {
        return new GameObject(name).transform;
    }

    /// <summary>
    /// Names count up from 0: Chips("KeyLightColor", 12) gives KeyLightColor0 to KeyLightColor11,
    /// each a Button with an Image.
    /// </summary>
    static List<Button> Chips(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i =>
        {
            var chip = Add<Button>(name + i);
            chip.gameObject.AddComponent<Image>();
            return chip;
        }).ToList();
    }

    /// <summary>A slider or toggle, wired to the handler that moving it calls.</summary>
    T Control<T>(string name, Action handler) where T : Selectable, new()
    {
        var control = Add<T>(name);
        // The control itself is the key, so Set can look up the handler from the component it
        // finds by name.
        handlers[control] = handler;
        return control;
    }

    void BuildLauncher()
    {
        // Both puppet types are held as PuppetType, so the three fields set below are the same for
        // either.
        PuppetType type = yorick ? Add<YorickPuppetType>("PuppetType") : Add<MirrorMirrorPuppetType>("PuppetType");
        type.displayName = yorick ? "Yorick" : "Mirror Mirror";
        // The pattern of a key only; it is not a key.
        type.placeholderSerialKey = yorick ? "YOR-XXXXXXX-XXXX" : "MR2-XXXXXXX-XXXX";
        // The same name the Player constructor registers for the display builder.
        type.displaySceneName = yorick ? "Yorick" : "MirrorMirror";

        // The dialog's two panels are plain objects, and its labels, buttons and field each get an
        // object of their own; the type command later finds this dialog by its type.
        var dialog = Add<RegistrationDialog>("RegistrationDialog");
        dialog.puppetType = type;
        dialog.registeredDialog = new GameObject("RegisteredDialog");
        dialog.registeredTitleLabel = Add<Text>("RegisteredTitle");
        dialog.unregisteredDialog = new GameObject("UnregisteredDialog");
        dialog.unregisteredTitleLabel = Add<Text>("UnregisteredTitle");
        dialog.serialNumberPlaceholder = Add<Text>("SerialNumberPlaceholder");
        dialog.demoButton = Add<Button>("DemoButton");
        dialog.registerButton = Add<Button>("RegisterButton");
        dialog.registrationField = Add<InputField>("RegistrationField");
    }

    void BuildDisplay()
    {
        MonoBehaviour configuration = yorick ? Add<YorickConfiguration>("Configuration") : Add<MirrorMirrorConfiguration>("Configuration");
        // Each panel name becomes both a field name and an object name: "camera" sets the field
        // cameraPanel to a new object named CameraPanel. GetField gives null for a missing field,
        // so both configuration classes need all six public fields.
        foreach (var panel in new[] { "main", "floating", "camera", "lighting", "appearance", "help" })
            configuration.GetType().GetField(panel + "Panel").SetValue(configuration,
                new GameObject(char.ToUpper(panel[0]) + panel.Substring(1) + "Panel"));

        var accessories = Add<AccessoriesController>("Accessories");
        // The first accessory has an empty parts list rather than null, and Glasses spans two
        // objects.
        accessories.accessories = new List<Accessory>
        {
            new Accessory { accessoryName = "None", parts = new List<GameObject>() },
            new Accessory { accessoryName = "Crown", parts = new List<GameObject> { new GameObject("Crown") } },
            new Accessory { accessoryName = "Glasses", parts = new List<GameObject> { new GameObject("GlassesFrame"), new GameObject("GlassesLenses") } },
        };

        var director = Add<CameraDirector>("CameraDirector");
        director.viewCamera = Add<Camera>("Camera");
        director.zoomSlider = Control<Slider>("ZoomSlider", director.ChangeCameraStatus);
        director.extent1 = new Vector3(0, 1, -10);
        director.extent2 = new Vector3(0, 1, -4);

        Add<FaderController>("Fader").fader = Graphic<Image>("FaderImage");

        var floater = Add<Floater>("Floater");
        floater.bone = Bone("FloatBone");
        floater.toggle = Control<Toggle>("FloatingToggle", floater.ChangeFloatingStatus);

        var waver = Add<Waver>("Waver");
        waver.bone = Bone("WaveBone");
        waver.extent1 = Quaternion.Euler(0, 0, -15);
        waver.extent2 = Quaternion.Euler(0, 0, 15);
        waver.toggle = Control<Toggle>("WavingToggle", waver.ChangeWavingStatus);

        var lights = Add<LightBank>("LightBank");
        lights.colors = LightBank.DefaultColors();
        lights.fillLightAnchor = Bone("FillLightAnchor");
        lights.fillLight = Add<Light>("FillLight");
        lights.fillLightColorButtons = Chips("FillLightColor", 12);
        // Both position sliders call the same UpdateLightPosition method of the bank.
        lights.fillLightPositionSlider = Control<Slider>("FillLightPosition", lights.UpdateLightPosition);
        lights.keyLightAnchor = Bone("KeyLightAnchor");
        lights.keyLight = Add<Light>("KeyLight");
        lights.keyLightColorButtons = Chips("KeyLightColor", 12);
        lights.keyLightPositionSlider = Control<Slider>("KeyLightPosition", lights.UpdateLightPosition);

        var look = Add<LookAroundController>("LookAround");
        look.looker = Bone("LookBone");
        // Looking sideways spans 60 degrees about y, from -30 to 30; the vertical pair spans 40
        // degrees about x, running from 20 down to -20.
        look.horizontalExtent1 = Quaternion.Euler(0, -30, 0);
        look.horizontalExtent2 = Quaternion.Euler(0, 30, 0);
        look.verticalExtent1 = Quaternion.Euler(20, 0, 0);
        look.verticalExtent2 = Quaternion.Euler(-20, 0, 0);

        var moods = Add<MoodChanger>("Moods");
        // The third slot is null, matching the third entry of each pose that Mood builds.
        moods.bones = new List<Transform> { Bone("BrowBone"), Bone("LidBone"), null };
        // Each mood lists one KeyCode in keyCodesToTrigger, so "key Alpha2" presses the key listed
        // for Angry.
        moods.moods = new List<Mood> { Mood("Calm", KeyCode.Alpha1, 0, 0), Mood("Angry", KeyCode.Alpha2, -0.1f, -20), Mood("Surprised", KeyCode.Alpha3, 0.2f, 10) };

        var mouth = Add<MouthController>("Mouth");
        mouth.jawBone = Bone("JawBone");
        mouth.mouthClosedPosition = new Vector3(0, -0.5f, 0);
        mouth.mouthClosedRotation = Quaternion.identity;
        mouth.mouthOpenPosition = new Vector3(0, -0.6f, 0.1f);
        mouth.mouthOpenRotation = Quaternion.Euler(25, 0, 0);

        var background = Add<ParticleSystemController>("Background");
        // Three particle slots line up with the three background toggles, and the first slot holds
        // no particle system.
        background.particleSystems = new List<ParticleSystem> { null, Add<ParticleSystem>("Snow"), Add<ParticleSystem>("Embers") };
        // The lambda calls Control once per index, giving BackgroundToggle0 to BackgroundToggle2,
        // all wired to the same handler.
        background.toggles = Enumerable.Range(0, 3).Select(i => Control<Toggle>("BackgroundToggle" + i, background.DidChangeBackground)).ToList();
        // All three toggles map to the one list, so turning any of them on through Set turns the
        // other two off; Set skips the toggle itself within the list.
        foreach (var toggle in background.toggles)
            groups[toggle] = background.toggles;

        Add<Quitter>("Quitter");

        var watermark = Add<Watermark>("Watermark");
        watermark.demoText = Graphic<Text>("DemoWatermark");
        watermark.demoText.text = "DEMO";
        watermark.watermarkObject = watermark.demoText.gameObject;
        // The watermark object starts inactive, so Step does not run scripts on it and Show marks
        // it as inactive.
        watermark.watermarkObject.SetActive(false);

        if (yorick)
        {
            var eyes = Add<YorickEyeColor>("EyeColor");
            eyes.colors = new List<Color> { Color.white, Color.red, Color.green, Color.blue };
            // Four chips match the four colours above.
            eyes.colorChipButtons = Chips("EyeColorChip", 4);
            eyes.eyes = new List<GameObject> { Eye("LeftEye"), Eye("RightEye") };
        }
        else
        {
            var style = Add<MirrorMirrorMaterial>("MirrorStyle");
            // Materials and skyboxes are parallel lists of three, one entry per style.
            style.materials = new List<Material> { new Material("Silver"), new Material("Gold"), new Material("Obsidian") };
            style.skyboxes = new List<Material> { new Material("SilverSky"), new Material("GoldSky"), new Material("ObsidianSky") };
            style.mirror = new GameObject("Mirror");
            // The mirror renderer holds two slots; the stub Renderer copies only slot 0 when its
            // material is first read.
            style.mirror.AddComponent<Renderer>().materials = new[] { new Material("Frame"), new Material("Glass") };
        }
    }

    /// <summary>A pose over the brow, the lids and the empty slot.</summary>
    static Mood Mood(string name, KeyCode key, float browRaise, float browTilt)
    {
        // Each list holds one entry per bone slot: brow, lid, then the empty slot. Angry (-0.1,
        // -20) puts the brow at y 0.9, tilted -20 degrees about z, and scales the lid's y by 0.8;
        // Surprised (0.2, 10) gives a brow y of 1.2 and a lid scale y of 1.4.
        var one = new Vector3(1, 1, 1);
        return new Mood
        {
            moodName = name,
            keyCodesToTrigger = new List<KeyCode> { key },
            positionsOfBones = new List<Vector3> { new Vector3(0, 1 + browRaise, 0), new Vector3(0, 0.8f, 0), default },
            rotationsOfBones = new List<Quaternion> { Quaternion.Euler(0, 0, browTilt), Quaternion.identity, Quaternion.identity },
            scalesOfBones = new List<Vector3> { one, new Vector3(1, 1 + browRaise * 2, 1), one },
        };
    }

    static GameObject Eye(string name)
    {
        var eye = new GameObject(name);
        // Each call makes a separate Material named Eye, so the two eyes never share one.
        eye.AddComponent<Renderer>().materials = new[] { new Material("Eye") };
        return eye;
    }
}
