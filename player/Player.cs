/*
 * Drives the engine from text commands: Main reads standard input a line at a time and passes each
 * line to Do until input ends or a script asks to quit. The constructor resets the engine, points
 * saved settings at the puppet's prefs file, registers builders for the launcher and the display
 * scene, loads the launcher and runs its first frame. Do splits off the command word: key, type,
 * click and set change input, a field or a control and then run frames through Frames, wait only
 * runs frames, and show prints every object with its components' state. Frames also gives a scene
 * loaded on the way its first frame, and Build empties handlers and groups before each scene wires
 * its own.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for one puppet: builds its scenes, runs frames and carries out the
/// user's commands, one a line.
/// </summary>
public partial class Player
{
    /// <summary>
    /// True for the yorick puppet; any other name builds the Mirror Mirror types and scene.
    /// </summary>
    readonly bool yorick;
    /// <summary>What each slider and toggle calls when the user moves it, as the scene wires it.</summary>
    readonly Dictionary<Selectable, Action> handlers = new Dictionary<Selectable, Action>();
    /// <summary>Toggles of which only one is on: turning one on turns the others off.</summary>
    readonly Dictionary<Toggle, List<Toggle>> groups = new Dictionary<Toggle, List<Toggle>>();
    /// <summary>
    /// Makes Frames print the quit notice once, although quitRequested stays set for every later
    /// call.
    /// </summary>
    bool quitShown;
    /// <summary>
    /// Counts Build calls; Frames compares it before and after stepping to notice that a scene was
    /// loaded.
    /// </summary>
    int scenesLoaded;

    public static int Main(string[] args)
    {
        if (args.Length != 1 || (args[0] != "yorick" && args[0] != "mirror"))
        {
            Console.WriteLine("usage: dotnet run --project player -- yorick|mirror");
            return 1;
        }
        // Each puppet keeps its settings in its own file, such as yorick.prefs, which setting
        // PlayerPrefs.filePath reads back at once.
        var player = new Player(args[0], args[0] + ".prefs");
        string line;
        // The quit flag is checked before each read, so a quit asked during one command ends the
        // loop before the next line is read.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
            player.Do(line);
        return 0;
    }

    public Player(string puppet, string prefsPath)
    {
        yorick = puppet == "yorick";
        // Reset comes first so that builders, objects, input and the quit flag left by an earlier
        // Player in the same process are gone before registering.
        Engine.Reset();
        PlayerPrefs.filePath = prefsPath;
        Engine.Register("Launcher", () => Build("Launcher", BuildLauncher));
        // Load sets Engine.sceneName before calling the builder, so the name printed by Build is
        // the one registered here.
        Engine.Register(yorick ? "Yorick" : "MirrorMirror", () => Build(Engine.sceneName, BuildDisplay));
        Engine.Load("Launcher");
        // Gives the launcher's scripts their Start and first Update before the first command
        // arrives.
        Frames(1);
    }

    void Build(string scene, Action build)
    {
        // Load has already destroyed the old scene's controls, so their entries are dropped before
        // the new scene adds its own.
        handlers.Clear();
        groups.Clear();
        build();
        scenesLoaded++;
        Console.WriteLine("scene loaded: " + scene);
    }

    /// <summary>Carries out one command; a line it can't carry out prints why.</summary>
    public void Do(string line)
    {
        // Splitting into at most two parts keeps the text after the command word in one piece for
        // type, which may contain spaces: "type AB C" gives the command "type" and the rest "AB
        // C".
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        var rest = words.Length > 1 ? words[1] : "";
        var args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "key": Hold(args); break;
                case "wait": Frames(Count(args, 0)); break;
                case "type": Type(rest); break;
                case "click": Click(args); break;
                case "set": Set(args); break;
                case "show": Show(); break;
                default: throw new ArgumentException("unknown command: " + words[0]);
            }
        }
        catch (Exception e)
        {
            // MethodInfo.Invoke wraps an exception thrown by the called method in
            // TargetInvocationException, so its inner message is printed; parse failures and the
            // ArgumentExceptions thrown here print their own message.
            Console.WriteLine("cannot do '" + line.Trim() + "': " + (e.InnerException ?? e).Message);
        }
    }

    /// <summary>Runs frames; a scene loaded on the way also gets its first frame.</summary>
    void Frames(int count)
    {
        // Build raises scenesLoaded when a step carries out a pending load, so a change in this
        // count means a new scene appeared.
        int loaded = scenesLoaded;
        for (int i = 0; i < count && !Application.quitRequested; i++)
            Engine.Step();
        // A load happens at the end of Step, after the scripts have run, so without this extra
        // step the new scene's Start would wait for the next command; one extra frame is run
        // however many loads there were.
        if (loaded != scenesLoaded && !Application.quitRequested)
            Engine.Step();
        if (Application.quitRequested && !quitShown)
        {
            quitShown = true;
            Console.WriteLine("quit was asked");
        }
    }

    static int Count(string[] args, int at)
    {
        if (args.Length <= at)
            throw new ArgumentException("a number of frames is missing");
        // Text such as "two" makes int.Parse throw FormatException, which Do prints; zero and
        // negative counts are refused below.
        int count = int.Parse(args[at], CultureInfo.InvariantCulture);
        if (count < 1)
            throw new ArgumentException("the number of frames must be at least 1");
        return count;
    }

    void Hold(string[] args)
    {
        // Fire1 is accepted beside the KeyCode names because Engine.Press works on plain strings,
        // which GetButton looks up by the same name.
        if (args.Length == 0 || (args[0] != "Fire1" && !Enum.IsDefined(typeof(KeyCode), args[0])))
            throw new ArgumentException("name a key: Fire1 or one of " + string.Join(", ", Enum.GetNames(typeof(KeyCode))));
        // Without a count the key is held for one frame; "key Escape 3" holds it for three frames,
        // and GetKeyDown sees it only in the first, since Step clears pressed.
        int frames = args.Length > 1 ? Count(args, 1) : 1;
        Engine.Press(args[0]);
        Frames(frames);
        Engine.Release(args[0]);
    }

    void Type(string text)
    {
        // Takes the first RegistrationDialog in object order; the whole rest of the line, spaces
        // included, becomes the field's text.
        var dialog = Scripts().OfType<RegistrationDialog>().FirstOrDefault();
        if (dialog == null)
            throw new ArgumentException("this scene has no registration field");
        dialog.registrationField.text = text;
        // The dialog's change handler is called directly after the text is set, and one frame then
        // runs so its effects show.
        dialog.OnRegistrationFieldChanged();
        Frames(1);
    }

    void Click(string[] args)
    {
        if (args.Length == 0)
            throw new ArgumentException("name a method");
        // Every argument after the method name must be an integer: "click Choose 3" looks for a
        // public method taking one parameter and passes 3 boxed as int, so Invoke throws
        // ArgumentException if that parameter is not an int.
        var call = args.Skip(1).Select(a => (object)int.Parse(a, CultureInfo.InvariantCulture)).ToArray();
        foreach (var script in Scripts())
        {
            // Scripts are tried in object order, and the first one with a fitting method is the
            // only one called.
            var method = script.GetType().GetMethod(args[0], BindingFlags.Public | BindingFlags.Instance);
            // Methods declared in the assembly that holds Component, such as MonoBehaviour's
            // StartCoroutine, are skipped, as is a method with the wrong number of parameters, so
            // a later script can still match.
            if (method != null && method.DeclaringType.Assembly != typeof(Component).Assembly
                && method.GetParameters().Length == call.Length)
            {
                method.Invoke(script, call);
                Frames(1);
                return;
            }
        }
        throw new ArgumentException("no component of this scene has a public " + args[0] + " taking " + call.Length + " number(s)");
    }

    void Set(string[] args)
    {
        if (args.Length != 2)
            throw new ArgumentException("say: set NAME VALUE");
        // Find gives the first object with that name, or null, which the ?. calls below carry
        // through to the error.
        var target = Engine.Find(args[0]);
        var slider = target?.GetComponent<Slider>();
        var toggle = target?.GetComponent<Toggle>();
        // A slider takes any float, for example "set ZoomSlider 0.5", while a toggle takes only on
        // or off.
        if (slider != null)
            slider.value = float.Parse(args[1], CultureInfo.InvariantCulture);
        else if (toggle != null && (args[1] == "on" || args[1] == "off"))
        {
            toggle.isOn = args[1] == "on";
            // Only turning a grouped toggle on clears the others: "set BackgroundToggle2 on" turns
            // toggles 0 and 1 off, while turning one off can leave none of them on.
            if (toggle.isOn && groups.TryGetValue(toggle, out var group))
                foreach (var other in group.Where(t => t != toggle))
                    other.isOn = false;
        }
        else
            throw new ArgumentException("no slider or toggle is named " + args[0] + " (a toggle takes on or off)");
        // The control's handler runs once after every set, even when the value did not change.
        handlers[slider ?? (Selectable)toggle]();
        Frames(1);
    }

    static IEnumerable<MonoBehaviour> Scripts()
    {
        // ToList fixes the list first, so a called script that creates or destroys objects does
        // not change the objects being enumerated; inactive objects' scripts are included.
        return Engine.Objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
    }

    void Show()
    {
        Console.WriteLine("scene " + Engine.sceneName + ", cursor " + (Cursor.visible ? "visible" : "hidden")
            + ", skybox " + (RenderSettings.skybox?.name ?? "none"));
        foreach (var g in Engine.Objects)
        {
            var t = g.transform;
            // Inactive objects are still listed and marked; the Transform is left out of the
            // component list because its values are printed first.
            Console.WriteLine(g.name + (g.activeSelf ? "" : " (inactive)") + ": position " + t.localPosition
                + " rotation " + t.localEulerAngles + " scale " + t.localScale
                + string.Concat(g.GetComponents<Component>().Where(c => c != t).Select(c => " | " + Describe(c))));
        }
    }

    static string Describe(Component c)
    {
        // Text is a Graphic and Slider, Toggle and InputField are Selectables, so they come before
        // those cases; any other Selectable prints as Button and any other Graphic prints as
        // Image.
        switch (c)
        {
            case Light l: return "Light " + l.color;
            case ParticleSystem p: return "ParticleSystem " + (p.isPlaying ? "playing" : "stopped");
            case Renderer r: return "Renderer " + string.Join(", ", r.materials.Select(m => m.name + " " + m.color));
            case CanvasRenderer r: return "CanvasRenderer alpha " + Number(r.GetAlpha());
            case Text t: return "Text \"" + t.text + "\" " + t.color;
            case Graphic i: return "Image " + i.color;
            case Slider s: return "Slider " + Number(s.value);
            case Toggle t: return "Toggle " + (t.isOn ? "on" : "off");
            case InputField f: return "InputField \"" + f.text + "\"";
            case Selectable b: return "Button " + (b.interactable ? "interactable" : "not interactable");
            case MonoBehaviour script: return script.GetType().Name + Values(script);
            default: return c.GetType().Name;
        }
    }

    /// <summary>A script's public numbers, flags and texts.</summary>
    static string Values(MonoBehaviour script)
    {
        // Only fields and properties of exactly these four types are shown; lists, colours and
        // other types give null and are skipped, as is a string member that holds null.
        var shown = new[] { typeof(float), typeof(int), typeof(bool), typeof(string) };
        // Members declared in the engine's own classes, such as name, are left out, so only the
        // script's own members appear.
        var members = script.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
            .Where(m => m.DeclaringType.Assembly != typeof(Component).Assembly);
        var text = "";
        foreach (var m in members)
        {
            object value = m is FieldInfo f && shown.Contains(f.FieldType) ? f.GetValue(script)
                : m is PropertyInfo p && shown.Contains(p.PropertyType) ? p.GetValue(script) : null;
            if (value != null)
                text += " " + m.Name + "=" + (value is float v ? Number(v) : value);
        }
        return text;
    }

    static string Number(float value)
    {
        // Keeps up to three decimals and drops trailing zeros, always with a dot: 2f gives "2" and
        // 0.12345f gives "0.123".
        return value.ToString("0.###", CultureInfo.InvariantCulture);
    }
}
