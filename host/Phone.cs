using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Stands in for the phone's screen: a tap, a drag or a key is a typed command, and "show" prints
/// what the screen shows as text. One frame runs after each command.
/// </summary>
public static class Phone
{
    /// <summary>Registers the assets and loads the Splash scene.</summary>
    public static void Boot(string prefs_file, TextWriter output)
    {
        Engine.Start(prefs_file, output);
        Prefabs.Register();
        DialogPrefabs.Register();
        Scenes.Register();
        Engine.LoadScene("Splash");
    }

    /// <summary>Runs one command; false once the game or the player has quit.</summary>
    public static bool Run(string line)
    {
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return !Engine.quit;
        switch (words[0])
        {
            case "show":
                Show();
                Engine.Frame();
                break;
            case "tap":
                Tap(words);
                break;
            case "drag":
                Drag(words);
                break;
            case "key":
                Engine.Frame(esc: words.Length > 1 && words[1] == "escape");
                break;
            case "set":
                Set(words);
                break;
            case "wait":
                int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.Step);
                for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
                break;
            case "quit":
                return false;
            default:
                Engine.Out.WriteLine("unknown command: " + words[0]);
                break;
        }
        return !Engine.quit;
    }

    /// <summary>The scene's name, then each active object that shows a text, a picture or a bar, or
    /// takes input.</summary>
    static void Show()
    {
        Engine.Out.WriteLine("scene: " + Engine.scene);
        foreach (var t in Visible()) Engine.Out.WriteLine(Describe(t));
    }

    static string Describe(Transform t)
    {
        var line = PathOf(t) + Marks(t);
        var text = t.GetComponent<Text>();
        if (text != null && text.enabled) line += ": " + text.text.Replace("\n", " | ");
        return line;
    }

    // What takes input, and the picture and fill that an image shows.
    static string Marks(Transform t)
    {
        var marks = "";
        var button = t.GetComponent<Button>();
        var slider = t.GetComponent<Slider>();
        var input = t.GetComponent<InputField>();
        var image = t.GetComponent<Image>();
        if (button != null) marks += button.enabled ? " [button]" : " [button off]";
        if (slider != null) marks += " [slider] " + slider.value.ToString(CultureInfo.InvariantCulture);
        if (input != null) marks += " [input] " + input.text;
        if (t.GetComponent<IPointerClickHandler>() != null) marks += " [tap]";
        if (t.GetComponent<IDragHandler>() != null) marks += " [drag]";
        if (image == null || !image.enabled) return marks;
        if (image.sprite != null) marks += " [image] " + image.sprite.name;
        if (image.fillAmount < 1) marks += " [fill] " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
        return marks;
    }

    static IEnumerable<Transform> Visible()
    {
        var res = new List<Transform>();
        foreach (var root in Roots()) Walk(root, res);
        return res;
    }

    static void Walk(Transform t, List<Transform> res)
    {
        // Inactive, or scaled to nothing: not on the screen.
        if (!t.gameObject.activeSelf || t.localScale.x == 0) return;
        if (t.GetComponent<Text>() != null || Marks(t) != "") res.Add(t);
        foreach (Transform child in t) Walk(child, res);
    }

    static List<Transform> Roots()
    {
        var all = UnityEngine.Object.FindObjectsOfType<Transform>();
        return all.Where(t => t.parent == null).ToList();
    }

    /// <summary>Names from the root; a child index where the name is not unique among siblings.</summary>
    static string PathOf(Transform t)
    {
        var steps = new List<string>();
        for (; t.parent != null; t = t.parent)
        {
            var siblings = Enumerable.Range(0, t.parent.childCount).Select(t.parent.GetChild);
            bool unique = siblings.Count(s => s.name == t.name) == 1 && !int.TryParse(t.name, out _);
            steps.Insert(0, unique ? t.name : t.GetSiblingIndex().ToString());
        }
        steps.Insert(0, t.name);
        return string.Join("/", steps);
    }

    /// <summary>A root's name, or else the first active object of that name; then child names or indices.</summary>
    static GameObject Find(string path)
    {
        var steps = path.Split('/');
        var start = Roots().FirstOrDefault(r => r.name == steps[0]) ?? GameObject.Find(steps[0])?.transform;
        for (int i = 1; i < steps.Length && start != null; i++)
        {
            if (int.TryParse(steps[i], out int index))
                start = index < start.childCount ? start.GetChild(index) : null;
            else
                start = Enumerable.Range(0, start.childCount).Select(start.GetChild).FirstOrDefault(c => c.name == steps[i] && c.gameObject.activeSelf);
        }
        if (start == null || !start.gameObject.activeInHierarchy)
        {
            Engine.Out.WriteLine("no object: " + path);
            return null;
        }
        return start.gameObject;
    }

    // The first object from go up to the root that has a handler of type T.
    static T[] Handlers<T>(GameObject go)
    {
        for (var t = go.transform; t != null; t = t.parent)
        {
            var found = t.gameObject.GetComponents<T>().Where(h => !(h is Behaviour b) || b.enabled).ToArray();
            if (found.Length > 0) return found;
        }
        return new T[0];
    }

    static void Send<T>(GameObject go, Action<T> call)
    {
        foreach (var h in Handlers<T>(go)) Guard(() => call(h));
    }

    // Every handler of type T from go up to the root, as pointer enter and exit reach them.
    static void SendUp<T>(GameObject go, Action<T> call)
    {
        for (var t = go?.transform; t != null; t = t.parent)
            foreach (var h in t.gameObject.GetComponents<T>()) Guard(() => call(h));
    }

    // The player's input never stops the game: an error is logged, as Unity's event system does.
    static void Guard(Action a)
    {
        try { a(); }
        catch (Exception e) { Console.Error.WriteLine(e); }
    }

    static void Tap(string[] words)
    {
        var go = words.Length > 1 ? Find(words[1]) : null;
        Engine.Frame(() =>
        {
            if (go == null) return;
            var data = new PointerEventData { position = go.transform.position };
            for (var t = go.transform; t != null; t = t.parent)
            {
                var button = t.GetComponent<Button>();
                var clicks = t.gameObject.GetComponents<IPointerClickHandler>();
                if (button == null && clicks.Length == 0) continue;
                if (button != null && button.enabled) Guard(button.onClick.Invoke);
                foreach (var c in clicks) Guard(() => c.OnPointerClick(data));
                break;
            }
        }, down: go != null, up: go != null);
    }

    /// <summary>Press on the first, move onto the second, release. The second is looked up once the
    /// drag is under way, as what a drag shows (the bin) can be its target.</summary>
    static void Drag(string[] words)
    {
        var from = words.Length > 2 ? Find(words[1]) : null;
        if (from == null)
        {
            Engine.Frame();
            return;
        }
        var data = new PointerEventData { position = from.transform.position };
        Engine.Frame(() => Send<IBeginDragHandler>(from, h => h.OnBeginDrag(data)), down: true);
        GameObject to = null;
        for (int i = 0; i < 4; i++)
        {
            Engine.Frame(() =>
            {
                if (i == 3 && (to = Find(words[2])) != null)
                {
                    data.position = to.transform.position;
                    SendUp<IPointerEnterHandler>(to, h => h.OnPointerEnter(data));
                }
                Send<IDragHandler>(from, h => h.OnDrag(data));
            }, held: true);
        }
        Engine.Frame(() => Send<IEndDragHandler>(from, h => h.OnEndDrag(data)), up: true);
        Engine.Frame(() => SendUp<IPointerExitHandler>(to, h => h.OnPointerExit(data)));
    }

    /// <summary>Moves a slider or types into an input field.</summary>
    static void Set(string[] words)
    {
        var go = words.Length > 2 ? Find(words[1]) : null;
        Engine.Frame(() =>
        {
            var slider = go?.GetComponent<Slider>();
            var input = go?.GetComponent<InputField>();
            if (slider != null) Guard(() => slider.value = float.Parse(words[2], CultureInfo.InvariantCulture));
            if (input != null) Guard(() => input.text = words[2]);
        });
    }
}
