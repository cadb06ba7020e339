using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start: does the Unity player's part and no more. Builds the boot scene's root objects, builds each scene the
/// game loads, runs frames, and reads typed commands: send &lt;object path&gt; &lt;method&gt; [arg], tap &lt;object path&gt;,
/// drag &lt;object path&gt; &lt;dx&gt; &lt;dy&gt;, wait &lt;seconds&gt;, show, quit.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Set before Boot, so anything the boot managers read or write under persistentDataPath
        // goes to the save folder beside the program.
        Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "save");
        Boot();
        // Three seconds of frames run before the prompt, so start-up work spread over frames is
        // done before the first command.
        StandIn.RunSeconds(3f);
        Console.WriteLine("ready: send <object path or class> <method> [args] | tap <object path> | drag <object path> <dx> <dy> | wait <seconds> | show | quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A count of 4 keeps the rest of the line as the fourth word. "send Shop Buy 3 gold"
            // gives ["send", "Shop", "Buy", "3 gold"], and Send splits "3 gold" again.
            string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            Run(words);
            // One frame after every command, so a press set up by tap is seen by the next Update.
            StandIn.Step();
        }
    }

    /// <summary>
    /// Starts the stand-in and builds the boot scene (its managers then Initialize, as the game's start-up
    /// did); later scenes are built when the game loads them.
    /// </summary>
    public static void Boot()
    {
        StandIn.Reset();
        // Scenes the game loads later are built from the text files too.
        StandIn.SceneLoader = name => BuildScene(name);
        foreach (GameObject root in BuildScene("boot"))
        {
            // Boot roots survive later scene loads. DontRequireReceiver lets roots without an
            // Initialize method pass silently.
            UnityEngine.Object.DontDestroyOnLoad(root);
            root.SendMessage("Initialize", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Builds a scene's root objects from Host/Scenes/&lt;name&gt;.txt; a numbered scene ("level12") from level.txt,
    /// then what level12.txt adds where there is one. A line "== Name" starts a root object, the lines after it are its
    /// prefab text (as in Resources/*.prefab).
    /// </summary>
    public static List<GameObject> BuildScene(string name)
    {
        Console.WriteLine("scene " + name);
        string dir = Path.Combine(AppContext.BaseDirectory, "Scenes");
        List<GameObject> roots = new List<GameObject>();
        // "level12" reads level.txt, then level12.txt. Distinct keeps "boot" from being read
        // twice. Missing files are skipped, so an unknown scene builds no roots.
        foreach (string file in new[] { name.TrimEnd("0123456789".ToCharArray()), name }.Distinct().Select(n => Path.Combine(dir, n + ".txt")).Where(File.Exists))
        {
            foreach (string part in File.ReadAllText(file).Split(new[] { "== " }, StringSplitOptions.RemoveEmptyEntries))
            {
                // The first line of each part is the root's name. Trim also drops the '\r' of CRLF
                // files.
                int end = part.IndexOf('\n');
                roots.Add(StandIn.Build(part.Substring(0, end).Trim(), part.Substring(end + 1)));
            }
        }
        return roots;
    }

    private static void Run(string[] words)
    {
        // Only the exception types below become the usage message. Any other exception leaves Run
        // and ends Main.
        try
        {
            switch (words[0])
            {
                case "wait":
                    // InvariantCulture, so "0.5" parses the same on every machine locale.
                    StandIn.RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Show();
                    break;
                case "send":
                    Send(words[1], words[2], words.Length > 3 ? words[3] : null);
                    break;
                case "tap":
                    // Rejoins every word after "tap" with single spaces, so a path with spaces
                    // still matches. Runs of spaces become one.
                    Tap(string.Join(" ", words, 1, words.Length - 1));
                    break;
                case "drag":
                    Drag(words[1], float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture));
                    break;
                default:
                    Console.WriteLine("unknown command " + words[0]);
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is InvalidCastException || e is ArgumentException || e is OverflowException)
        {
            Console.WriteLine("usage: send <object path or class> <method> [args] | tap <object path> | drag <object path> <dx> <dy> | wait <seconds> | show | quit (" + e.Message + ")");
        }
    }

    /// <summary>
    /// What a tap does: calls the method on the object's components, the arguments (separated by spaces)
    /// converted to its parameters' types, missing optional ones left at their defaults. A class name in place of the
    /// path calls its static method (a panel's Show, as the game opens it).
    /// </summary>
    public static void Send(string path, string method, string argText)
    {
        string[] args = argText == null ? new string[0] : argText.Split(' ');
        GameObject go = GameObject.Find(path);
        // A class name is tried only when no active object has that path, so an active object of
        // the same name wins.
        Type type = go == null ? typeof(UIManager).Assembly.GetType(path) : null;
        if (go == null && type == null)
        {
            Console.WriteLine("no active object " + path);
            return;
        }
        bool called = false;
        // A single null target stands for the static call. Every MonoBehaviour with a matching
        // method is called, not just the first.
        foreach (object target in go == null ? new object[] { null } : go.GetComponents<MonoBehaviour>())
        {
            // Static methods match only for a class name, instance methods only for objects.
            // Unfilled trailing parameters must be optional or reference types. The fewest
            // parameters wins: with "3", Show(int) beats Show(int, string).
            MethodInfo match = (target == null ? type : target.GetType()).GetMethods(BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(x => x.Name == method && (x.IsStatic == (target == null)) && x.GetParameters().Length >= args.Length
                    && x.GetParameters().Skip(args.Length).All(p => p.IsOptional || p.ParameterType.IsClass))
                .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            if (match == null)
            {
                continue;
            }
            // Parameters beyond the typed words get their default, or null.
            object[] values = match.GetParameters().Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.IsOptional ? p.DefaultValue : null).ToArray();
            // Set before the call, so a method that throws still counts as found.
            called = true;
            try
            {
                match.Invoke(target, values);
            }
            catch (TargetInvocationException e)
            {
                // A throw inside the method is logged and the other components are still called. A
                // conversion error instead goes up to Run's usage message.
                Debug.LogException(e.InnerException);
            }
        }
        if (!called)
        {
            Console.WriteLine("no method " + method + " on " + path);
        }
    }

    /// <summary>
    /// What a finger on a 3D object does: the button goes down at its collider's centre on the screen
    /// (through Camera.main) for the next frame. The rest of the line is the path, spaces included.
    /// </summary>
    public static void Tap(string path)
    {
        GameObject go = GameObject.Find(path);
        Collider collider = go == null ? null : go.GetComponent<Collider>();
        if (collider == null)
        {
            Console.WriteLine("no active object with a collider " + path);
            return;
        }
        // Needs Camera.main. The collider's centre is projected to the screen for the press.
        Input.StandInPress(0, Camera.main.WorldToScreenPoint(collider.bounds.center));
    }

    /// <summary>
    /// What a finger dragged across a UI object does: its drag handlers get the pointer going down where the object is,
    /// moved by dx, dy pixels in the next frame, and lifted there.
    /// </summary>
    public static void Drag(string path, float dx, float dy)
    {
        GameObject go = GameObject.Find(path);
        if (go == null)
        {
            Console.WriteLine("no active object " + path);
            return;
        }
        PointerEventData pointer = new PointerEventData { position = go.transform.position };
        foreach (IBeginDragHandler handler in go.GetComponents<IBeginDragHandler>())
        {
            handler.OnBeginDrag(pointer);
        }
        // A frame passes between begin and drag. Drag and end come in the same frame at the moved
        // position: from (100, 200) with dx 50, dy 0, both see (150, 200).
        StandIn.Step();
        pointer.position += new Vector2(dx, dy);
        foreach (IDragHandler handler in go.GetComponents<IDragHandler>())
        {
            handler.OnDrag(pointer);
        }
        foreach (IEndDragHandler handler in go.GetComponents<IEndDragHandler>())
        {
            handler.OnEndDrag(pointer);
        }
    }

    private static object Convert(string text, Type type)
    {
        // "null" gives null only for reference types. For value types it goes on to ChangeType.
        if (text == "null" && !type.IsValueType)
        {
            return null;
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, text, true);
        }
        // An object parameter gets the raw word unconverted. Enum names match ignoring case.
        return type == typeof(object) ? text : System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The open panels, then the active UI objects that show a text, by path.
    /// </summary>
    public static void Show()
    {
        if (UIManager.instance != null)
        {
            // Only direct children of UIRoot are listed; those are the panels.
            Console.WriteLine("panels: " + string.Join(", ", UIManager.instance.UIRoot.GetComponentsInChildren<Transform>()
                .Where(t => t.parent == UIManager.instance.UIRoot).Select(t => t.name)));
        }
        foreach (GameObject go in StandIn.AllLiveObjects())
        {
            Text text = go.GetComponent<Text>();
            if (go.activeInHierarchy && text != null && text.text.Length > 0)
            {
                // Newlines become " / ", so each object stays on one line.
                Console.WriteLine(PathOf(go.transform) + ": " + text.text.Replace("\n", " / "));
            }
        }
    }

    private static string PathOf(Transform t)
    {
        // Slash-joined from the root down, the same form GameObject.Find takes.
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}
