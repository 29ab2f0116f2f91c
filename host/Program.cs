// The engine's part: starts the game at scene 0 with the game server stand-in running, runs the
// frame loop at about 60 frames a second, and turns typed commands into clicks and keys.
using System;
using System.Collections.Concurrent;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Mirror;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public const float FrameTime = 1f / 60f;
    static readonly Stopwatch clock = new Stopwatch();
    static double nextFrame;

    public static void Main()
    {
        Start();
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        while (!Application.isQuitting && !lines.IsCompleted)
        {
            if (!lines.TryTake(out string line)) Frame();
            else
            {
                // The engine logs what a script throws and goes on running.
                try { Console.Write(Command(line)); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
        EngineLoop.Quit();
    }

    /// <summary>
    /// A new start: the scenes registered, the server listening, scene 0 built.
    /// </summary>
    public static void Start()
    {
        NetworkClient.Shutdown();
        NetworkServer.Shutdown();
        EngineLoop.Reset();
        Scenes.Register();
        GameServer.Start();
        SceneManager.LoadScene(0);
        clock.Restart();
        nextFrame = 0;
    }

    /// <summary>
    /// One frame, kept to about 60 a second of real time.
    /// </summary>
    public static void Frame()
    {
        double wait = nextFrame - clock.Elapsed.TotalSeconds;
        if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
        nextFrame = Math.Max(nextFrame, clock.Elapsed.TotalSeconds - FrameTime) + FrameTime;
        EngineLoop.Frame(FrameTime);
        Input.mouseButtonsHeld.Clear();
        Input.axes.Clear();
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / FrameTime)); i++) Frame();
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Runs one typed command, then at least one frame; returns what it prints.
    /// </summary>
    public static string Command(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) { Frame(); return ""; }
        string rest = string.Join(" ", words.Skip(1));
        string output = "";
        switch (words[0])
        {
            case "click":
                // The button of that name, or else the button whose label reads so.
                var button = GameObject.Find(rest)?.GetComponent<Button>() ?? EngineLoop.ActiveObjects().Select(g => g.GetComponent<Button>())
                    .FirstOrDefault(b => b != null && b.GetComponentsInChildren<Text>().Any(t => t.text == rest));
                if (button == null) output = "no active button " + rest + "\n";
                else button.OnPointerClick(new PointerEventData());
                break;
            case "type":
                var field = words.Length > 1 ? GameObject.Find(words[1])?.GetComponent<InputField>() : null;
                if (field == null) output = "no active input field " + rest + "\n";
                else field.text = string.Join(" ", words.Skip(2));
                break;
            case "hover":
            case "leave":
                var target = GameObject.Find(rest);
                if (target == null) output = "no active object " + rest + "\n";
                else foreach (var handler in target.GetComponents<MonoBehaviour>())
                {
                    if (words[0] == "hover") (handler as IPointerEnterHandler)?.OnPointerEnter(new PointerEventData());
                    else (handler as IPointerExitHandler)?.OnPointerExit(new PointerEventData());
                }
                break;
            case "wait":
                Wait(Number(rest));
                return "";
            case "show":
                output = Show();
                break;
            case "drag":
                Input.mouseButtonsHeld.Add(2);
                Input.axes["Mouse X"] = Number(words[1]);
                Input.axes["Mouse Y"] = Number(words[2]);
                break;
            case "scroll":
                Input.axes["Mouse ScrollWheel"] = Number(rest);
                break;
            case "move":
                var player = NetworkClient.localPlayer;
                if (player == null) output = "no local player\n";
                else player.GetComponent<NetworkPlayerController>().callMovement(new Vector3(Number(words[1]), Number(words[2]), Number(words[3])));
                break;
            default:
                output = "unknown command " + words[0] + "\n";
                break;
        }
        Frame();
        return output;
    }

    /// <summary>
    /// The active objects as a tree with their positions, and the text of each active Text and
    /// input field.
    /// </summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        foreach (var go in EngineLoop.ActiveObjects())
        {
            int depth = 0;
            for (var t = go.transform.parent; t != null; t = t.parent) depth++;
            sb.Append(new string(' ', depth * 2)).Append(go.name).Append(' ').Append(go.transform.position);
            var text = go.GetComponent<Text>();
            if (text != null) sb.Append(" \"").Append(text.text.Trim().Replace("\n", " | ")).Append('"');
            var field = go.GetComponent<InputField>();
            if (field != null) sb.Append(" [").Append(field.text).Append(']');
            sb.AppendLine();
        }
        return sb.ToString();
    }
}
