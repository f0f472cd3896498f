// The start: does the host's part. It builds the scene, loads it and runs the engine on the
// commands typed on standard input, one a line, each followed by one frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Input that ends reads as null and is taken as quit, so piped commands stop the loop the same
    /// way a typed quit does, with OnDestroy sent to awake scripts.
    /// </summary>
    public static void Main()
    {
        Launch();
        while (Command(Console.ReadLine() ?? "quit")) { }
    }

    /// <summary>
    /// Reset comes first so that a relaunch starts again at frame zero, with no queued calls or
    /// coroutines and the 1080x1920 screen. Load then wakes and enables the active objects, and
    /// this first Frame runs their Start before any command is read.
    /// </summary>
    public static void Launch()
    {
        Engine.Reset();
        Engine.Load(Scene.Build());
        Engine.Frame();
    }

    /// <summary>The first active object of that name, in hierarchy order.</summary>
    public static GameObject Find(string name) => Engine.Walk(Engine.root).FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    /// <summary>Runs one command and a frame; false on quit.</summary>
    public static bool Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line has no words, so FirstOrDefault gives null and the help text is printed.
        switch (words.FirstOrDefault())
        {
            case "quit":
                Engine.Quit();
                return false;
            case "tap":
                Tap(words[1]);
                break;
            case "pick":
                Find(words[1]).GetComponent<Dropdown>().value = int.Parse(words[2]);
                break;
            case "wait":
                // The loop runs one frame fewer than the seconds times 60, rounded, because the
                // frame after the switch makes up the count. For example, wait 0.5 runs 29 frames
                // here and one more below, 30 in all. The invariant culture makes the decimal mark
                // a dot whatever the machine's locale.
                for (int i = 1; i < Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) * 60); i++) Engine.Frame();
                break;
            case "screen":
                Engine.SetScreen(int.Parse(words[1]), int.Parse(words[2]));
                break;
            case "look":
                Look(Engine.root.transform, 0);
                break;
            default:
                Console.WriteLine("commands: tap NAME, pick NAME INDEX, wait SECONDS, screen WIDTH HEIGHT, look, quit");
                break;
        }
        // Every command except quit, unknown ones included, ends with one frame.
        Engine.Frame();
        return true;
    }

    private static void Tap(string name)
    {
        GameObject target = Find(name);
        if (target == null)
        {
            Console.WriteLine("no active " + name);
            return;
        }
        // Like a touch, the pointer-down reaches the first component that handles it even when the
        // button is off. The click fires only on an enabled, interactable button.
        target.GetComponent<IPointerDownHandler>()?.OnPointerDown(new PointerEventData());
        Button button = target.GetComponent<Button>();
        if (button != null && button.enabled && button.interactable) button.onClick?.Invoke();
    }

    private static void Look(Transform part, int depth)
    {
        // An object switched off by its own flag is left out together with its whole subtree, so
        // every printed line belongs to an object that is active in the hierarchy.
        if (!part.gameObject.activeSelf) return;
        var shown = new List<string> { new string(' ', depth * 2) + part.name };
        Image image = part.GetComponent<Image>();
        if (image != null) shown.Add((image.enabled ? "image " : "hidden image ") + (image.sprite?.name ?? "blank") + (image.color == Color.white ? "" : " " + image.color));
        Text text = part.GetComponent<Text>();
        if (text != null) shown.Add("\"" + text.text + "\"");
        Button button = part.GetComponent<Button>();
        if (button != null && !(button.enabled && button.interactable)) shown.Add("button off");
        Dropdown dropdown = part.GetComponent<Dropdown>();
        if (dropdown != null) shown.Add("option " + dropdown.options[dropdown.value].text);
        GridLayoutGroup grid = part.GetComponent<GridLayoutGroup>();
        if (grid != null) shown.Add(FormattableString.Invariant($"grid of {grid.constraintCount} columns, cells {grid.cellSize.x:0.#}x{grid.cellSize.y:0.#}"));
        if (part.GetComponent<Animator>()?.enabled == true) shown.Add("animating");
        if (part.localScale != Vector3.one) shown.Add(FormattableString.Invariant($"scale {part.localScale.x:0.###}"));
        // The cast holds because each GameObject is given a RectTransform as its transform.
        Rect rect = ((RectTransform)part).rect;
        shown.Add(FormattableString.Invariant($"at {part.position.x:0},{part.position.y:0} size {rect.width:0}x{rect.height:0}"));
        Console.WriteLine(string.Join(" | ", shown));
        for (int i = 0; i < part.childCount; i++) Look(part.GetChild(i), depth + 1);
    }
}
