using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// The player's typed commands, run on the engine stand-in: tap, drag, wait, back, away, look, quit.
/// The host runs them at the real pace; tests run the same code as fast as it goes.
/// </summary>
public class Commands
{
    public const string HELP = "commands: tap NAME | drag DX DY | wait SECONDS | back | away SECONDS | look | quit";

    // Frames at the real pace (sleeping between them) and a real wait while away.
    public bool RealPace;
    public TextWriter Out = Console.Out;

    private readonly Stopwatch clock = Stopwatch.StartNew();
    private string lastUrl;

    /// <summary>
    /// Builds the Splash scene and runs frames until the main menu has started and its top bar has
    /// counted up to the saved numbers (a second).
    /// </summary>
    public void StartGame()
    {
        EngineHost.SceneBuilder = Scenes.Build;
        EngineHost.LoadScene("Splash");
        for (int i = 0; i < 300 && Application.loadedLevelName != "Menus"; i++)
        {
            Step();
        }
        Wait(1);
    }

    /// <summary>
    /// Runs one command line; false when the session is over (quit, or the game quit).
    /// </summary>
    public bool Run(string line)
    {
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        string command = words[0].ToLowerInvariant();
        if (command == "quit")
        {
            return false;
        }
        if (command == "tap" && words.Length == 2)
        {
            Tap(words[1]);
        }
        else if (command == "drag" && words.Length == 3 && IsNumber(words[1]) && IsNumber(words[2]))
        {
            Drag(Number(words[1]), Number(words[2]));
        }
        else if (command == "wait" && words.Length == 2 && IsNumber(words[1]))
        {
            Wait(Number(words[1]));
        }
        else if (command == "back" && words.Length == 1)
        {
            Back();
        }
        else if (command == "away" && words.Length == 2 && IsNumber(words[1]))
        {
            Away(Number(words[1]));
        }
        else if (command == "look" && words.Length == 1)
        {
            Out.Write(Look());
        }
        else
        {
            Out.WriteLine("? " + line.Trim() + " -- " + HELP);
        }
        if (EngineHost.OpenedURL != null && EngineHost.OpenedURL != lastUrl)
        {
            lastUrl = EngineHost.OpenedURL;
            Out.WriteLine("(opened " + lastUrl + ")");
        }
        if (EngineHost.QuitRequested)
        {
            Out.WriteLine("(the game quit)");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Clicks the shown button of that name inside a frame, after its Start calls. False when there is none.
    /// </summary>
    public bool Tap(string name)
    {
        tk2dUIItem item = FindButton(name);
        if (item == null)
        {
            Out.WriteLine("(no button " + name + " on the shown screens; buttons: " + string.Join(" ", ButtonNames()) + ")");
            return false;
        }
        if (item.collider != null && !item.collider.enabled)
        {
            Out.WriteLine("(" + name + " does not respond now)");
        }
        Step(item.SimulateClick);
        return true;
    }

    /// <summary>
    /// A finger drag from the middle of the screen by dx, dy pixels over a few frames.
    /// </summary>
    public void Drag(float dx, float dy)
    {
        const int STEPS = 6;
        Vector3 start = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        EngineHost.MousePosition(start);
        EngineHost.MouseButton(0, true);
        Step();
        for (int i = 1; i <= STEPS; i++)
        {
            EngineHost.MousePosition(start + new Vector3(dx * i / STEPS, dy * i / STEPS, 0));
            Step();
        }
        EngineHost.MouseButton(0, false);
        Step();
    }

    public void Wait(float seconds)
    {
        int frames = Mathf.RoundToInt(seconds / EngineHost.FrameSeconds);
        for (int i = 0; i < frames; i++)
        {
            Step();
        }
    }

    // The device back key, pressed and released.
    public void Back()
    {
        EngineHost.KeyDown(KeyCode.Escape);
        Step();
        EngineHost.KeyUp(KeyCode.Escape);
        Step();
    }

    // The app goes to the background for that long (really, at the real pace) and comes back.
    public void Away(float seconds)
    {
        EngineHost.ApplicationPause(true);
        EngineHost.PassRealtime(seconds);
        if (RealPace)
        {
            Thread.Sleep(TimeSpan.FromSeconds(seconds));
        }
        EngineHost.ApplicationPause(false);
        Step();
    }

    /// <summary>
    /// What the player sees: scene, the shown panels with their texts and buttons, the saved
    /// numbers and, in play, the player's health and each enemy's kind, distance and bearing.
    /// </summary>
    public string Look()
    {
        StringBuilder text = new StringBuilder();
        text.AppendLine("scene " + Application.loadedLevelName + " (" + Constants.Current_Scene + ")" + (Methods.isPaused() ? " paused" : ""));
        float energy = EnergyHandler.Instance != null ? EnergyHandler.Instance.getEnergyInPercent() * 100 : PreferenceManager.getEnergy();
        text.AppendLine("cash " + PreferenceManager.getPlayerCash() + ", gems " + PreferenceManager.getPlayerCoins()
            + ", energy " + Mathf.RoundToInt(energy) + "%, level " + PreferenceManager.getLevelNumber());

        // Panels in the order they were made: each shown object holding labels or buttons.
        List<GameObject> panels = new List<GameObject>();
        Dictionary<GameObject, List<string>> content = new Dictionary<GameObject, List<string>>();
        foreach (Transform shown in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            TextMesh label = shown.GetComponent<TextMesh>();
            tk2dUIItem item = shown.GetComponent<tk2dUIItem>();
            if (label != null)
            {
                Entry(panels, content, shown.gameObject, label.name + " \"" + label.text + "\"");
            }
            if (item != null)
            {
                bool off = item.collider != null && !item.collider.enabled;
                Entry(panels, content, shown.gameObject, "[" + item.name + (off ? " (off)" : "") + "]");
            }
        }
        foreach (GameObject panel in panels)
        {
            text.AppendLine("  " + panel.name + ": " + string.Join(", ", content[panel]));
        }

        PlayerScript player = UnityEngine.Object.FindObjectOfType<PlayerScript>();
        if (player != null)
        {
            text.AppendLine("player health " + Mathf.RoundToInt(player.getHealth()));
            Transform aim = Camera.main != null ? Camera.main.transform : player.transform;
            foreach (GameObject enemy in GameObject.FindGameObjectsWithTag(Constants.T_ENEMY))
            {
                text.AppendLine("  " + Kind(enemy) + ": " + Describe(aim, enemy.transform.position));
            }
        }
        return text.ToString();
    }

    static void Entry(List<GameObject> panels, Dictionary<GameObject, List<string>> content, GameObject go, string entry)
    {
        GameObject panel = go.transform.parent != null ? go.transform.parent.gameObject : go;
        if (!content.ContainsKey(panel))
        {
            panels.Add(panel);
            content[panel] = new List<string>();
        }
        content[panel].Add(entry);
    }

    static string Kind(GameObject enemy)
    {
        foreach (MonoBehaviour behaviour in enemy.GetComponents<MonoBehaviour>())
        {
            if (behaviour is BaseSharkScript || behaviour is EnemyScript)
            {
                return behaviour.GetType().Name;
            }
        }
        return enemy.name;
    }

    // Distance, and the turn right (+) or left (-) and up (+) or down (-) in degrees from the aim.
    static string Describe(Transform aim, Vector3 position)
    {
        Vector3 to = position - aim.position;
        Vector3 forward = aim.forward;
        float right = Mathf.Atan2(forward.z * to.x - forward.x * to.z, forward.x * to.x + forward.z * to.z) * Mathf.Rad2Deg;
        float flat = Mathf.Sqrt(to.x * to.x + to.z * to.z);
        float up = (Mathf.Atan2(to.y, flat) - Mathf.Asin(Mathf.Clamp(forward.y, -1f, 1f))) * Mathf.Rad2Deg;
        return "distance " + Mathf.RoundToInt(to.magnitude) + ", bearing " + Mathf.RoundToInt(right) + " deg right, " + Mathf.RoundToInt(up) + " deg up";
    }

    public tk2dUIItem FindButton(string name)
    {
        foreach (tk2dUIItem item in UnityEngine.Object.FindObjectsOfType<tk2dUIItem>())
        {
            if (item.name == name && item.gameObject.activeInHierarchy)
            {
                return item;
            }
        }
        return null;
    }

    List<string> ButtonNames()
    {
        List<string> names = new List<string>();
        foreach (tk2dUIItem item in UnityEngine.Object.FindObjectsOfType<tk2dUIItem>())
        {
            if (item.gameObject.activeInHierarchy)
            {
                names.Add(item.name);
            }
        }
        return names;
    }

    // One frame, with the player's input if any; at the real pace it takes a frame's time.
    public void Step(Action input = null)
    {
        long start = clock.ElapsedMilliseconds;
        EngineHost.Frame(input);
        if (RealPace)
        {
            int left = (int)(EngineHost.FrameSeconds * 1000 - (clock.ElapsedMilliseconds - start));
            if (left > 0)
            {
                Thread.Sleep(left);
            }
        }
    }

    static bool IsNumber(string word)
    {
        float value;
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static float Number(string word)
    {
        return float.Parse(word, NumberStyles.Float, CultureInfo.InvariantCulture);
    }
}
