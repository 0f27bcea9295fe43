/*
 * Drives the game from text commands. Main builds the scene, sends Awake through Engine.Load and
 * steps one frame, then reads standard input line by line until "quit" or end of input, and ends
 * with Engine.Quit. Run dispatches each line on its first word: step frames, tap a world object,
 * click a button, print the screen or send focus. Tap, Click and Show look only at active objects;
 * InView decides what counts as visible and PathOf how objects are named. Tap and Click print the
 * reason and return false when nothing usable matches.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: loads the scene, then runs the frames that the commands on standard input ask for.
/// At the end of input the app quits, so the game saves.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Build();
        Engine.Load();
        // The first frame runs the pending Start calls before any command is read.
        Engine.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces yield no empty words, so a blank or all-space line gives no words and
            // is skipped.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "quit")
            {
                // Leaving the loop still reaches Engine.Quit, just as end of input does.
                break;
            }
            Run(words);
        }
        Engine.Quit();
    }

    static void Run(string[] words)
    {
        // A missing argument becomes "", which fails the number parse for wait and matches no name
        // for tap or click.
        string argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "wait":
                float seconds;
                // Invariant culture makes "0.5" parse the same under any system culture.
                if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    Console.WriteLine("wait needs a number of seconds");
                    return;
                }
                // The frame count is seconds over FrameTime, rounded: "wait 1" steps 60 frames,
                // "wait 0.005" rounds 0.3 to 0 and steps none, and a negative value steps none.
                for (int i = 0; i < Mathf.RoundToInt(seconds / Engine.FrameTime); i++)
                {
                    Engine.Step();
                }
                break;
            case "tap":
                Tap(argument);
                break;
            case "click":
                // "click Buy 2" presses the second button named Buy; a missing or non-numeric
                // third word falls back to 1.
                int index = words.Length > 2 && int.TryParse(words[2], out index) ? index : 1;
                Click(argument, index);
                break;
            case "show":
                Show();
                break;
            case "focus":
                if (argument != "on" && argument != "off")
                {
                    Console.WriteLine("focus needs on or off");
                    return;
                }
                Engine.Focus(argument == "on");
                break;
            default:
                Console.WriteLine("unknown command " + words[0] + " (wait, tap, click, show, focus, quit)");
                break;
        }
    }

    /// <summary>Touches a world object in view, for one frame; false when there is none.</summary>
    public static bool Tap(string name)
    {
        // A RectTransform marks UI, so only world objects match; the first one in creation order
        // that is in view wins.
        var target = Engine.ActiveObjects().FirstOrDefault(go => go.name == name && !(go.transform is RectTransform) && InView(go));
        if (target == null)
        {
            Console.WriteLine("no world object " + name + " in view to tap");
            return false;
        }
        Engine.Tap(target);
        return true;
    }

    /// <summary>
    /// Presses the index-th (from 1) visible button of that name, then runs a frame; false when it
    /// is missing, hidden or not usable.
    /// </summary>
    public static bool Click(string name, int index = 1)
    {
        // Skip with a count of zero or less skips nothing, so an index of 1 or below picks the
        // first match.
        var button = Engine.ActiveObjects().Select(go => go.GetComponent<Button>())
            .Where(b => b != null && b.name == name).Skip(index - 1).FirstOrDefault();
        if (button == null)
        {
            Console.WriteLine("no visible button " + name + (index > 1 ? " " + index : ""));
            return false;
        }
        if (!button.interactable)
        {
            Console.WriteLine("button " + name + " is not usable now");
            return false;
        }
        // The listeners run directly, and the following frame lets Update react to what they
        // changed.
        button.onClick.Invoke();
        Engine.Step();
        return true;
    }

    /// <summary>The screen as text: each visible text, slider, button and image, and each sprite in view.</summary>
    public static void Show()
    {
        Console.WriteLine("--- screen ---");
        foreach (var go in Engine.ActiveObjects())
        {
            var text = go.GetComponent<Text>();
            var slider = go.GetComponent<Slider>();
            var button = go.GetComponent<Button>();
            var image = go.GetComponent<Image>();
            var sprite = go.GetComponent<SpriteRenderer>();
            // Sliders and buttons are listed without the view check; texts, images and sprites
            // need InView.
            if (text != null && InView(go))
            {
                Console.WriteLine(PathOf(go) + ": " + text.text.Replace("\n", " "));
            }
            if (slider != null)
            {
                Console.WriteLine(PathOf(go) + ": slider " + slider.value.ToString("0.##") + " of " + slider.minValue.ToString("0.##") + ".." + slider.maxValue.ToString("0.##"));
            }
            if (button != null)
            {
                Console.WriteLine(PathOf(go) + ": button" + (button.interactable ? "" : " (not usable)"));
            }
            if (image != null && InView(go))
            {
                Console.WriteLine(PathOf(go) + ": image " + (image.sprite == null ? "no sprite" : image.sprite.name));
            }
            if (sprite != null && InView(go))
            {
                // The cast to Vector2 drops the z of the position.
                Console.WriteLine(PathOf(go) + ": " + (sprite.sprite == null ? "no sprite" : sprite.sprite.name) + " at " + (Vector2)go.transform.position);
            }
        }
        Console.WriteLine("--------------");
    }

    static string PathOf(GameObject go)
    {
        // A button Buy under Panel under Canvas prints as "Canvas/Panel/Buy".
        return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
    }

    /// <summary>UI is always in view; a world object when its top object lies inside the camera's view.</summary>
    static bool InView(GameObject go)
    {
        var top = go.transform;
        while (top.parent != null)
        {
            top = top.parent;
        }
        // A UI root counts as in view wherever it sits.
        if (top is RectTransform)
        {
            return true;
        }
        // Only the root's position is tested, so a child lying off screen under an on-screen root
        // counts as in view; the bounds are inclusive.
        var screen = Camera.main.WorldToScreenPoint(top.position);
        return screen.x >= 0 && screen.x <= Screen.width && screen.y >= 0 && screen.y <= Screen.height;
    }
}
