// The host example: it plays Unity's part for the game's scripts, on the stand-ins of stubs/. It
// registers the two scenes, loads scene 0 and runs frames of 1/60 s, taking one command a line
// from standard input (see README.md).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Parses the switches into engine globals, gives build slots 0 and 1 the two scene builders, loads
/// scene 0 and runs one frame before any command is read. Each input line is split on spaces and
/// passed to Run. Run feeds Input and Engine, or calls script methods through reflection, or prints
/// objects. The frame commands advance Engine in steps of FrameTime. A failing line prints its
/// error to standard error and the loop carries on. The loop stops at end of input or once
/// Application.quitting is set.
/// </summary>
static class Program
{
    /// <summary>
    /// Every frame advances by this fixed step, so one simulated second is 60 frames.
    /// </summary>
    const float FrameTime = 1f / 60;

    static int Main(string[] args)
    {
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".asteroids");
        // A switch that takes a value reads it with args[++i], so the loop then skips that value.
        for (int i = 0; i < args.Length; i++)
            switch (args[i])
            {
                case "--data": data = args[++i]; break;
                case "--platform": Application.platform = Enum.Parse<RuntimePlatform>(args[++i]); break;
                case "--density":
                    // Screen.dpi is derived from the density as 160 × density, so --density 2
                    // gives 320 dpi.
                    AndroidJavaObject.density = Number(args[++i]);
                    Screen.dpi = 160 * AndroidJavaObject.density;
                    break;
                case "--culture": CultureInfo.CurrentUICulture = new CultureInfo(args[++i]); break;
                case "--invincible": Scenes.invincible = true; break;
                default:
                    Console.Error.WriteLine("usage: Host [--data DIR] [--platform NAME] [--density D] [--culture CODE] [--invincible] < commands");
                    return 2;
            }
        // The folder is created before it becomes persistentDataPath, so files written there have
        // somewhere to go.
        Directory.CreateDirectory(data);
        Application.persistentDataPath = data;
        // Index 0 gets the menu builder and index 1 the level builder, and LoadScene(0) then
        // builds the menu.
        SceneManager.buildSettings[0] = Scenes.BuildMenu;
        SceneManager.buildSettings[1] = Scenes.BuildLevel;
        SceneManager.LoadScene(0);
        Engine.Frame(FrameTime);

        string line;
        // Application.quitting is tested before each read, so once a script quits, no further
        // input is consumed.
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception exception)
            {
                // Reflection wraps an exception thrown inside an invoked method in a
                // TargetInvocationException, so the inner message is shown when there is one.
                Console.Error.WriteLine("error in '" + line + "': " + (exception.InnerException ?? exception).Message);
            }
        }
        return 0;
    }

    static void Run(string[] command)
    {
        // Blank lines and lines starting with # are ignored.
        if (command.Length == 0 || command[0].StartsWith("#"))
            return;
        switch (command[0])
        {
            case "frames": Frames(int.Parse(command[1])); break;
            // Seconds become frames at 60 per second, rounded: 0.5 gives 30 frames, 0.51 gives
            // 30.6 and so 31.
            case "seconds": Frames((int)Math.Round(Number(command[1]) * 60)); break;
            // The optional fourth word is the method's argument; when it is absent, null is passed
            // on.
            case "click": Click(Find(command[1]), command[2], command.Length > 3 ? command[3] : null); break;
            case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(command[1])); break;
            case "touch":
                // The format is touch ID PHASE X Y, where PHASE is a TouchPhase name. The touch is
                // appended, so several fingers can be recorded before frames run.
                var touch = new Touch { fingerId = int.Parse(command[1]), phase = Enum.Parse<TouchPhase>(command[2]), position = new Vector2(Number(command[3]), Number(command[4])) };
                Input.touches = Input.touches.Append(touch).ToArray();
                break;
            case "axis":
                Input.axes["Horizontal"] = Number(command[1]);
                Input.axes["Vertical"] = Number(command[2]);
                break;
            case "pointer": Pointer(Find(command[1]), command[2]); break;
            // hit and leave report the start or end of a contact between two named objects,
            // through Engine.Contact.
            case "hit": Engine.Contact(Find(command[1]), Find(command[2]), true); break;
            case "leave": Engine.Contact(Find(command[1]), Find(command[2]), false); break;
            // Only the word on sends true; any other word sends false.
            case "pause": Engine.Broadcast("OnApplicationPause", command[1] == "on"); break;
            case "show":
                if (command.Length > 1)
                    ShowObject(Find(command[1]));
                else
                    Show();
                break;
            default: throw new ArgumentException("unknown command");
        }
    }

    /// <summary>
    /// The loop stops early when a frame sets Application.quitting.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count && !Application.quitting; i++)
            Engine.Frame(FrameTime);
    }

    /// <summary>
    /// The invariant culture keeps the dot as the decimal separator, whatever the machine's culture
    /// is.
    /// </summary>
    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    /// <summary>
    /// NAME or NAME#N, the Nth active object of that name.
    /// </summary>
    static GameObject Find(string name)
    {
        // N counts from 1 among the active objects of that name, in Engine.objects order: Star#2
        // is the second active Star. Without #, the first one is taken.
        string[] parts = name.Split('#');
        int n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        // ElementAtOrDefault gives null when there are fewer matches than N, and that case becomes
        // the error below.
        GameObject found = Engine.objects.Where(go => go.name == parts[0] && go.activeInHierarchy).ElementAtOrDefault(n - 1);
        if (found == null)
            throw new ArgumentException("no active object " + name);
        return found;
    }

    /// <summary>
    /// A UI button's onClick: METHOD, with an int or bool argument, on the script that has it.
    /// </summary>
    static void Click(GameObject go, string method, string argument)
    {
        // The first component whose type has a public method of that name gets the call. GetMethod
        // sees only public methods and throws if the name is overloaded.
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo target = script.GetType().GetMethod(method);
            if (target == null)
                continue;
            ParameterInfo[] parameters = target.GetParameters();
            // The argument is parsed as a bool when the first parameter is bool, otherwise as an
            // int. A missing argument makes either parse throw.
            object[] values = parameters.Length == 0 ? null
                : new object[] { parameters[0].ParameterType == typeof(bool) ? bool.Parse(argument) : int.Parse(argument) };
            target.Invoke(script, values);
            return;
        }
        throw new ArgumentException(go.name + " has no " + method);
    }

    static void Pointer(GameObject go, string what)
    {
        // One empty event object is passed to every handler of the chosen kind.
        var data = new PointerEventData();
        // Any word other than down or up sends a pointer exit.
        if (what == "down")
            foreach (IPointerDownHandler handler in go.GetComponents<IPointerDownHandler>())
                handler.OnPointerDown(data);
        else if (what == "up")
            foreach (IPointerUpHandler handler in go.GetComponents<IPointerUpHandler>())
                handler.OnPointerUp(data);
        else
            foreach (IPointerExitHandler handler in go.GetComponents<IPointerExitHandler>())
                handler.OnPointerExit(data);
    }

    /// <summary>
    /// Every active object with its tag and position, and the value of its Text, Slider or Image.
    /// </summary>
    static void Show()
    {
        // Floats go through Format, so they print in invariant form.
        Console.WriteLine("time " + Format(Time.time) + " timeScale " + Format(Time.timeScale) + " volume " + Format(AudioListener.volume));
        foreach (GameObject go in Engine.objects.Where(go => go.activeInHierarchy))
        {
            // Position and color print through their own ToString.
            string line = go.name + " [" + go.tag + "] " + go.transform.position;
            foreach (Text text in go.GetComponents<Text>())
                line += " text \"" + text.text + "\"";
            foreach (Slider slider in go.GetComponents<Slider>())
                line += " value " + Format(slider.value);
            foreach (Image image in go.GetComponents<Image>())
                line += " color " + image.color;
            Console.WriteLine(line);
        }
    }

    /// <summary>
    /// The object's components, each with its fields.
    /// </summary>
    static void ShowObject(GameObject go)
    {
        Console.WriteLine(go.name + " [" + go.tag + "] " + go.transform.position + " rotation " + go.transform.rotation);
        foreach (Component component in go.GetComponents<Component>())
        {
            Console.WriteLine("  " + component.GetType().Name);
            // The walk starts at the component's own type and goes up through its base types,
            // printing the fields each one declares. It stops at MonoBehaviour, Behaviour or
            // Component, so the engine's base fields are left out.
            for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    Console.WriteLine("    " + field.Name + " = " + Format(field.GetValue(component)));
        }
    }

    static string Format(object value)
    {
        if (value == null)
            return "null";
        if (value is UnityEngine.Object obj)
            return obj == null ? "null" : obj is Component component ? component.gameObject.name : obj.name;
        // Strings are enumerable but print as text. Other collections print their items
        // recursively, e.g. [Star, Star, Star].
        if (value is IEnumerable list && !(value is string))
            return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
        // The invariant culture keeps numbers in dot-decimal form.
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
