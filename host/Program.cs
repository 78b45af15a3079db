/*
 * Runs the game from a console: registers the scene table, loads a scene, then steps the engine at
 * a fixed 1/30 s per frame while a background thread queues lines from standard input. Main takes
 * at most one command per frame, and only once game time reaches the time the previous command
 * returned; Execute parses and dispatches it. A repeat keeps its object, handler and end time in
 * static fields that Main checks every frame before calling Repeat. PrintScreen writes what the
 * active scenes show to standard output.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// Plays Unity's part: registers the scene table, loads the first scene and runs frames at 30 a
/// second, taking commands on standard input for the touch screen and the display.
/// </summary>
public static class Program
{
    const float FrameSeconds = 1f / 30f;
    /// <summary>
    /// Shared by Execute, Main and Repeat: while game time is below repeatUntil, the handler goes
    /// to every active object of that name each frame.
    /// </summary>
    static float repeatUntil;
    static string repeatObject, repeatHandler;

    public static void Main(string[] args)
    {
        SceneTable.Register();
        // The first argument, if given, names the starting scene.
        Application.LoadLevel(args.Length > 0 ? args[0] : Const.BOOT_SCENE_NAME);

        BlockingCollection<string> commands = new BlockingCollection<string>();
        // Console reads block, so they run on their own thread; CompleteAdding at end of input
        // lets the loop tell an empty queue from a closed one.
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) commands.Add(line);
            commands.CompleteAdding();
        });
        // Background, so a read still waiting does not keep the process alive.
        reader.IsBackground = true;
        reader.Start();

        Stopwatch clock = Stopwatch.StartNew();
        float waitUntil = 0f;
        long frames = 0;
        while (!Engine.QuitRequested)
        {
            string line;
            if (Time.time < repeatUntil) Repeat();
            // TryTake does not block, so frames run on while the queue is empty.
            if (Time.time >= waitUntil && commands.TryTake(out line))
            {
                if (line.Trim() == "quit") break;
                waitUntil = Execute(line);
            }
            else if (Time.time >= waitUntil && commands.IsCompleted)
            {
                // Input closed and queue drained: stop, but only after a pending wait or repeat
                // has run out.
                break;
            }
            Engine.Frame(FrameSeconds);
            frames++;
            // Keeps frames on wall-clock time: after 30 frames the target is 1000 ms, so at 950 ms
            // elapsed it sleeps 50; when behind it never sleeps, and frames run back to back until
            // caught up.
            int ahead = (int)(frames * FrameSeconds * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0) Thread.Sleep(ahead);
        }
    }

    /// <summary>Runs one command; answers the game time until which the next one waits.</summary>
    public static float Execute(string line)
    {
        // At most three words, so the third keeps the rest of the line: `type name hello world`
        // sets the text `hello world`.
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return Time.time;
        // These need more than three words, so the line is split again without a limit; otherwise
        // `drag 1 2 3 4` would leave `2 3 4` as one word.
        if (words[0] == "touch" || words[0] == "drag" || words[0] == "pinch" || words[0] == "repeat")
            words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        Console.WriteLine("> " + line.Trim());
        try
        {
            switch (words[0])
            {
                case "tap":
                    GameObject target = Find(words, 2);
                    if (target != null) target.SendMessage(words.Length > 2 ? words[2] : "OnClick");
                    break;
                case "type":
                    GameObject field = Find(words, 3);
                    if (field != null) field.GetComponent<UIInput>().value = words[2];
                    break;
                case "back":
                    Input.PressKey(KeyCode.Escape);
                    break;
                case "screen":
                    PrintScreen();
                    break;
                case "pick":
                    if (words.Length < 2) Console.WriteLine("usage: pick VALUE|cancel");
                    else if (words[1] == "cancel") AndroidPlugins.OKUIPlugin.Cancel();
                    else AndroidPlugins.OKUIPlugin.Pick(words[1]);
                    break;
                case "touch":
                    Input.Touch(Number(words, 1), Number(words, 2));
                    break;
                case "drag":
                    Input.Drag(Number(words, 1), Number(words, 2), Number(words, 3), Number(words, 4));
                    break;
                case "pinch":
                    Input.Pinch(Number(words, 1));
                    break;
                case "repeat":
                    repeatObject = words[2];
                    repeatHandler = words.Length > 3 ? words[3] : "OnClick";
                    // The next command waits until the repeat ends.
                    return repeatUntil = Time.time + Number(words, 1);
                case "wait":
                    return Time.time + float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            // A missing word, a bad number or a field without UIInput is printed here, and the run
            // goes on.
            Console.WriteLine("command failed: " + e);
        }
        return Time.time;
    }

    static float Number(string[] words, int index)
    {
        // Invariant culture, so `0.5` parses alike on every locale.
        return float.Parse(words[index], System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>One frame of `repeat`: the message to every active object of that name, as a state
    /// machine's action sends it each frame.</summary>
    static void Repeat()
    {
        // Matches every object of that name under every root, not only the first;
        // DontRequireReceiver skips objects without the handler.
        foreach (GameObject root in Engine.Roots)
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
                if (t.name == repeatObject && t.gameObject.activeInHierarchy) t.gameObject.SendMessage(repeatHandler, null, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Where a world point is on the screen, through the game's camera, for `touch`.</summary>
    static string ScreenPoint(Vector3 world)
    {
        tk2dCamera camera = UnityEngine.Object.FindObjectOfType<tk2dCamera>();
        // No tk2dCamera: the line carries no position.
        if (camera == null) return "";
        Vector3 p = camera.gameObject.camera.WorldToScreenPoint(world);
        return string.Format(System.Globalization.CultureInfo.InvariantCulture, " at screen {0:0} {1:0}", p.x, p.y);
    }

    static GameObject Find(string[] words, int needed)
    {
        if (words.Length < needed)
        {
            Console.WriteLine("usage: tap OBJECT [HANDLER] | type OBJECT TEXT");
            return null;
        }
        GameObject go = GameObject.Find(words[1]);
        if (go == null) Console.WriteLine("no active object " + words[1]);
        return go;
    }

    /// <summary>The active scene roots, the text of every active label and web view and the last
    /// event of every state machine under them, and the open native picker.</summary>
    public static void PrintScreen()
    {
        foreach (GameObject root in Engine.Roots)
        {
            // Roots that are not registered scenes are skipped.
            if (!Engine.HasScene(root.name)) continue;
            Console.WriteLine("[" + root.name + "]");
            foreach (UILabel label in root.GetComponentsInChildren<UILabel>())
                if (!string.IsNullOrEmpty(label.text)) Console.WriteLine("  " + label.name + ": " + label.text);
            foreach (PlayMakerFSM fsm in root.GetComponentsInChildren<PlayMakerFSM>())
                if (fsm.Fsm.LastEvent != null) Console.WriteLine("  [fsm] " + fsm.name + ScreenPoint(fsm.transform.position) + ": " + fsm.Fsm.LastEvent);
            foreach (UniWebView view in root.GetComponentsInChildren<UniWebView>())
                if (view.isShown) Console.WriteLine("  [web view] " + view.url + ": " + (view.text ?? "(loading)"));
        }
        AndroidPlugins.OKUIPlugin.Picker picker = AndroidPlugins.OKUIPlugin.Open;
        if (picker == null) return;
        // No items marks a date picker; otherwise items are listed with their index from 0, as `0:
        // a | 1: b`.
        if (picker.Items == null)
            Console.WriteLine("[date picker] " + picker.MinYear + "/01/01 to " + picker.MaxYear + "/12/31, default " + picker.Default);
        else
            Console.WriteLine("[drum picker] " + string.Join(" | ", picker.Items.Select((item, i) => i + ": " + item)) + ", default " + picker.Default);
    }
}
