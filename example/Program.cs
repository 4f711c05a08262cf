/*
 * Drives the game from text. Main builds and shows the menu, then reads one command per line until
 * the game asks to quit, input ends or a line says quit. Execute splits a line into words and
 * finds the named active object with GameObject.Find. It then works that object's button, text,
 * slider, toggle or joystick; commands that reach the end of the switch also run one more frame so
 * the effect is processed before the next line. Show lists the active scene and its visible UI
 * objects, and all numbers parse with the invariant culture, so decimals use a dot.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: registers the scenes, loads the menu and plays a player's taps, typed one command a
/// line, on the engine stand-in's frame loop (frames of 1/60 s).
/// </summary>
public static class Program
{
    /// <summary>
    /// At 1/60 s, "wait 1" runs Math.Round(60) = 60 frames and "wait 0.5" runs 30; a wait under
    /// half a frame (about 0.0083 s) runs none.
    /// </summary>
    const float FrameLength = 1f / 60;

    public static void Main()
    {
        Start();
        string line;
        while (!EngineHost.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.Write(Execute(line));
    }

    public static void Start()
    {
        Scenes.Register();
        // Scenes.Register must come first so that index 0 has a builder to load.
        SceneManager.LoadSceneAsync(0);
        // The frame that loads the menu, then its first frame on screen.
        EngineHost.Frame(FrameLength);
        EngineHost.Frame(FrameLength);
    }

    /// <summary>Runs one command and gives what it prints.</summary>
    public static string Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string command = words[0];
        string name = words.Length > 1 ? words[1] : "";
        switch (command)
        {
            // A known command with the wrong word count, such as "show x" or a bare "tap", matches
            // no case and falls to default as malformed.
            case "show" when words.Length == 1:
                return Show();
            case "wait" when words.Length == 2 && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                for (int i = 0; i < Math.Round(seconds / FrameLength); i++) EngineHost.Frame(FrameLength);
                return "";
            case "touch" when words.Length == 1:
                Input.TouchScreen();
                break;
            case "key" when words.Length == 2 && name == "escape":
                Input.PressKey(KeyCode.Escape);
                break;
            case "tap" when words.Length == 2:
                // GameObject.Find returns only active objects, so a button inside a hidden panel
                // reads as missing.
                Button button = GameObject.Find(name)?.GetComponent<Button>();
                if (button == null) return "no active button " + name + "\n";
                // A finger presses the button for a frame; the click comes as it lifts.
                Input.TouchScreen(true);
                EngineHost.Frame(FrameLength);
                EngineHost.Tap(button);
                break;
            case "type" when words.Length >= 2:
                Text text = GameObject.Find(name)?.GetComponent<Text>();
                if (text == null) return "no active text " + name + "\n";
                // Words after the name are joined by single spaces, and a bare "type name" empties
                // the text; no frame runs afterwards.
                text.text = string.Join(" ", words.Skip(2));
                return "";
            case "set" when words.Length == 3:
                GameObject control = GameObject.Find(name);
                Slider slider = control?.GetComponent<Slider>();
                Toggle toggle = control?.GetComponent<Toggle>();
                if (slider == null && toggle == null) return "no active slider or toggle " + name + "\n";
                // A slider takes any number and a toggle takes only on or off; a number for a
                // toggle, or a word for a slider, is malformed.
                if (slider != null && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float level))
                    slider.value = level;
                else if (toggle != null && (words[2] == "on" || words[2] == "off"))
                    toggle.isOn = words[2] == "on";
                else
                    return "malformed: " + line + "\n";
                break;
            case "move" when words.Length == 3:
            case "aim" when words.Length == 3:
                Joystick stick = GameObject.Find(command == "move" ? "MoveStick" : "ShootStick")?.GetComponent<Joystick>();
                if (stick == null) return "no active stick\n";
                if (!float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                    || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
                    return "malformed: " + line + "\n";
                // Input of 0 0 lets go of the stick; any other pair holds it there until the next
                // move or aim for that stick.
                if (x == 0 && y == 0) stick.Release();
                else stick.Hold(x, y);
                break;
            default:
                return "malformed: " + line + "\n";
        }
        EngineHost.Frame(FrameLength);
        return "";
    }

    /// <summary>The active scene's index, then each active object holding a text, button, image, slider or toggle.</summary>
    static string Show()
    {
        var output = new StringBuilder("scene " + SceneManager.GetActiveScene().buildIndex + "\n");
        foreach (GameObject go in EngineHost.ActiveObjects())
        {
            Text text = go.GetComponent<Text>();
            Button button = go.GetComponent<Button>();
            Slider slider = go.GetComponent<Slider>();
            Toggle toggle = go.GetComponent<Toggle>();
            // A disabled text, as on a hidden toast, counts as no part, so such an object is
            // skipped unless it has one of the other four.
            if ((text == null || !text.enabled) && button == null && go.GetComponent<Image>() == null && slider == null && toggle == null) continue;
            output.Append(go.name);
            if (text != null && text.enabled) output.Append(": ").Append(text.text);
            if (slider != null) output.Append(": ").Append(slider.value.ToString(CultureInfo.InvariantCulture));
            if (toggle != null) output.Append(toggle.isOn ? ": on" : ": off");
            if (button != null && !(button.enabled && button.interactable)) output.Append(" (off)");
            output.Append('\n');
        }
        return output.ToString();
    }
}
