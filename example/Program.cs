/*
 * Runs the game from standard input: Main registers the scene builders, starts the engine on scene
 * 0, then passes each line to Command until input ends or the game asks to quit. Command acts on
 * one line through Engine and then runs a frame, so Start, Update, coroutines, tweens and scene
 * loads catch up before the next line is read.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: loads scene 0, runs the frames and takes typed commands, one a line, each
/// followed by a frame. See README.md for the commands.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Has to come before Engine.Start, which loads Engine.Scenes[0].
        Scenes.Register();
        Engine.Start();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            if (!Command(line)) break;
        }
    }

    /// <summary>Runs one typed command and then a frame; false when the game should end.</summary>
    public static bool Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            // A blank line still reaches the frame below, so it steps the game by one frame.
            case null:
                break;
            case "quit":
                return false;
            case "click":
                var target = Find(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
                if (target != null) Engine.Run(() => Click(target));
                break;
            // key with any other name matches no case and is reported as an unknown command.
            case "key" when words[1] == "escape":
                Engine.PressKey(KeyCode.Escape);
                break;
            case "wait":
                // Engine.Wait runs round(seconds / 0.02) frames: wait 1 gives 50, and the frame
                // after the switch makes 51.
                Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "call":
                var owner = Find(words[1], 1);
                if (owner != null) Call(owner, words[2].Split('.'), words.Skip(3).ToArray());
                break;
            case "show":
                foreach (var root in Engine.Roots) Show(root.transform, 0);
                break;
            // Returning here skips the frame, so an unknown command costs no game time.
            default:
                Console.WriteLine("unknown command: " + line);
                return true;
        }
        Engine.Frame();
        return !Engine.QuitRequested;
    }

    /// <summary>The n-th active object of that name, in hierarchy order.</summary>
    static GameObject Find(string name, int n)
    {
        // Only active objects are walked; n counts from 1, so click Lock 2 picks the second active
        // Lock in hierarchy order.
        var found = Engine.Roots.SelectMany(root => root.GetComponentsInChildren<Transform>())
            .Where(t => t.gameObject.name == name).Skip(n - 1).FirstOrDefault();
        if (found == null) Console.WriteLine("no active object " + name + (n > 1 ? " " + n : ""));
        return found?.gameObject;
    }

    static void Click(GameObject target)
    {
        // Pointer handlers are tried only on objects without a Button, down then up, each with a
        // new event.
        var button = target.GetComponent<Button>();
        if (button != null)
        {
            button.onClick.Invoke();
            return;
        }
        target.GetComponent<IPointerDownHandler>()?.OnPointerDown(new PointerEventData());
        target.GetComponent<IPointerUpHandler>()?.OnPointerUp(new PointerEventData());
    }

    /// <summary>A public method of a component, as an event wired in a scene would call it; the last parameter takes the rest of the line.</summary>
    static void Call(GameObject owner, string[] name, string[] args)
    {
        var component = owner.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == name[0]);
        // The first method with that name and a fitting parameter count wins; with no arguments,
        // one parameter is still allowed, and it gets an empty string.
        var method = component?.GetType().GetMethods().FirstOrDefault(m => m.Name == name[1] && m.GetParameters().Length <= Math.Max(args.Length, 1));
        if (method == null)
        {
            Console.WriteLine("no method " + string.Join(".", name));
            return;
        }
        var parameters = method.GetParameters();
        // Surplus words join into the last parameter: a b c for a two-parameter method become a
        // and b c.
        if (args.Length > parameters.Length && parameters.Length > 0)
            args = args.Take(parameters.Length - 1).Append(string.Join(" ", args.Skip(parameters.Length - 1))).ToArray();
        var values = parameters.Select((p, i) => Convert.ChangeType(i < args.Length ? args[i] : "", p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        Engine.Run(() => method.Invoke(component, values));
    }

    static void Show(Transform t, int depth)
    {
        if (!t.gameObject.activeInHierarchy) return;
        var line = new string(' ', depth * 2) + t.gameObject.name;
        var text = t.GetComponent<Text>();
        if (text != null) line += " \"" + text.text + "\"";
        var image = t.GetComponent<Image>();
        // The sprite prints by its name; alpha keeps up to two decimals in the invariant culture,
        // so 0.5 shows as a=0.5 and 1 as a=1.
        if (image != null) line += FormattableString.Invariant($" [{image.sprite} a={image.color.a:0.##}]");
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
    }
}
