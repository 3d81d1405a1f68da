using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's and the device's part: builds the scenes, loads the menu and runs the
/// commands read from standard input, one a line.
/// </summary>
public static class Host
{
    public static void Main(string[] args)
    {
        Start(args.Contains("--editor"));
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Do(line);
    }

    public static void Start(bool editor)
    {
        Application.isEditor = editor;
        Engine.quit = false;
        SceneManager.scenes = new Action[] { Scenes.Menu, Scenes.Game };
        Engine.Load(0);
    }

    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string arg = words.Length > 1 ? words[1] : "";
        GameObject target = GameObject.Find(arg);
        Button button = target == null ? null : target.GetComponent<Button>();
        Toggle toggle = target == null ? null : target.GetComponent<Toggle>();
        bool isKey = Enum.GetNames(typeof(KeyCode)).Contains(arg);
        KeyCode key = isKey ? Enum.Parse<KeyCode>(arg) : default;

        switch (words[0])
        {
            case "click" when toggle != null:
                Check(toggle);
                return;
            case "click" when button != null && !button.interactable:
                Console.WriteLine(arg + " takes no clicks");
                return;
            case "click" when button != null:
                button.onClick.Invoke();
                return;
            case "press" when target != null && Scenes.pointer.ContainsKey(arg):
            case "release" when target != null && Scenes.pointer.ContainsKey(arg):
                Scenes.pointer[arg][words[0] == "press" ? 0 : 1]();
                return;
            case "press" when isKey:
                Input.held.Add(key);
                return;
            case "release" when isKey:
                Input.held.Remove(key);
                return;
            case "key" when isKey:
                Input.down.Add(key);
                Engine.Frame();
                return;
            case "tilt":
                Input.acceleration.x = float.Parse(arg, CultureInfo.InvariantCulture);
                return;
            case "focus" when arg == "on" || arg == "off":
                Engine.Send("OnApplicationFocus", arg == "on");
                return;
            case "wait":
                for (int i = (int) Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 60); i > 0 && !Engine.quit; i--)
                    Engine.Frame();
                return;
            case "show":
                Show();
                return;
        }
        Console.WriteLine("unknown: " + line);
    }

    /// <summary>
    /// A toggle in a group is checked and the others of the group unchecked; one alone flips.
    /// </summary>
    static void Check(Toggle toggle)
    {
        if (toggle.group == null)
            toggle.isOn = !toggle.isOn;
        else
            foreach (Toggle other in UnityEngine.Object.FindObjectsOfType<Toggle>().Where(t => t.group == toggle.group))
                other.isOn = other == toggle;
        toggle.onValueChanged.Invoke();
    }

    static void Show()
    {
        foreach (Text label in UnityEngine.Object.FindObjectsOfType<Text>())
            Console.WriteLine(label.name + ": " + label.text);
        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
            Console.WriteLine("[" + button.name + "]" + (button.interactable ? "" : " takes no clicks"));
        foreach (Toggle toggle in UnityEngine.Object.FindObjectsOfType<Toggle>())
            Console.WriteLine(toggle.name + (toggle.isOn ? " [x]" : " [ ]"));
        foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying))
            Console.WriteLine("playing " + source.clip.name + " pitch " + source.pitch.ToString("0.00", CultureInfo.InvariantCulture));

        PlayerOnBikeController bike = UnityEngine.Object.FindObjectOfType<PlayerOnBikeController>();
        if (bike != null)
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "speed {0:0.0}  fuel {1:0.00}  x {2:0.00}  distance {3:0}  coins {4}  close calls {5}",
                bike.currentSpeed, bike.GetFuelPercentage(), bike.transform.position.x, bike.currentDistance, bike.coinsCollected,
                UnityEngine.Object.FindObjectOfType<GameController>().closeCalls));
    }
}
