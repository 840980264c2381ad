/*
 * Runs the game as a text-driven loop: Main reads one command per line from standard input, and
 * Execute turns it into a change to a named UI control or to the input state. Execute then
 * advances the player loop by whole fixed frames and returns any text to print. The constructor
 * registers the four scene builders and starts the loop on the menu scene, so it must run before
 * any command. Controls are found by name among active objects only. Every bad argument becomes a
 * FormatException whose message is returned as the reply.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game
{
    public static void Main()
    {
        var game = new Game();
        string line;
        // The loop ends when input runs out or when Application.Quit clears isPlaying during a
        // frame.
        while (Application.isPlaying && (line = Console.ReadLine()) != null)
        {
            Console.Write(game.Execute(line));
        }
    }

    public Game()
    {
        SceneManager.sceneBuilders["MenuScene"] = Scenes.MenuScene;
        SceneManager.sceneBuilders["PlayerScene"] = Scenes.PlayerScene;
        SceneManager.sceneBuilders["PrepodScene"] = Scenes.PrepodScene;
        SceneManager.sceneBuilders["StatistikaScene"] = Scenes.StatistikaScene;
        // Start resets time, input and screen, loads saved prefs and builds the first scene in its
        // end-of-frame step, so the menu objects exist before the first command arrives.
        PlayerLoop.Start("MenuScene");
    }

    public string Execute(string line)
    {
        // Words are split on spaces with empty entries dropped, so "type emailInput a  b" sets the
        // field's text to "a b".
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing argument reads as "", which Find, Number and Frames all reject with a
        // FormatException.
        string Arg(int index) => index < words.Length ? words[index] : "";
        string output = "";
        // By default one frame runs, so scripts react to a click, key or typed text before the
        // reply.
        int frames = 1;
        try
        {
            switch (Arg(0))
            {
                case "type":
                    Find<InputField>(Arg(1)).text = string.Join(" ", words.Skip(2));
                    break;
                case "click":
                    Find<Button>(Arg(1)).onClick.Invoke();
                    break;
                case "key":
                    // GetKeyDown sees the key for one frame only, because PlayerLoop.Frame clears
                    // keysDown after Update.
                    Input.keysDown.Add(Enum.TryParse(Arg(1), out KeyCode key) ? key : throw new FormatException($"Неизвестная клавиша: {Arg(1)}"));
                    break;
                case "move":
                    Input.axes["Horizontal"] = Number(Arg(1));
                    Input.axes["Vertical"] = Number(Arg(2));
                    // The axes hold for exactly these frames and are cleared after the frame loop
                    // below.
                    frames = Frames(Arg(3));
                    break;
                case "wait":
                    frames = Frames(Arg(1));
                    break;
                case "choose":
                    var dropdown = Find<Dropdown>(Arg(1));
                    // The cast truncates toward zero, so "1.9" selects option 1.
                    int index = (int)Number(Arg(2));
                    dropdown.value = index >= 0 && index < dropdown.options.Count ? index : throw new FormatException($"Нет варианта {index}");
                    break;
                case "toggle":
                    var toggle = Find<Toggle>(Arg(1));
                    toggle.isOn = !toggle.isOn;
                    break;
                case "show":
                    output = Show();
                    break;
                default:
                    // Unknown commands and format errors both return before the frame loop, so no
                    // time passes for them.
                    return $"Неизвестная команда: {line}\n";
            }
        }
        catch (FormatException e)
        {
            return e.Message + "\n";
        }
        for (int i = 0; i < frames; i++)
        {
            PlayerLoop.Frame();
        }
        Input.axes.Clear();
        return output;
    }

    private static float Number(string text)
    {
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : throw new FormatException($"Не число: «{text}»");
    }

    private static int Frames(string seconds)
    {
        // Seconds become frames of fixedDeltaTime: "0.5" gives 25 frames, while "0.001" rounds to
        // 0 and is raised to one, as is any negative time.
        return Math.Max(1, (int)Math.Round(Number(seconds) / Time.fixedDeltaTime));
    }

    private static T Find<T>(string name)
    {
        // Objects are searched depth-first from the roots; if several active objects share the
        // name, the first one carrying a T wins.
        var found = PlayerLoop.Objects().Where(o => o.name == name && o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        return found != null ? found : throw new FormatException($"Нет объекта «{name}» ({typeof(T).Name})");
    }

    private static string Show()
    {
        var text = new StringBuilder($"Сцена: {SceneManager.GetActiveScene().name}\n");
        // activeInHierarchy also checks ancestors, so the children of an inactive object are left
        // out too.
        foreach (var obj in PlayerLoop.Objects().Where(o => o.activeInHierarchy))
        {
            int depth = 0;
            // Depth counts ancestors; a root is indented two spaces, its child four.
            for (var parent = obj.transform.parent; parent != null; parent = parent.parent)
            {
                depth++;
            }
            // Components that Shows doesn't know give null and are dropped; an object with nothing
            // shown prints its name alone.
            var shown = string.Join(" ", obj.GetComponents<Component>().Select(Shows).Where(s => s != null));
            text.Append(new string(' ', 2 * depth + 2)).Append(obj.name).Append(shown == "" ? "" : ": " + shown).Append('\n');
        }
        return text.ToString();
    }

    private static string Shows(Component component)
    {
        switch (component)
        {
            case Text label:
                return $"\"{label.text}\"";
            case InputField field:
                // This uses the displayed text, so a password field appears as asterisks.
                return $"[{field.shownText}]";
            case Button _:
                return "(кнопка)";
            case Dropdown dropdown:
                // The selected option is bracketed: options A and B with value 1 show as "A |
                // <B>".
                return string.Join(" | ", dropdown.options.Select((option, i) => i == dropdown.value ? $"<{option}>" : option));
            case Toggle toggle:
                return toggle.isOn ? "[x]" : "[ ]";
            case Rigidbody body:
                var p = body.position;
                // Invariant formatting keeps the decimal point a dot in any locale.
                return FormattableString.Invariant($"позиция ({p.x:F2}, {p.y:F2}, {p.z:F2}), поворот {body.transform.rotation.eulerAngles.y:F0}°");
            default:
                return null;
        }
    }
}
