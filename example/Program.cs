// Plays the Unity player's part, no more: it lays out the scenes (Scenes.cs), loads WelcomeScene,
// then turns typed commands into what a player's touches, keys, collisions and time would give
// the game's scripts. Each line read is echoed, so a piped session reads as a transcript.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start("WelcomeScene");
        string line;
        while (!Player.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            try
            {
                Commands.Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    // Builds the prefabs, loads the level and runs its first frame.
    public static void Start(string level)
    {
        Scenes.Register();
        Player.Load(level);
        Player.Frame();
    }
}

public static class Commands
{
    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = string.Join(" ", w.Skip(1));
        switch (w.Length == 0 ? "" : w[0])
        {
            case "":
                break;
            case "click":
                Touch(rest, "OnClick", null);
                break;
            case "press":
                Touch(rest, "OnPress", true);
                break;
            case "drag":
                Touch(string.Join(" ", w.Skip(1).Take(w.Length - 3)), "OnDrag", new Vector2(float.Parse(w[w.Length - 2]), float.Parse(w[w.Length - 1])));
                break;
            case "key":
                Player.Key(Enum.Parse<KeyCode>(rest));
                Step(null);
                break;
            case "collide":
                Contact(Find(w[1]), Find(w[2]), true);
                break;
            case "trigger":
                Contact(Find(w[1]), Find(w[2]), false);
                break;
            case "wait":
                for (int i = (int)Math.Round(float.Parse(rest) / 0.02f); i > 0 && !Player.quit; i--)
                {
                    Player.Frame();
                }
                break;
            case "show":
                Show(Find(rest));
                break;
            case "list":
                foreach (GameObject go in Player.Live().Where(go => go.transform.parent == null))
                {
                    List(go.transform, "");
                }
                break;
            default:
                Console.WriteLine("unknown command: " + w[0]);
                break;
        }
    }

    static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? throw new ArgumentException("no live object named " + name);
    }

    // One frame with the input, and one more when it loaded a level, so that the new level has started.
    static void Step(Action input)
    {
        if (Player.Frame(input))
        {
            Player.Frame();
        }
    }

    // NGUI: a disabled button has its collider off and gets nothing.
    static void Touch(string name, string message, object value)
    {
        GameObject go = Find(name);
        UIButton button = go.GetComponent<UIButton>();
        if (button != null && !button.isEnabled)
        {
            Console.WriteLine(name + " is disabled");
            return;
        }
        Step(() => go.SendMessage(message, value));
    }

    // Both sides get the message with each other, the contact at b's position; a collider that is
    // missing or off touches nothing.
    static void Contact(GameObject a, GameObject b, bool collision)
    {
        Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
        if (ca == null || cb == null || !ca.enabled || !cb.enabled)
        {
            Console.WriteLine("no contact: a collider is missing or off");
            return;
        }
        Step(() =>
        {
            Vector3 point = b.transform.position;
            a.SendMessage(collision ? "OnCollisionEnter" : "OnTriggerEnter", collision ? new Collision(b.transform, point) : cb);
            b.SendMessage(collision ? "OnCollisionEnter" : "OnTriggerEnter", collision ? new Collision(a.transform, point) : ca);
        });
    }

    static void Show(GameObject go)
    {
        Console.WriteLine(go.name + " tag " + go.tag + " at " + go.transform.position);
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            var values = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Text(f.GetValue(c)))
                .Concat(c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object) && p.GetIndexParameters().Length == 0)
                    .Select(p => p.Name + "=" + Text(p.GetValue(c))));
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values));
        }
    }

    static string Text(object value)
    {
        if (value is UnityEngine.Object o)
        {
            return o == null ? "null" : o.name;
        }
        if (value is Array a)
        {
            return "[" + string.Join(", ", a.Cast<object>().Select(Text)) + "]";
        }
        return value is string s ? "\"" + s.Replace("\n", "\\n") + "\"" : value?.ToString() ?? "null";
    }

    static void List(Transform t, string indent)
    {
        Console.WriteLine(indent + t.gameObject.name);
        for (int i = 0; i < t.childCount; i++)
        {
            List(t.GetChild(i), indent + "  ");
        }
    }
}
