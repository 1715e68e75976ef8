// Stand-in for the Unity player's loop and devices: starts the game from its first scene, runs frames, and turns typed
// commands, one a line, into what a player does (keys, clicks, typing) and what the editor wires (messages sent by
// onClick lists, EventTriggers and animation events). Prints the log and what changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class PlayerProgram
{
    /// <summary>
    /// Each frame advances time by this fixed step; in a real player the time between frames varies
    /// with the device and its load.
    /// </summary>
    public const float FrameTime = 1f / 60f;
    const int SettleFrames = 5;
    const string Help =
        "commands: key <name> | click <path> | type <path> <text> | send <path> <Message> [arg] | wait <seconds> | show [path] | help | quit\n" +
        "  a path is an object's path from its root (GameManager/Canvas/MainGUI/PauseButton) or its end (MainGUI/PauseButton);\n" +
        "  quote a path that holds spaces when more words follow it: type \"Character Creation Screen/InputField\" Ann";

    static Dictionary<string, string> shown = new Dictionary<string, string>();

    public static int Main(string[] args)
    {
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".dungeon");
        TextReader input = Console.In;
        bool echo = Console.IsInputRedirected;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
            else if (args[i] == "--script" && i + 1 < args.Length) { input = File.OpenText(args[++i]); echo = true; }
            else
            {
                Console.Error.WriteLine("usage: UnityPlayer [--data <save folder>] [--script <command file>]");
                return 2;
            }
        }
        Directory.CreateDirectory(data);
        StandIn.PersistentDataPath = data;
        Console.WriteLine("save folder: " + data);
        Console.WriteLine(Help);
        Boot();
        while (!StandIn.QuitRequested)
        {
            if (!echo) Console.Write("> ");
            string line = input.ReadLine();
            if (line == null) break;
            if (echo) Console.WriteLine("> " + line);
            // Frames run only inside a command, so the game stands still while the next line is
            // awaited. A real player keeps running frames the whole time.
            if (!Execute(line)) break;
        }
        return 0;
    }

    /// <summary>Installs the scenes and loads build index 0 (SceneMenu), as the player does at launch.</summary>
    public static void Boot()
    {
        shown = new Dictionary<string, string>();
        Scenes.Install();
        SceneManager.LoadScene(0);
        Frames(SettleFrames, true);
    }

    /// <summary>Carries out one command line, then runs a few frames; false when the program should end.</summary>
    public static bool Execute(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return true;
        string[] word = line.Split(new[] { ' ' }, 2);
        string rest = word.Length > 1 ? word[1].Trim() : "";
        try
        {
            switch (word[0])
            {
                case "key":
                    KeyCode key = StandIn.KeyFromName(rest);
                    StandIn.Press(key);
                    Frames(1, false);
                    StandIn.Release(key);
                    break;
                case "click":
                    Click(Find(rest));
                    break;
                case "type":
                    string path = Take(ref rest);
                    InputField field = Find(path).GetComponent<InputField>();
                    if (field == null) throw new ArgumentException(path + " has no InputField");
                    // Sets the whole text at once without focusing the field, so none of what
                    // Unity runs when a character is typed or an edit ends happens here.
                    field.text = rest;
                    break;
                case "send":
                    GameObject target = Find(Take(ref rest));
                    string message = Take(ref rest);
                    if (rest.Length == 0) target.SendMessage(message);
                    else target.SendMessage(message, Argument(rest));
                    break;
                case "wait":
                    float seconds = float.Parse(rest, CultureInfo.InvariantCulture);
                    // Time passes only in whole 1/60 s frames. For example, 0.5 s runs 30 frames,
                    // and anything under 1/120 s rounds to 0 and runs none.
                    Frames(Mathf.RoundToInt(seconds / FrameTime), true);
                    return !StandIn.QuitRequested;
                case "show":
                    Show(rest);
                    return true;
                case "help":
                    Console.WriteLine(Help);
                    return true;
                case "quit":
                    return false;
                default:
                    Console.WriteLine("unknown command: " + word[0] + "\n" + Help);
                    return true;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is OverflowException)
        {
            Console.WriteLine("! " + e.Message);
            return true;
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        Frames(SettleFrames, true);
        return !StandIn.QuitRequested;
    }

    /// <summary>The first word of rest, or the quoted words at its start.</summary>
    static string Take(ref string rest)
    {
        string taken;
        if (rest.StartsWith("\""))
        {
            int close = rest.IndexOf('"', 1);
            if (close < 0) throw new ArgumentException("missing closing quote");
            taken = rest.Substring(1, close - 1);
            rest = rest.Substring(close + 1).Trim();
        }
        else
        {
            string[] parts = rest.Split(new[] { ' ' }, 2);
            taken = parts[0];
            rest = parts.Length > 1 ? parts[1].Trim() : "";
        }
        if (taken.Length == 0) throw new ArgumentException("missing argument");
        return taken;
    }

    static object Argument(string text)
    {
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        if (text.StartsWith("\"") && text.EndsWith("\"") && text.Length > 1) return text.Substring(1, text.Length - 2);
        return text;
    }

    /// <summary>A click as the player makes it: only on a shown, interactable button or toggle.</summary>
    static void Click(GameObject go)
    {
        if (!go.activeInHierarchy) throw new ArgumentException(PathOf(go) + " is not shown");
        Button button = go.GetComponent<Button>();
        Toggle toggle = go.GetComponent<Toggle>();
        Selectable selectable = (Selectable)button ?? toggle;
        if (selectable == null) throw new ArgumentException(PathOf(go) + " is neither a button nor a toggle");
        // Checks only that the component is enabled and interactable. In Unity a pointer click
        // must also reach the object through the EventSystem's raycast, which a CanvasGroup with
        // blocksRaycasts off, or an object drawn on top, would stop.
        if (!selectable.enabled || !selectable.IsInteractable()) throw new ArgumentException(PathOf(go) + " is not interactable");
        if (button != null) button.onClick.Invoke();
        else toggle.isOn = !toggle.isOn;
    }

    /// <summary>The object at a path from its root, or whose path ends with it; a shown one first.</summary>
    public static GameObject Find(string path)
    {
        path = path.Trim().Trim('/');
        List<GameObject> found = StandIn.GameObjects
            .Where(g => { string p = PathOf(g); return p == path || p.EndsWith("/" + path); })
            .OrderBy(g => g.activeInHierarchy ? 0 : 1).ToList();
        if (found.Count == 0) throw new ArgumentException("no object at " + path);
        return found[0];
    }

    public static string PathOf(GameObject go)
    {
        string path = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
        return path;
    }

    // ____ frames and what changed ____

    /// <summary>Runs n frames, printing after each what changed; positions only after the last.</summary>
    static void Frames(int n, bool positionsAfter)
    {
        for (int i = 0; i < n && !StandIn.QuitRequested; i++)
        {
            StandIn.Step(FrameTime);
            Report(positionsAfter && i == n - 1);
        }
    }

    static void Report(bool positions)
    {
        Dictionary<string, string> now = Snapshot();
        bool sceneChanged = Get(shown, "#scene") != Get(now, "#scene");
        var lines = new List<string>();
        foreach (string key in now.Keys.Union(shown.Keys).ToList())
        {
            bool moving = key.StartsWith("@");
            if (moving && (!positions || (Get(now, key) == null && key != "@player"))) continue;
            string before = Get(shown, key), after = Get(now, key);
            if (before == after || (key.StartsWith("#") && (before ?? "-") == after)) continue;
            if (moving || key.StartsWith("#")) lines.Add("  " + key.TrimStart('@', '#') + ": " + (before ?? "-") + " -> " + (after ?? "-"));
            else if (!sceneChanged && (before == null || after == null))
            {
                // Only the topmost of the objects that appeared or went.
                int slash = key.LastIndexOf('/');
                string parent = slash < 0 ? null : key.Substring(0, slash);
                if (parent != null && (shown.ContainsKey(parent) != now.ContainsKey(parent))) continue;
                lines.Add(after != null ? "  + " + key + (after.Length > 0 ? "  " + after : "") : "  - " + key);
            }
            else if (before != null && after != null) lines.Add("  ~ " + key + ": " + before + " -> " + after);
        }
        foreach (string line in lines.OrderBy(l => l.StartsWith("  scene") ? 0 : 1)) Console.WriteLine(line);
        foreach (string key in now.Keys.Union(shown.Keys).ToList())
            if (positions || !key.StartsWith("@"))
            {
                if (now.ContainsKey(key)) shown[key] = now[key];
                else shown.Remove(key);
            }
    }

    static string Get(Dictionary<string, string> d, string key) { return d.TryGetValue(key, out string v) ? v : null; }

    /// <summary>What the screen and the game show: scene, state, every shown object with its texts and values.</summary>
    static Dictionary<string, string> Snapshot()
    {
        var s = new Dictionary<string, string>
        {
            ["#scene"] = SceneManager.GetActiveScene().name,
            ["#state"] = State(),
            ["#time scale"] = Time.timeScale.ToString(CultureInfo.InvariantCulture)
        };
        foreach (GameObject go in StandIn.GameObjects.Where(g => g.activeInHierarchy))
        {
            string path = PathOf(go);
            s[path] = Describe(go);
            if (go.CompareTag("Player") && go.GetComponent<CharController>() != null)
                s["@player"] = Vec(go.transform.position) + " facing " + Mathf.RoundToInt(go.transform.eulerAngles.y);
            if (go.transform is RectTransform rect && rect.anchoredPosition != Vector2.zero)
                s["@" + path] = string.Format(CultureInfo.InvariantCulture, "({0:0.#}, {1:0.#})", rect.anchoredPosition.x + 0f, rect.anchoredPosition.y + 0f);
        }
        return s;
    }

    public static string State()
    {
        if (StateManager.manager == null) return "-";
        object state = typeof(StateManager).GetField("activeState", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(StateManager.manager);
        return state == null ? "-" : state.GetType().Name;
    }

    static readonly string[] animatorBools =
        { "Activated", "StartButtonSlideOn", "SaveSlotSlideON", "EnterTheDungeon", "isLeaving", "ScrollPaper_Activate", "isRowing", "isDead", "isRunning" };

    static string Describe(GameObject go)
    {
        var parts = new List<string>();
        Text text = go.GetComponent<Text>();
        if (text != null) parts.Add("\"" + text.text + "\"");
        InputField field = go.GetComponent<InputField>();
        if (field != null) parts.Add("input \"" + field.text + "\"");
        Slider slider = go.GetComponent<Slider>();
        if (slider != null) parts.Add("value " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null) parts.Add(toggle.isOn ? "on" : "off");
        Button button = go.GetComponent<Button>();
        if (button != null && !button.interactable) parts.Add("not interactable");
        CanvasGroup group = go.GetComponent<CanvasGroup>();
        if (group != null) parts.Add("alpha " + group.alpha.ToString("0.##", CultureInfo.InvariantCulture));
        Camera camera = go.GetComponent<Camera>();
        if (camera != null) parts.Add(camera.enabled ? "camera on" : "camera off");
        Animator animator = go.GetComponent<Animator>();
        if (animator != null)
        {
            string[] on = animatorBools.Where(animator.GetBool).ToArray();
            if (on.Length > 0) parts.Add("animator " + string.Join(",", on));
        }
        HealthManager health = go.GetComponent<HealthManager>();
        if (health != null) parts.Add("health " + health.playerHealth + ", mana " + health.manaHealth);
        return string.Join(", ", parts);
    }

    static string Vec(Vector3 v)
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z);
    }

    static void Show(string under)
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", state " + State() + ", time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
        GameObject player = GameObject.FindWithTag("Player");
        if (player != null) Console.WriteLine("player at " + Vec(player.transform.position) + " facing " + Mathf.RoundToInt(player.transform.eulerAngles.y));
        GameObject root = under.Length > 0 ? Find(under) : null;
        foreach (GameObject go in StandIn.GameObjects)
        {
            bool inside = root == null ? go.activeInHierarchy : PathOf(go) == PathOf(root) || PathOf(go).StartsWith(PathOf(root) + "/");
            if (!inside) continue;
            string description = Describe(go);
            Console.WriteLine("  " + PathOf(go) + (go.activeInHierarchy ? "" : "  (hidden)") + (description.Length > 0 ? "  " + description : ""));
        }
    }
}
