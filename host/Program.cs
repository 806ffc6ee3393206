// The host: does the Unity player's part. It opens the Cover scene, then reads commands, one a line, from standard input.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
    /// <summary>
    /// Register has to come before LoadScene, since the "Cover" builder is only added to
    /// SceneManager inside Register. The single Engine.Frame after loading matches the one Run
    /// calls after each command, so the first command meets the scene the same way later ones do.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Cover");
        Engine.Frame();
        Console.WriteLine("Cover is open. Commands: scene NAME, click OBJECT [METHOD [ARG]], toggle OBJECT, key K, mouse, axis NAME VALUE, move OBJECT X Y Z, enter OBJECT OTHER, exit OBJECT OTHER, wait SECONDS, show [OBJECT], quit");
        string line;
        // Input stops when the application has quit, when standard input ends (ReadLine gives
        // null), or on a line that trims to "quit". An empty answer prints nothing, so commands
        // that succeed stay silent.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string answer = Run(line);
            if (answer != "") Console.WriteLine(answer);
        }
    }

    // Carries out one command; what it prints comes before the answer it returns.
    public static string Run(string line)
    {
        // Splitting with RemoveEmptyEntries lets words be separated by several spaces. A blank or
        // all-space line gives no words and returns an empty answer.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        // The second word is looked up as an active object for every command, even for key or
        // axis, which never read g.
        GameObject g = w.Length > 1 ? GameObject.Find(w[1]) : null;
        string missing = w.Length > 1 ? "no active object " + w[1] : "say which object";
        // Numbers are read in the invariant culture, so "1.5" means one and a half whatever the
        // machine's locale. A missing word throws and ends as an "error:" answer.
        float F(int i) => float.Parse(w[i], System.Globalization.CultureInfo.InvariantCulture);
        // Any exception, such as a missing argument, a bad number or an unknown key name, becomes
        // "error: " plus its message, and the Engine.Frame at the end is then skipped.
        try
        {
            switch (w[0])
            {
                case "scene": SceneManager.LoadScene(w[1]); break;
                case "click":
                    if (g == null) return missing;
                    // With just "click OBJECT", the object's Button listeners are invoked. With a
                    // method name, the message path below is taken instead.
                    if (w.Length == 2)
                    {
                        Button b = g.GetComponent<Button>();
                        if (b == null) return missing + " with a Button";
                        b.onClick.Invoke();
                        break;
                    }
                    // A context-menu entry runs as in the editor, outside play.
                    Application.isPlaying = !g.GetComponents<MonoBehaviour>().Any(m => m.GetType()
                        .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Any(x => x.Name == w[2] && x.IsDefined(typeof(ContextMenu))));
                    bool sent;
                    // Words after the method name are joined back with single spaces and parsed as
                    // one argument, so "click Shop Buy 3" passes the int 3. The finally block puts
                    // isPlaying back even when the call throws.
                    try { sent = g.SendMessage(w[2], w.Length > 3 ? Parse(string.Join(" ", w.Skip(3))) : null); }
                    finally { Application.isPlaying = true; }
                    if (!sent) return "no method " + w[2] + " on " + w[1];
                    break;
                case "toggle":
                    Toggle t = g == null ? null : g.GetComponent<Toggle>();
                    if (t == null) return missing + " with a Toggle";
                    t.isOn = !t.isOn;
                    break;
                // Key names are matched ignoring case, so "key space" and "key Space" both give
                // KeyCode.Space.
                case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
                // Only mouse button 0 is ever pressed.
                case "mouse": Input.PressMouse(0); break;
                case "axis": CrossPlatformInputManager.SetAxis(w[1], F(2)); break;
                case "move":
                    if (g == null) return missing;
                    // Sets the world position, not the local one.
                    g.transform.position = new Vector3(F(2), F(3), F(4));
                    break;
                case "enter":
                case "exit":
                    GameObject other = GameObject.Find(w[2]);
                    // An unknown first object is reported before an unknown second one. With no
                    // third word, w[2] has already thrown above and the answer is an error.
                    if (g == null || other == null) return g == null ? missing : "no active object " + w[2];
                    Engine.Trigger(g, other, w[0] == "enter");
                    break;
                // wait returns straight away, so it skips the Engine.Frame that other commands get
                // at the end.
                case "wait": Engine.Run(F(1)); return "";
                case "show": return w.Length > 1 ? (g == null ? missing : Fields(g)) : Texts();
                default: return "unknown command " + w[0];
            }
        }
        catch (Exception e)
        {
            return "error: " + e.Message;
        }
        // One Engine.Frame follows each command that gets this far; show, wait, unknown commands
        // and failures all return before it.
        Engine.Frame();
        return "";
    }

    /// <summary>
    /// Tries int, then float, then bool, and otherwise keeps the text. For example, "3" gives int
    /// 3, "3.5" gives float 3.5, "True" gives true, and "two words" stays a string. Because int is
    /// tried first, a whole number is never passed as a float.
    /// </summary>
    static object Parse(string s)
    {
        if (int.TryParse(s, out int i)) return i;
        if (float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f)) return f;
        if (bool.TryParse(s, out bool b)) return b;
        return s;
    }

    /// <summary>
    /// global:: is needed because inside Program the name Main refers to the Main method, not the
    /// Main type. Line breaks in each text become spaces, so every Text stays on one output line.
    /// </summary>
    static string Texts() =>
        "scene " + SceneManager.GetActiveScene().name + "\n" +
        string.Concat(UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.name + ": " + t.text.Replace("\n", " ") + "\n")) +
        "coins: " + global::Main.Sington().GetUserData().money;

    // Public fields, and the plain-valued properties (enabled, isOn, a transform's position...) that the engine keeps instead of fields.
    static string Fields(GameObject g) => string.Join("\n", g.GetComponents<Component>().Select(c => c.GetType().Name + "\n" +
        string.Concat(c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => "  " + f.Name + " = " + Value(f.GetValue(c)) + "\n")) +
        string.Concat(c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => (c is Transform ? p.Name == "position" || p.Name == "eulerAngles" : p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object))
                && (p.PropertyType.IsValueType || p.PropertyType == typeof(string)))
            .Select(p => "  " + p.Name + " = " + Value(p.GetValue(c)) + "\n")))).TrimEnd();

    /// <summary>
    /// Materials print their name, colour and main texture. Enumerables other than strings print as
    /// bracketed lists of their items' values, and a destroyed Unity object prints "null". Anything
    /// else goes through string concatenation, where a plain null gives an empty string.
    /// </summary>
    static string Value(object v) => v is Material m ? m.name + " (colour " + m.color + ", texture " + (m.GetTexture("_MainTex")?.name ?? "none") + ")" : v is IEnumerable e && !(v is string) ? "[" + string.Join(", ", e.Cast<object>().Select(Value)) + "]" : v is UnityEngine.Object o && o == null ? "null" : v + "";
}
