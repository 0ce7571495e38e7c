using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Does the engine's part for a console: loads the launcher, runs 60 frames a second, hands typed
/// commands to the game as a player's input and describes what the player would see.
/// </summary>
public sealed class Host
{
    private static readonly Dictionary<string, string> usage = new Dictionary<string, string>
    {
        { "wait", "wait SECONDS" }, { "click", "click NAME" }, { "check", "check NAME" }, { "slide", "slide NAME VALUE" },
        { "key", "key NAME" }, { "axis", "axis VALUE" }, { "tilt", "tilt VALUE" }, { "drag", "drag X0 Y0 X1 Y1" },
        { "swipe", "swipe DX DY" }, { "suspend", "suspend" }, { "quit", "quit" }
    };

    /// <summary>
    /// Takes the program's arguments: --platform NAME sets the platform the game runs on.
    /// </summary>
    public Host(params string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        int index = Array.IndexOf(args, "--platform");
        if (index >= 0 && index + 1 < args.Length)
        {
            Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[index + 1]);
        }
        Scenes.Register();
        Application.LoadLevel(Scenes.Launcher);
    }

    public bool Ended { get; private set; }

    /// <summary>
    /// Runs one typed command and answers with the status line, or with one line saying why the
    /// command cannot be done.
    /// </summary>
    public string Run(string line)
    {
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || Ended)
        {
            return null;
        }
        string error = Execute(words);
        if (Engine.QuitRequested)
        {
            Quit();
        }
        return error ?? (Ended ? "ended" : Status());
    }

    private string Execute(string[] words)
    {
        if (!usage.ContainsKey(words[0]))
        {
            return "unknown command: " + words[0];
        }
        string name = words.Length > 1 ? words[1] : null;
        float[] numbers = Numbers(words);
        switch (words[0] + "/" + (numbers == null ? "" : numbers.Length.ToString()))
        {
            case "wait/1":
                Frames((int)Math.Round(numbers[0] * 60f));
                return null;
            case "click/":
                Button button = Shown<Button>(name);
                if (!button)
                {
                    return "no button " + name + " is shown";
                }
                button.gameObject.SendMessage("OnClick");
                break;
            case "check/":
                UICheckbox checkbox = Shown<UICheckbox>(name);
                if (!checkbox)
                {
                    return "no checkbox " + name + " is shown";
                }
                checkbox.isChecked = !checkbox.isChecked;
                break;
            case "slide/":
                UISlider slider = Shown<UISlider>(name);
                float value;
                if (!slider || words.Length != 3 || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    return slider ? "usage: " + usage["slide"] : "no slider " + name + " is shown";
                }
                slider.sliderValue = value;
                break;
            case "key/":
                KeyCode key;
                if (words.Length != 2 || !Enum.TryParse(name, out key))
                {
                    return "unknown key: " + name;
                }
                Input.PressKey(key);
                break;
            case "axis/1":
                Input.SetAxis("Horizontal", numbers[0]);
                break;
            case "tilt/1":
                // Tilting to the right lowers the device's y acceleration.
                Input.acceleration = new Vector3(0f, -numbers[0], 0f);
                break;
            case "drag/4":
                FingerGestures.RaiseFingerMove(true, new Vector2(numbers[0], numbers[1]));
                Frames(6);
                FingerGestures.RaiseFingerMove(false, new Vector2(numbers[2], numbers[3]));
                break;
            case "swipe/2":
                FingerGestures.RaiseSwipe(new Vector2(0f, 0f), new Vector2(numbers[0], numbers[1]), 0.1f);
                break;
            case "suspend/0":
                Engine.Suspend();
                break;
            case "quit/0":
                Quit();
                return null;
            default:
                return "usage: " + usage[words[0]];
        }
        Frames(1);
        return null;
    }

    /// <summary>
    /// The command's arguments as numbers, or null when one is not a number.
    /// </summary>
    private static float[] Numbers(string[] words)
    {
        var numbers = new float[words.Length - 1];
        for (int i = 0; i < numbers.Length; i++)
        {
            if (!float.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))
            {
                return null;
            }
        }
        return numbers;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.QuitRequested; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// What the program does when it quits: every object is disabled and destroyed.
    /// </summary>
    public void Quit()
    {
        if (!Ended)
        {
            Ended = true;
            Engine.Shutdown();
        }
    }

    private static T[] Shown<T>() where T : Component
    {
        return (T[])UnityEngine.Object.FindObjectsOfType(typeof(T));
    }

    private static T Shown<T>(string name) where T : Component
    {
        return Array.Find(Shown<T>(), c => c.name == name);
    }

    /// <summary>
    /// Game time and time scale; the shown windows and their controls; every shown text; the
    /// runner's place, speed and health.
    /// </summary>
    public string Status()
    {
        var status = new StringBuilder();
        status.AppendFormat("t={0:F2} scale={1:F2}", Time.time, Time.timeScale);
        foreach (Window window in Shown<Window>())
        {
            var controls = new List<string>();
            foreach (Button button in window.GetComponentsInChildren<Button>())
            {
                controls.Add(button.name);
            }
            foreach (Checkbox checkbox in window.GetComponentsInChildren<Checkbox>())
            {
                controls.Add(checkbox.name + (checkbox.State ? "=on" : "=off"));
            }
            foreach (Slider slider in window.GetComponentsInChildren<Slider>())
            {
                controls.Add(string.Format("{0}={1:F2}", slider.name, slider.Value));
            }
            status.Append(" | ").Append(window.name).Append(" [").Append(string.Join(" ", controls)).Append("]");
        }
        foreach (UILabel label in Shown<UILabel>())
        {
            status.Append(" | ").Append(label.name).Append("=\"").Append(label.text).Append("\"");
        }
        foreach (GUIText text in Shown<GUIText>())
        {
            status.Append(" | ").Append(text.name).Append("=\"").Append(text.text).Append("\"");
        }
        Player player = (Player)UnityEngine.Object.FindObjectOfType(typeof(Player));
        if (player)
        {
            Vector3 position = player.transform.position;
            status.AppendFormat(" | runner x={0:F2} z={1:F2} speed={2:F2} health={3:F0}", position.x, position.z,
                player.RunSpeed, player.GetComponent<Health>().CurrentHealth);
        }
        return status.ToString();
    }
}
