/*
 * The start: plays the host's part that Unity would, on the engine stand-in. It saves the given
 * Key=Value pairs to PlayerPrefs, loads SampleScene and turns typed commands into taps, waits and
 * button presses, printing what the screen shows after each.
 */
using System;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

public static class Play
{
    const int Width = 1080, Height = 1920;
    static bool touch;

    /// <summary>
    /// Clears the engine, saves the Key=Value pairs among the arguments (a whole number as an int),
    /// plays with touch input with --touch and the ads offline with --offline, and loads SampleScene.
    /// </summary>
    public static void Start(params string[] args)
    {
        Host.Reset();
        Host.Screen(Width, Height);
        touch = args.Contains("--touch");
        MobileAds.Offline = args.Contains("--offline");
        foreach (string[] pair in args.Where(a => a.Contains('=')).Select(p => p.Split('=', 2)))
        {
            if (int.TryParse(pair[1], out int number))
            {
                PlayerPrefs.SetInt(pair[0], number);
            }
            else
            {
                PlayerPrefs.SetString(pair[0], pair[1]);
            }
        }
        Host.Register("SampleScene", () => SampleScene.Build(touch));
        Host.Load("SampleScene");
        Host.Frames(1);
    }

    /// <summary>
    /// Runs one command: left, right, wait S or press NAME. Returns what it has to say, or null.
    /// </summary>
    public static string Command(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        switch (words[0])
        {
            case "left":
            case "right":
                Vector2 point = new Vector2(words[0] == "left" ? Width / 4 : Width * 3 / 4, Height / 2);
                if (touch)
                {
                    Host.Touch(point);
                }
                else
                {
                    Host.Click(point);
                }
                Host.Frames(1);
                return null;
            case "wait":
                Host.Seconds(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                return null;
            case "press":
                Button button = Host.Objects.LastOrDefault(o => o.name == words[1] && o.activeInHierarchy && o.GetComponent<Button>() != null)?.GetComponent<Button>();
                if (button == null || !button.interactable)
                {
                    return "No active button " + words[1] + " to press.";
                }
                button.onClick.Invoke();
                Host.Frames(1);
                return null;
            default:
                return "Commands: left, right, wait SECONDS, press NAME.";
        }
    }

    /// <summary>
    /// Each active Text, each bar in BonusPanel with its fill, and whether the player is alive.
    /// </summary>
    public static string Screen()
    {
        var texts = Host.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Text>() != null).Select(o => "  " + o.name + ": " + o.GetComponent<Text>().text);
        Transform bars = GameTools.GameT.BonusPanel.transform;
        var fills = Enumerable.Range(0, bars.childCount).Select(i => bars.GetChild(i)).Select(b => "  bar " + b.name + ": " + b.GetComponent<Image>().fillAmount.ToString("0.00"));
        string player = "  player: " + (Player.dieSt.die ? "dead" : "alive");
        return string.Join(Environment.NewLine, texts.Concat(fills).Append(player));
    }

    public static void Main(string[] args)
    {
        Start(args);
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            string said = Command(line);
            if (said != null)
            {
                Console.WriteLine(said);
            }
            Console.WriteLine(Screen());
        }
    }
}
