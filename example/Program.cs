// The host's part, as Unity would play it: loads scene 0, feeds the commands of standard input as
// input and contacts, one a line, and steps frames; at the end of the input it quits as
// Application.Quit does. The commands are listed in the README.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        // Reading stops as soon as a command has quit the game (the exit panel's Yes does), so the
        // remaining lines are never read.
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
            Run(line);

        // Quit is called here only when no command has already quit.
        if (!Engine.HasQuit)
            Application.Quit();
    }

    /// <summary>
    /// Starts the game clean: the scenes and assets registered, scene 0 loaded.
    /// </summary>
    public static void Start()
    {
        // With the invariant culture, float.Parse reads "0.15" the same on every machine, and
        // values and colours print with a dot.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene(0);
        // A frame is stepped after scene 0 loads and before the first command is read.
        Engine.Frame();
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped without stepping a frame.
        if (words.Length == 0 || words[0].StartsWith("#"))
            return;

        // The last word is looked up as a path for every command, even "key" and "wait", which
        // ignore it. For "slide" the last word is the value, so that case looks its slider up from
        // words[1].
        var path = words.Last();
        var target = Find(path);
        Action events = null;
        switch (words[0])
        {
            case "key":
                Input.Key = Enum.Parse<KeyCode>(words[1]);
                break;
            case "press":
            case "move":
            case "release":
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]));
                // "move" clears both flags, so a button edge lasts only for the frame of its own
                // command.
                Input.MouseDown = words[0] == "press";
                Input.MouseUp = words[0] == "release";
                break;
            case "wait":
                // "wait t" steps round(t × 60) frames in all: this loop steps one fewer, and the
                // frame at the end of Run steps the last. For example, 0.5 gives 29 here plus 1.
                // "wait 0" still steps that one frame.
                for (var i = 1; i < Math.Round(float.Parse(words[1]) * 60); i++)
                    Engine.Frame();
                break;
            // "show" prints and returns without stepping a frame. When the path is not found,
            // "show" falls through to the default case.
            case "show" when target != null:
                Show(path, target);
                return;
            case "click" when target != null:
                // The events are handed to the frame step rather than run here.
                events = () => Pointer(target, false);
                break;
            case "drag" when target != null:
                events = () => Pointer(target, true);
                break;
            case "slide" when Find(words[1]) is GameObject slider:
                events = () => ExecuteEvents.Execute<UnityEngine.UI.Slider>(slider, s => s.value = float.Parse(words[2]));
                break;
            // "hit N path" takes the Nth child of Balls. Each side is sent OnCollisionEnter2D with
            // a Collision2D naming the other, the ball first.
            case "hit" when target != null && Find($"Balls/#{words[1]}") is GameObject ball:
                events = () =>
                {
                    ball.SendMessage("OnCollisionEnter2D", new Collision2D(target));
                    target.SendMessage("OnCollisionEnter2D", new Collision2D(ball));
                };
                break;
            default:
                // Unknown commands, and commands whose object is not found, print "? " and the
                // line and step no frame.
                Console.WriteLine($"? {line}");
                return;
        }
        // Every command that gets here steps one frame of 1/60 s.
        Engine.Frame(1f / 60, events);
    }

    /// <summary>
    /// A root object's name, then child names, joined by '/'; #N is the Nth child, from 0.
    /// </summary>
    private static GameObject Find(string path)
    {
        var names = path.Split('/');
        // Only the first root object with that name is searched.
        var t = Engine.Roots.FirstOrDefault(r => r.name == names[0])?.transform;
        foreach (var n in names.Skip(1))
            if (t != null)
                t = !n.StartsWith("#") ? t.Find(n) : int.Parse(n.Substring(1)) < t.childCount ? t.GetChild(int.Parse(n.Substring(1))) : null;

        return t?.gameObject;
    }

    private static void Pointer(GameObject o, bool drag)
    {
        // One PointerEventData is shared by every event of the gesture.
        var data = new PointerEventData();
        ExecuteEvents.Execute<IPointerDownHandler>(o, h => h.OnPointerDown(data));
        // A drag sends down, begin drag, drag, up, end drag. A click sends down, up, click.
        if (drag)
        {
            ExecuteEvents.Execute<IBeginDragHandler>(o, h => h.OnBeginDrag(data));
            ExecuteEvents.Execute<IDragHandler>(o, h => h.OnDrag(data));
        }
        ExecuteEvents.Execute<IPointerUpHandler>(o, h => h.OnPointerUp(data));
        if (drag)
            ExecuteEvents.Execute<IEndDragHandler>(o, h => h.OnEndDrag(data));
        else
            ExecuteEvents.Execute<IPointerClickHandler>(o, h => h.OnPointerClick(data));
    }

    private static void Show(string path, GameObject o)
    {
        var s = $"{path}: {(o.activeInHierarchy ? "active" : "inactive")}";
        if (o.GetComponent<UnityEngine.UI.Text>() is UnityEngine.UI.Text text)
            s += $", text \"{text.text?.Replace("\n", "\\n")}\"";
        if (o.GetComponent<UnityEngine.UI.Slider>() is UnityEngine.UI.Slider slider)
            s += $", value {slider.value}";
        if (o.GetComponent<UnityEngine.UI.Button>() is UnityEngine.UI.Button button)
            s += $", interactable {button.interactable}, colour {button.colors.normalColor}";
        if (o.GetComponent<UnityEngine.UI.Image>() is UnityEngine.UI.Image image)
            s += $", sprite {image.sprite?.name}, colour {image.color}";
        if (o.GetComponent<CanvasGroup>() is CanvasGroup group)
            s += $", alpha {group.alpha}";

        var children = Enumerable.Range(0, o.transform.childCount).Select(i => o.transform.GetChild(i).gameObject.name);
        Console.WriteLine($"{s}, children [{string.Join(", ", children)}]");
    }
}
