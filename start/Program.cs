/*
 * Drives the game from text commands. Main launches once, then passes each standard-input line to
 * Run until input ends. Run either sets the Input flags and steps Engine frames, or finds a named
 * active object and calls its button or slider listeners directly. Look prints what the active
 * objects show. Everything runs on one thread, between frames.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: builds the scenes, runs the frames and reads the player's input as commands,
/// one a line from standard input, until it ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Launch();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>Starts the game as a device would: scene 0, and its first frame.</summary>
    public static void Launch()
    {
        // Clearing first keeps the start menu at build index 0 and the game at 1, even if Launch
        // runs again. SceneManager.LoadScene and Engine.Load index this list.
        Engine.scenes.Clear();
        Engine.scenes.Add(Scenes.StartMenu);
        Engine.scenes.Add(Scenes.Game);
        Engine.Start();
        // Engine.Start has already built scene 0 and woken it. This frame runs Start and the first
        // Update, so the menu is live before the first command.
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // The command is the first word and rest is what follows it, trimmed: "slide Music Slider
        // 0.5" gives "slide" and "Music Slider 0.5". A blank line gives "" and reaches the default
        // case.
        string command = line.Trim().Split(' ')[0];
        string rest = line.Trim().Substring(command.Length).Trim();
        switch (command)
        {
            case "tap":
                // A tap spans two frames, pressed and then released. Each flag is cleared after
                // its frame, so a script polling GetMouseButtonDown or GetMouseButtonUp sees it
                // true in exactly one frame.
                Input.held = Input.down = true;
                Engine.Frame();
                Input.held = Input.down = false;
                Input.up = true;
                Engine.Frame();
                Input.up = false;
                break;
            case "wait":
                // Converts seconds to whole frames by rounding: "wait 1" is 1 / 0.02 = 50 frames.
                // A time under half a frame, or a negative one, runs none. Text that is not a
                // number throws.
                for (int n = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Engine.frameLength); n > 0; n--) Engine.Frame();
                break;
            case "click":
                Button button = Find<Button>(rest);
                // The listeners run at once, outside any frame. A scene load they request waits
                // until the next tap or wait steps a frame.
                if (button != null && button.enabled) button.onClick.Invoke();
                else Console.WriteLine("There is no active button " + rest);
                break;
            case "slide":
                // The name is everything before the last space, so names may contain spaces:
                // "Music Slider 0.5" splits into "Music Slider" and 0.5.
                int space = rest.LastIndexOf(' ');
                Slider slider = Find<Slider>(rest.Substring(0, space));
                float value = float.Parse(rest.Substring(space + 1), CultureInfo.InvariantCulture);
                if (slider == null) { Console.WriteLine("There is no active slider " + rest); break; }
                slider.value = value;
                // This call reaches the listeners wired in Scenes, such as the audio manager's
                // volume setters.
                slider.onValueChanged.Invoke(value);
                break;
            case "look":
                Look();
                break;
            default:
                // A blank line prints nothing; any other unknown word prints the usage.
                if (command != "") Console.WriteLine("Commands: tap, wait S, click NAME, slide NAME V, look");
                break;
        }
    }

    static T Find<T>(string name) where T : Component
    {
        // Active lists parents before children, so among several objects with one name, such as
        // the shop's many "Text" labels, the first found that has the component wins.
        return Engine.Active().Where(o => o.name == name).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    static void Look()
    {
        // One object can print several lines, one for each kind of component it carries.
        foreach (GameObject o in Engine.Active())
        {
            if (o.GetComponent<Text>() != null) Console.WriteLine("text " + o.name + ": " + o.GetComponent<Text>().text);
            if (o.GetComponent<Button>() != null) Console.WriteLine("button " + o.name + (o.GetComponent<Button>().enabled ? "" : " (dimmed)"));
            if (o.GetComponent<Slider>() != null) Console.WriteLine("slider " + o.name + ": " + o.GetComponent<Slider>().value);
            SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
            if (sprite != null && sprite.sprite != null) Console.WriteLine("sprite " + o.name + ": " + sprite.sprite + " at " + o.transform.position);
        }
        GameObject quad = GameObject.Find("Quad");
        // Rain is reported on whenever an object named Rain Quad is found.
        if (quad != null) Console.WriteLine("background: " + quad.GetComponent<MeshRenderer>().material + ", rain " + (GameObject.Find("Rain Quad") != null ? "on" : "off"));
    }
}
