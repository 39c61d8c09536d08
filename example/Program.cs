// The host: does the Unity player's part for the game's scripts. It builds the scene, then reads
// commands from standard input, one a line (see README.md), and runs the frame loop on `wait`.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The save folder is created and set as persistentDataPath before Scene.Build, because Build
    /// already runs one frame of the game's scripts. With no argument, it is a folder named save in
    /// the working directory.
    /// </summary>
    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        string save = args.Length > 0 ? args[0] : "save";
        Directory.CreateDirectory(save);
        Application.persistentDataPath = save;
        Scene.Build();
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
    }

    public static void Command(string line)
    {
        line = line.Trim();
        // Trimming happens first, so indented comment lines and lines holding only spaces are
        // skipped too.
        if (line.Length == 0 || line.StartsWith("#")) return;
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // rest keeps everything after the command word, inner spaces included. call gets the split
        // words instead, because it must itself find where an object path that may hold spaces
        // ends.
        string rest = line.Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "call": Call(words.Skip(1).ToArray()); break;
            case "key": Key(rest, true, true); break;
            case "hold": Key(rest, true, false); break;
            case "release": Key(rest, false, false); break;
            // A number that float.Parse rejects throws out of Command, and nothing up to Main
            // catches it.
            case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
            case "show": Show(rest); break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
    }

    public static void Wait(float seconds)
    {
        // Each step stands for 0.02 s, so wait 0.5 runs 25 steps. wait 0.01 gives 0.5, which
        // Math.Round takes to the even 0, so no step runs. A negative time runs none.
        int steps = (int)Math.Round(seconds / 0.02);
        for (int i = 0; i < steps; i++) Loop.Step();
    }

    private static void Key(string name, bool down, bool thenUp)
    {
        // The name must be spelled as a KeyCode member, and the match is case-sensitive.
        if (!Enum.TryParse(name, out KeyCode key))
        {
            Console.WriteLine("no such key: " + name);
            return;
        }
        // key presses, steps a frame, releases and steps again, so scripts see one frame held and
        // one released. hold and release only set the state, and the next wait lets scripts see
        // it.
        Input.SetKey(key, down);
        if (!thenUp) return;
        Loop.Step();
        Input.SetKey(key, false);
        Loop.Step();
    }

    /// <summary>Object names from a scene root joined by '/', inactive objects included.</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        // Only scene roots are searched for the first name, so prefabs, which are taken off the
        // roots, cannot be reached. A name that holds '/' cannot be addressed.
        GameObject root = Loop.Roots.FirstOrDefault(r => r.name == names[0]);
        Transform t = root == null ? null : root.transform;
        for (int i = 1; i < names.Length && t != null; i++) t = t.Find(names[i]);
        return t == null ? null : t.gameObject;
    }

    private static void Call(string[] words)
    {
        GameObject go = null;
        int n = words.Length;
        // The longest run of words is tried as the path first, then one word is dropped at a time,
        // since object names may hold spaces, as Main Camera does.
        for (; n > 0 && go == null; n--) go = Find(string.Join(" ", words.Take(n)));
        // The loop decrements once more after the match, so this restores n to the count of path
        // words. For Main Camera/start startGame X, n is 2, words[2] is the component and words[3]
        // the method.
        n++;
        if (go == null || words.Length < n + 2)
        {
            Console.WriteLine("no object at: " + string.Join(" ", words));
            return;
        }
        // The component is matched by its short type name, and the first match in component order
        // wins.
        Component component = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == words[n]);
        if (component == null)
        {
            Console.WriteLine("no component " + words[n] + " on " + go.name);
            return;
        }
        // All words after the method form one argument with spaces kept. No words gives null,
        // which selects a method without parameters.
        string arg = words.Length > n + 2 ? string.Join(" ", words.Skip(n + 2)) : null;
        // When no method has the wanted parameter count, this falls back to one taking a
        // PointerEventData, which Convert fills with null whatever arg holds.
        MethodInfo method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == words[n + 1] && m.GetParameters().Length == (arg == null ? 0 : 1))
            ?? component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == words[n + 1] && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(PointerEventData));
        if (method == null)
        {
            Console.WriteLine("no method " + words[n + 1] + " on " + words[n]);
            return;
        }
        object[] args = method.GetParameters().Select(p => Convert(p.ParameterType, arg)).ToArray();
        try
        {
            // Exceptions from the called method are printed and the session goes on. A number that
            // Convert above fails to parse throws uncaught.
            method.Invoke(component, args);
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine(e.InnerException);
        }
    }

    private static object Convert(Type type, string arg)
    {
        if (type == typeof(int)) return int.Parse(arg, CultureInfo.InvariantCulture);
        if (type == typeof(float)) return float.Parse(arg, CultureInfo.InvariantCulture);
        if (type == typeof(string)) return arg;
        return null;
    }

    public static void Show(string path)
    {
        GameObject go = Find(path);
        if (go == null)
        {
            Console.WriteLine("no object at: " + path);
            return;
        }
        bool underCanvas = false;
        // Ancestors are checked so that a subtree printed from inside a canvas leaves out
        // positions, as it would when printed from its root.
        for (Transform t = go.transform.parent; t != null; t = t.parent) underCanvas |= t.name.StartsWith("Canvas");
        Show(go, 0, underCanvas);
    }

    private static void Show(GameObject go, int depth, bool underCanvas)
    {
        var line = new StringBuilder(new string(' ', depth * 2) + go.name);
        if (!go.activeSelf) line.Append(" (inactive)");
        if (!underCanvas) line.Append(" " + (Vector2)go.transform.position);
        foreach (Component c in go.GetComponents<Component>()) line.Append(Describe(c));
        Console.WriteLine(line);
        // A Canvas object's own position is still printed; only its descendants' positions are
        // left out.
        underCanvas |= go.name.StartsWith("Canvas");
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth + 1, underCanvas);
    }

    private static string Describe(Component c)
    {
        switch (c)
        {
            // Newlines are escaped so each object stays on one output line.
            case Text text: return " text=\"" + text.text.Replace("\n", "\\n") + "\"";
            case Slider slider: return " value=" + F(slider.value);
            case Image image: return " fill=" + F(image.fillAmount) + " alpha=" + F(image.color.a) + (image.sprite == null ? "" : " sprite=" + image.sprite.name);
            case SpriteRenderer sprite: return " alpha=" + F(sprite.color.a) + (sprite.sprite == null ? "" : " sprite=" + sprite.sprite.name);
            case CanvasGroup group: return " alpha=" + F(group.alpha);
            case Animator animator: return animator.state == null ? "" : " anim=" + animator.state;
            case AudioSource audio:
                return " clip=" + (audio.clip == null ? "-" : audio.clip.name) + " vol=" + F(audio.volume)
                    + (audio.lastOneShot == null ? "" : " shot=" + audio.lastOneShot.name);
            default: return "";
        }
    }

    /// <summary>
    /// Values print with two decimals in the invariant culture, so 0.5 prints as 0.50.
    /// </summary>
    private static string F(float f) { return f.ToString("0.00", CultureInfo.InvariantCulture); }
}
