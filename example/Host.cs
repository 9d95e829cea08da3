// The host: plays Unity's part. It registers the scene builders, loads Login, runs frames and
// passes the player's typed commands on, as buttons, touches, keys and the OS would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// These options are read by Host's constructor and by Boot. Changing them after Boot has no effect
/// on the running session.
/// </summary>
public class HostOptions
{
    /// <summary>Application.persistentDataPath; default: ./gamedata under the working directory.</summary>
    public string DataPath;
    /// <summary>
    /// When set, Boot seeds UnityEngine.Random before any scene is built. When null, the default
    /// seeding is left alone.
    /// </summary>
    public int? Seed;
    /// <summary>A debug build: DebugPanel shows.</summary>
    public bool Debug;
    public Markets Market = Markets.GooglePlay;
    /// <summary>Where Execute also writes its lines (null: only returned).</summary>
    public TextWriter Output;
}

public class Host : IDisposable
{
    public readonly HostOptions Options;
    /// <summary>
    /// This becomes true through the quit command or when the game itself asks to quit. Program's
    /// input loop stops on it.
    /// </summary>
    public bool HasQuit { get; private set; }

    public Host(HostOptions options = null)
    {
        Options = options ?? new HostOptions();
        // One market value is refused at construction, before Boot touches the data folder or the
        // scenes.
        if (Options.Market == Markets.Myket)
            throw new ArgumentException("Myket is not a market this host plays: use GooglePlay or CafeBazzar.");
    }

    public static string ActiveScene => SceneManager.GetActiveScene().name;

    /// <summary>Registers the scenes, loads Login and runs frames until MainMenu is up (or 10 s).</summary>
    public void Boot()
    {
        // A relative DataPath is made absolute against the working directory, and the folder is
        // created before anything reads from it.
        string dir = Path.GetFullPath(Options.DataPath ?? Path.Combine(Directory.GetCurrentDirectory(), "gamedata"));
        Directory.CreateDirectory(dir);
        // This must come before any scene is built. Setting persistentDataPath also drops the
        // cached PlayerPrefs, so prefs are read from this folder.
        Application.persistentDataPath = dir;
        UnityEngine.Debug.isDebugBuild = Options.Debug;
        if (Options.Seed.HasValue) UnityEngine.Random.InitState(Options.Seed.Value);
        var scenes = new SceneBuilder(Options.Market);
        SceneManager.RegisterScene(Scenes.Login.ToString(), scenes.Login);
        SceneManager.RegisterScene(Scenes.MainMenu.ToString(), scenes.MainMenu);
        SceneManager.RegisterScene(Scenes.Game.ToString(), scenes.Game);
        // LoadScene only queues the load, and the scene is built at the start of the next frame.
        // That is why frames must run below.
        SceneManager.LoadScene(Scenes.Login.ToString());
        // The loop counts simulated seconds, adding one frame time per pass. It stops as soon as
        // MainMenu is the active scene, or after 10 simulated seconds if it never arrives.
        for (float t = 0; t < 10 && ActiveScene != Scenes.MainMenu.ToString(); t += PlayerLoop.FrameTime)
            PlayerLoop.Frame();
        // One more second of frames lets MainMenu finish starting before the first command.
        PlayerLoop.Run(1);
    }

    /// <summary>
    /// Ends the session as the app's process ends (no save): every object is destroyed with its
    /// OnDisable/OnDestroy, the engine is reset, and the game's static events lose their subscribers.
    /// Other static data the game keeps (Player's wallet, LevelUpManager's level) lives as long as
    /// the .NET process, so a second Host in the same process starts with it.
    /// </summary>
    public void Dispose()
    {
        // Only root objects are destroyed; their children go with them.
        foreach (var t in Object.FindObjectsOfType<Transform>())
            if (t.parent == null) Object.Destroy(t.gameObject);
        // This frame lets the queued destroys, and their OnDisable/OnDestroy, run before the
        // engine is reset.
        PlayerLoop.Frame();
        PlayerLoop.Reset();
        // Every static delegate field in the game's assembly is nulled, which is how static events
        // lose their subscribers. Readonly fields are skipped, and so are open generic types,
        // because their static fields cannot be set without type arguments.
        foreach (var t in typeof(GameManager).Assembly.GetTypes())
            foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!t.ContainsGenericParameters && typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsInitOnly)
                    f.SetValue(null, null);
    }

    /// <summary>Runs one command line and returns what it printed (echo first).</summary>
    public string Execute(string line)
    {
        // A null line counts as empty. Blank lines and lines starting with "#" return "" with no
        // echo.
        line = (line ?? "").Trim();
        if (line.Length == 0 || line.StartsWith("#")) return "";
        // The echo goes out first, so what the game prints while the command runs follows it.
        Options.Output?.WriteLine("> " + line);
        var sb = new StringBuilder();
        // Argument-type failures become "bad arguments" plus that command's usage, if it has one.
        // For example, "touch 5" throws IndexOutOfRangeException on args[1] and prints "usage:
        // touch X Y". Any other exception is reported through Describe.
        try { Run(line, sb); }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            // The lookup uses the first word in lower case. Commands without a Usage entry, such
            // as release, leave usage null, so the message has no usage part.
            Usage.TryGetValue(line.Split(' ')[0].ToLowerInvariant(), out var usage);
            sb.AppendLine($"bad arguments ({e.Message})" + (usage != null ? "; usage: " + usage : ""));
        }
        catch (Exception e) { sb.AppendLine("error: " + Describe(e)); }
        // The game itself quit (Application.Quit, e.g. OK on the exit dialog): the app ends.
        if (PlayerLoop.QuitRequested && !HasQuit) { HasQuit = true; sb.AppendLine("the app quit"); }
        // The command's own lines go out after the echo written above.
        Options.Output?.Write(sb.ToString());
        // The return value always carries the echo, even when Options.Output is null.
        return "> " + line + Environment.NewLine + sb;
    }

    /// <summary>
    /// The same list appears in Program's start-up banner and in the unknown-command reply.
    /// </summary>
    public const string Commands = "call, click, wait, touch, drag, release, key, focus, show, quit";

    /// <summary>
    /// Only commands that take arguments have an entry, so release, show and quit are absent.
    /// </summary>
    static readonly Dictionary<string, string> Usage = new Dictionary<string, string>
    {
        { "call", "call Type.Method [args]" }, { "wait", "wait SECONDS" }, { "touch", "touch X Y" }, { "drag", "drag X Y" },
        { "key", "key NAME (a KeyCode, e.g. Escape)" }, { "click", "click BUTTON (an active button's name)" }, { "focus", "focus true|false" },
    };

    void Run(string line, StringBuilder o)
    {
        // A null separator splits on any whitespace, and empty entries are dropped. Execute has
        // already ruled out an empty line, so words[0] always exists.
        var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        string cmd = words[0].ToLowerInvariant();
        string[] args = words.Skip(1).ToArray();
        switch (cmd)
        {
            case "call": Call(args, o); break;
            case "wait":
                // With no argument, wait runs one second of frames.
                PlayerLoop.Run(args.Length > 0 ? Float(args[0]) : 1);
                // Game time is printed with at most two decimals and a dot separator, whatever the
                // machine's culture.
                o.AppendLine($"waited; scene {ActiveScene}, game time {Time.time.ToString("0.##", CultureInfo.InvariantCulture)}");
                break;
            case "touch":
                // A gesture is touch, then any number of drags, then release. touch sets
                // touchCount to 1 before calling OnBeingDrag, and release clears it only after
                // OnEndDrag has run.
                Input.touchCount = 1;
                Input.mousePosition = new Vector3(Float(args[0]), Float(args[1]), 0);
                Drag(o, "OnBeingDrag", c => c.OnBeingDrag());
                break;
            case "drag":
                Input.mousePosition = new Vector3(Float(args[0]), Float(args[1]), 0);
                Drag(o, "OnDrag", c => c.OnDrag());
                break;
            case "release":
                Drag(o, "OnEndDrag", c => c.OnEndDrag());
                Input.touchCount = 0;
                break;
            case "click":
                Click(args[0], o);
                break;
            case "key":
                // The key name matches KeyCode case-insensitively, and an unknown name throws
                // ArgumentException, which prints the usage. The frame run here is the one in
                // which GetKeyDown sees the press.
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), args[0], true));
                PlayerLoop.Frame();
                o.AppendLine("pressed " + args[0]);
                break;
            case "focus":
                // bool.Parse accepts true or false in any case. Anything else throws
                // FormatException, which prints the usage.
                PlayerLoop.SetFocus(bool.Parse(args[0]));
                o.AppendLine("focus " + args[0]);
                break;
            case "show":
                if (args.Length == 0) ShowScreen(o); else ShowComponent(args[0], o);
                break;
            case "quit":
                // HasQuit is set here, so Execute does not add "the app quit" a second time after
                // this quit.
                Application.Quit();
                HasQuit = true;
                o.AppendLine("quit");
                break;
            default:
                o.AppendLine($"unknown command '{words[0]}' ({Commands})");
                break;
        }
    }

    /// <summary>Presses the active button of that name: its onClick, as wired in the scene; then one frame runs.</summary>
    static void Click(string name, StringBuilder o)
    {
        // The button must match the name exactly and be interactable. If none matches, the frame
        // still runs and the reply names the active scene.
        var b = Object.FindObjectsOfType<Button>().FirstOrDefault(x => x.name == name && x.interactable);
        if (b != null) b.onClick.Invoke();
        PlayerLoop.Frame();
        o.AppendLine(b != null ? "clicked " + name : $"no active button '{name}' in scene {ActiveScene}");
    }

    /// <summary>The EventTrigger on the touch area calls GUIControler's handlers; then one frame runs.</summary>
    static void Drag(StringBuilder o, string handler, Action<GUIControler> call)
    {
        var c = Object.FindObjectOfType<GUIControler>();
        if (c != null) call(c);
        PlayerLoop.Frame();
        // The pointer position is printed rounded to whole units.
        o.AppendLine($"{handler} at {Input.mousePosition.x:0},{Input.mousePosition.y:0}" + (c == null ? " (no GUIControler here)" : ""));
    }

    // ---- call Type.Method args ----

    void Call(string[] args, StringBuilder o)
    {
        // The split is at the last dot, so "Ns.Type.Method" gives type "Ns.Type". A missing or
        // leading dot (dot ≤ 0) prints the usage.
        int dot = args.Length == 0 ? -1 : args[0].LastIndexOf('.');
        if (dot <= 0) { o.AppendLine("usage: call Type.Method [args]"); return; }
        string typeName = args[0].Substring(0, dot), methodName = args[0].Substring(dot + 1);
        int hash = typeName.IndexOf('#');   // Type#N: the Nth live one, as the button on one of several cards
        // "Card#2.Buy" gives type "Card" and nth 2. A non-number after "#" throws FormatException,
        // which Execute reports as bad arguments.
        int nth = hash < 0 ? 1 : int.Parse(typeName.Substring(hash + 1), CultureInfo.InvariantCulture);
        if (hash >= 0) typeName = typeName.Substring(0, hash);
        var type = FindType(typeName);
        if (type == null) { o.AppendLine($"unknown type '{typeName}'"); return; }
        var methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .Where(m => m.Name == methodName).ToArray();
        if (methods.Length == 0) { o.AppendLine($"{type.Name} has no public method '{methodName}'"); return; }
        // With "#N" the target is the Nth object found, counting from 1. N past the end, or 0,
        // gives null and so a "no live" reason. Without "#", Live picks the target.
        var target = hash < 0 ? Live(type) : Object.FindObjectsOfType(type).OfType<Component>().ElementAtOrDefault(nth - 1);
        var given = args.Skip(1).ToArray();
        string why = "";
        // Overloads are tried from the fewest parameters up, and the first whose arguments parse
        // is invoked. why keeps only the last overload's reason.
        foreach (var m in methods.OrderBy(m => m.GetParameters().Length))
        {
            // Static methods run even when no instance of the type is live.
            if (!m.IsStatic && target == null) { why = $"no live {type.Name} in scene {ActiveScene}"; continue; }
            if (!TryArgs(m.GetParameters(), given, out var values, out why)) continue;
            object result;
            // An exception thrown inside the called method is unwrapped and reported. A frame
            // still runs afterwards, as it does after a successful call.
            try { result = m.Invoke(m.IsStatic ? null : target, values); }
            catch (TargetInvocationException e) { o.AppendLine("error: " + Describe(e.InnerException)); PlayerLoop.Frame(); return; }
            o.AppendLine(m.ReturnType == typeof(void) ? $"called {type.Name}.{m.Name}" : $"{type.Name}.{m.Name} returned {Show(result)}");
            PlayerLoop.Frame();
            return;
        }
        o.AppendLine($"cannot call {type.Name}.{methodName}: {why}");
    }

    /// <summary>
    /// The game's own assembly is searched first. An exact full name wins; otherwise a Component
    /// type with that short name is preferred over any other type of the same short name.
    /// </summary>
    static Type FindType(string name)
    {
        var game = typeof(GameManager).Assembly;
        var all = AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a == game ? 0 : 1)
            .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } });
        return all.FirstOrDefault(t => t.FullName == name) ?? all.FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t))
            ?? all.FirstOrDefault(t => t.Name == name);
    }

    /// <summary>The live component of that type (the first active one if several).</summary>
    static Component Live(Type type)
    {
        // Only Component types and interfaces can have a live instance. For an interface, any
        // component implementing it matches.
        if (!typeof(Component).IsAssignableFrom(type) && !type.IsInterface) return null;
        var all = Object.FindObjectsOfType(typeof(Component)).OfType<Component>().Where(type.IsInstanceOfType).ToArray();
        // Active, enabled behaviours come first. Components that are not Behaviours, such as
        // Transform, always count as active. If nothing is active, the first match is returned
        // anyway.
        return all.FirstOrDefault(c => !(c is Behaviour b) || b.isActiveAndEnabled) ?? all.FirstOrDefault();
    }

    static bool TryArgs(ParameterInfo[] ps, string[] given, out object[] values, out string why)
    {
        values = new object[ps.Length];
        why = "";
        // The argument count must lie between the number of required parameters and the total;
        // otherwise the parameter list becomes the reason.
        if (given.Length > ps.Length || given.Length < ps.Count(p => !p.IsOptional))
        {
            why = $"takes ({string.Join(", ", ps.Select(p => p.ParameterType.Name + " " + p.Name))})";
            return false;
        }
        for (int i = 0; i < ps.Length; i++)
        {
            // Trailing optional parameters the caller left out take their declared defaults.
            if (i >= given.Length) { values[i] = ps[i].DefaultValue; continue; }
            try { values[i] = Parse(given[i], ps[i].ParameterType); }
            catch (Exception e) { why = $"bad {ps[i].Name} '{given[i]}': {e.Message}"; return false; }
        }
        return true;
    }

    static object Parse(string s, Type t)
    {
        var inv = CultureInfo.InvariantCulture;
        if (t == typeof(string)) return s;
        if (t == typeof(bool)) return bool.Parse(s);
        if (t == typeof(int)) return int.Parse(s, inv);
        if (t == typeof(float)) return float.Parse(s, inv);
        if (t == typeof(double)) return double.Parse(s, inv);
        if (t.IsEnum) return Enum.Parse(t, s, true);
        if (t == typeof(Vector3) || t == typeof(Vector2))
        {
            // "1,2" becomes Vector3(1, 2, 0), and missing parts are 0. For Vector2 the z part is
            // dropped.
            var p = s.Split(',').Select(x => float.Parse(x, inv)).ToArray();
            var v = new Vector3(p[0], p.Length > 1 ? p[1] : 0, p.Length > 2 ? p[2] : 0);
            return t == typeof(Vector3) ? v : (object)new Vector2(v.x, v.y);
        }
        // A component or interface parameter is given as a type name, and the live instance of
        // that type is passed.
        if (typeof(Component).IsAssignableFrom(t) || t.IsInterface)
        {
            var type = FindType(s) ?? throw new ArgumentException("unknown type");
            var c = Live(type);
            if (c == null || !t.IsInstanceOfType(c)) throw new ArgumentException($"no live {s} that is a {t.Name}");
            return c;
        }
        // The last resort is any type with an implicit conversion from double. For example, "3.5"
        // is parsed as a double and then converted.
        var conv = t.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(m =>
            m.Name == "op_Implicit" && m.ReturnType == t && m.GetParameters()[0].ParameterType == typeof(double));
        if (conv != null) return conv.Invoke(null, new object[] { double.Parse(s, inv) });
        throw new ArgumentException("cannot parse a " + t.Name);
    }

    // ---- show ----

    void ShowScreen(StringBuilder o)
    {
        o.AppendLine("scene: " + ActiveScene);
        // Only active, non-empty Text components that are not under a faded CanvasGroup are
        // listed. Line breaks in the text print as " | ".
        foreach (var t in Object.FindObjectsOfType<Text>())
            if (t.isActiveAndEnabled && !string.IsNullOrEmpty(t.text) && !Faded(t.transform))
                o.AppendLine($"{t.name}: {t.text.Replace("\n", " | ")}");
    }

    /// <summary>Under a CanvasGroup faded out to nothing: not on screen.</summary>
    static bool Faded(Transform t)
    {
        // The walk goes up to the root, so a zero-alpha group on any ancestor hides the text.
        for (; t != null; t = t.parent)
        {
            var g = t.GetComponent<CanvasGroup>();
            if (g != null && g.alpha <= 0) return true;
        }
        return false;
    }

    static void ShowComponent(string name, StringBuilder o)
    {
        var type = FindType(name);
        var c = type == null ? null : Live(type);
        if (c == null) { o.AppendLine(type == null ? $"unknown type '{name}'" : $"no live {type.Name} in scene {ActiveScene}"); return; }
        o.AppendLine($"{type.Name} on '{c.name}':");
        // Only the game's own public fields and properties are printed. Indexers and properties
        // declared on Object, Component or Behaviour are skipped, and a getter that throws is
        // silently left out.
        foreach (var m in type.GetMembers(BindingFlags.Public | BindingFlags.Instance))
        {
            object v;
            try
            {
                if (m is FieldInfo f) v = f.GetValue(c);
                else if (m is PropertyInfo p && p.GetIndexParameters().Length == 0 && p.DeclaringType != typeof(Object)
                         && p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(Behaviour)) v = p.GetValue(c);
                else continue;
            }
            catch { continue; }
            o.AppendLine($"  {m.Name} = {Show(v)}");
        }
    }

    static string Show(object v)
    {
        // A Unity object prints as its name, or as "null" when it compares equal to null.
        if (v is Object uo) return uo == null ? "null" : uo.name;
        // Strings are checked before IEnumerable because a string is itself enumerable and would
        // otherwise print as a list of characters.
        if (v is string s) return s;
        if (v is System.Collections.IEnumerable e)
            return "[" + string.Join(", ", e.Cast<object>().Take(20).Select(Show)) + "]";
        // The invariant culture keeps decimal points as dots.
        return v == null ? "null" : Convert.ToString(v, CultureInfo.InvariantCulture);
    }

    static string Describe(Exception e)
    {
        // The first stack frame that carries a file position and is outside UnityEngine is chosen,
        // and only the text after " in " is appended. That text is the file and position where the
        // error arose in the game's code.
        var frame = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Contains(" in ") && !l.Contains("UnityEngine"));
        return $"{e.GetType().Name}: {e.Message}" + (frame != null ? $" ({frame.Substring(frame.IndexOf(" in ") + 4)})" : "");
    }

    static float Float(string s) => float.Parse(s, CultureInfo.InvariantCulture);
}
