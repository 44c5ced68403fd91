// The start program: does the host's part of the engine. It registers the game's scenes with the
// engine stand-in, loads scene 0 and runs one typed command a line, with frames between them.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads commands from standard input until the input ends or the quit flag is set, and turns each
/// command into a call on the game's objects followed by one engine frame. Start fills the engine's
/// scene table and builder from Scenes, then runs frames so that scene 0 is built and its scripts
/// started before the first command. Run looks objects up through Find and dispatches on the first
/// word. Any exception becomes an error line and skips that command's frame.
/// </summary>
public static class Program
{
    static bool quit;

    public static void Main()
    {
        Application.quitting += () => quit = true;
        Start();
        for (string line; !quit && (line = Console.ReadLine()) != null;) Run(line);
    }

    /// <summary>Loads scene 0 and starts its scripts.</summary>
    public static void Start()
    {
        Engine.sceneNames = Enumerable.Range(0, 27).Select(Scenes.Name).ToArray();
        Engine.sceneBuilder = Scenes.Build;
        // LoadLevel only records index 0. The first Frame runs on an empty scene and builds scene
        // 0 at its end, waking its scripts. The second Frame sends Start and the first Update.
        Application.LoadLevel(0);
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>The newest object of that name, active or not: an older one may be kept from an earlier scene.</summary>
    public static GameObject Find(string name) =>
        Engine.All().LastOrDefault(g => g.name == name) ?? throw new ArgumentException("no object named " + name);

    /// <summary>Runs one command, then one frame; an error prints one line.</summary>
    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ');
        try
        {
            switch (words[0])
            {
                case "click": Click(Find(words[1]), words[2], words.Length > 3 ? words[3] : null); break;
                case "type":
                    InputField field = Find(words[1]).GetComponent<InputField>();
                    // Splitting into at most three parts keeps the typed text whole, so "type
                    // NameField hello world" sets "hello world". With no text after the name, the
                    // field is emptied.
                    field.text = line.Trim().Split(' ', 3).ElementAtOrDefault(2) ?? "";
                    field.onValueChanged.Invoke(field.text);
                    break;
                case "enter": field = Find(words[1]).GetComponent<InputField>(); field.onEndEdit.Invoke(field.text); break;
                case "key": Engine.Press(Enum.Parse<KeyCode>(words[1], true)); break;
                case "mouse": Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0f); break;
                case "hit": Find(words[1]).SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Find(words[2]) }); break;
                case "trigger": Find(words[1]).SendMessage("OnTriggerEnter2D", Find(words[2]).GetComponent<Collider2D>()); break;
                case "wait":
                    float seconds = Number(words[1]);
                    // Frames are counted here, not game time. "wait 0.05" runs frames at waited 0,
                    // 0.02 and 0.04, three in all, and no extra frame follows.
                    for (float waited = 0f; waited < seconds; waited += 0.02f) Engine.Frame();
                    return;
                case "show": Show(Find(words[1])); break;
                default: Console.WriteLine("unknown command: " + line); return;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
            return;
        }
        Engine.Frame();
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>As a button's persistent call: the public method, static or not, of a script on the object.</summary>
    static void Click(GameObject target, string methodName, string argument)
    {
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            if (method == null) continue;
            // Every parameter receives the same word converted to its type, so "3" reaches an int
            // parameter as 3. A method with no parameters gets none, and a failed conversion is
            // reported by Run.
            object[] arguments = method.GetParameters().Select(p => Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            try { method.Invoke(method.IsStatic ? null : script, arguments); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
            return;
        }
        throw new ArgumentException(target.name + " has no script with a public " + methodName);
    }

    static void Show(GameObject target)
    {
        // The switch takes the first arm a component matches, so GUIText, itself a Behaviour,
        // shows its text instead of its enabled flag. A Transform matches no arm and adds nothing.
        Console.WriteLine(target.name + ": active " + target.activeSelf + ", position " + target.transform.position
            + string.Concat(target.GetComponents<Component>().Select(c => c switch
            {
                Text text => ", text \"" + text.text + "\"",
                GUIText text => ", GUIText \"" + text.text + "\"",
                Image image => ", image " + image.sprite,
                SpriteRenderer renderer => ", sprite " + renderer.sprite,
                Scrollbar bar => ", value " + bar.value,
                Rigidbody2D body => ", kinematic " + body.isKinematic,
                Behaviour behaviour => ", " + behaviour.GetType().Name + (behaviour.enabled ? " enabled" : " disabled"),
                _ => ""
            })));
    }
}
