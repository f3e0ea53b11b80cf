// The example host: plays the engine's part for the game's scripts. It loads the first scene, runs
// its first frame, then reads one command a line from standard input (see README.md).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// One frame's length in seconds, about 0.0167. Every Step adds it to the host clock, so a
    /// delay of 2 seconds in Invoke, WaitForSeconds or Destroy runs out after about 120 frames.
    /// </summary>
    const float FrameTime = 1f / 60;

    public static void Main()
    {
        Scenes.Register();
        AdNetwork_Admob.rewardedVideoEnvent += delegate { Console.WriteLine("Reward granted"); };
        // The first scene is loaded and stepped once, so its Start methods have run and its first
        // labels exist before the first command is read.
        Host.Load("UIMainMenu");
        Host.Step(FrameTime);
        string line;
        // The loop ends at the end of input, or once Application.Quit has set Quitting during a
        // command's frame.
        while (!Host.Quitting && (line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries keeps runs of spaces from making empty words, so "click  X.Y"
            // still gives two words; a blank line gives none and is skipped.
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            try
            {
                if (!Run(words))
                {
                    Console.WriteLine("Unknown command or object: " + line);
                }
            }
            catch (Exception e)
            {
                // As the engine does: the script's exception is logged and the game goes on.
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    /// <summary>
    /// Gives false for an unknown command, an argument that does not parse or an object that is not
    /// found. Every acting command then steps one frame, so Start, Update and timers see its
    /// effect. "show" steps nothing, and "frames" steps only its own count: "frames 0" or a
    /// negative count steps none and still succeeds.
    /// </summary>
    static bool Run(string[] words)
    {
        // A missing argument becomes "", which int.TryParse and Enum.TryParse reject.
        string arg = words.Length > 1 ? words[1] : "";
        int count;
        KeyCode key;
        GameObject target;
        GameObject other;
        switch (words[0])
        {
            case "show":
                Show();
                return true;
            case "frames":
                if (!int.TryParse(arg, out count))
                {
                    return false;
                }
                for (int i = 0; i < count; i++)
                {
                    Host.Step(FrameTime);
                }
                return true;
            case "click":
                if (!Click(arg, words.Length > 2 ? words[2] : null))
                {
                    return false;
                }
                break;
            case "key":
                // Enum.TryParse is case-sensitive for names such as "Escape", and it also accepts
                // a number, even one that names no key.
                if (!Enum.TryParse(arg, out key))
                {
                    return false;
                }
                // The key is held only for the Step at the end of Run, where GetKeyDown sees it go
                // down.
                Host.HoldKey(key);
                break;
            case "trigger":
                target = GameObject.Find(arg);
                if (target == null)
                {
                    return false;
                }
                // A handler that takes a parameter gets null, since no collider is passed.
                target.SendMessage("OnTriggerEnter");
                break;
            case "collide":
                target = GameObject.Find(arg);
                // The second object is what the first one's handlers see as collision.gameObject.
                other = words.Length > 2 ? GameObject.Find(words[2]) : null;
                if (target == null || other == null)
                {
                    return false;
                }
                target.SendMessage("OnCollisionEnter", new Collision(other));
                break;
            case "load":
                // An unknown name only prints a message in Host.Load, and the command still counts
                // as done.
                Host.Load(arg);
                break;
            default:
                return false;
        }
        // This Step also runs Start on a scene just loaded, and carries out any LoadLevel that the
        // click asked for.
        Host.Step(FrameTime);
        return true;
    }

    // What a UI button does: a public method of the scene's behaviour of that type, or a static one.
    static bool Click(string target, string arg)
    {
        // The word is split at its last dot. For "UIMainMenu.X", the type is the first one named
        // UIMainMenu in the game's assembly, matched by its short name, and X is its method.
        int dot = target.LastIndexOf('.');
        Type type = dot < 0 ? null : typeof(UIMainMenu).Assembly.GetTypes().FirstOrDefault(t => t.Name == target.Substring(0, dot));
        // GetMethod finds public methods only, and a name with several public overloads throws
        // AmbiguousMatchException, which Main prints.
        MethodInfo method = type == null ? null : type.GetMethod(target.Substring(dot + 1));
        // An instance method needs a behaviour of that type on an active object, else the click
        // fails.
        object instance = method == null || method.IsStatic ? null : UnityEngine.Object.FindObjectOfType(type);
        if (method == null || (!method.IsStatic && instance == null))
        {
            return false;
        }
        // An optional third word is parsed as an int. A word that is not a number throws
        // FormatException, and a word given to a method with no parameters throws a
        // parameter-count exception; Main prints both.
        method.Invoke(instance, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new object[] { int.Parse(arg) }, null);
        return true;
    }

    static void Show()
    {
        Console.WriteLine("Scene " + Application.loadedLevelName);
        foreach (GameObject go in Host.Roots())
        {
            Print(go, "  ");
        }
        // Only labels from the last frame are shown, because Step clears the list before OnGUI
        // runs.
        foreach (string label in Host.Labels)
        {
            Console.WriteLine("  Label: " + label);
        }
        Console.WriteLine("  islevelCompleted " + GamePlayValues.islevelCompleted + ", isLevelFailed " + GamePlayValues.isLevelFailed);
        Console.WriteLine("  PlayerPrefs: " + string.Join(", ", Host.Prefs.Select(p => p.Key + "=" + p.Value)));
    }

    static void Print(GameObject go, string indent)
    {
        string line = indent + go.name + " [" + go.tag + "] " + (go.activeSelf ? "active" : "inactive") + " at " + go.transform.position;
        if (go.name == "Camera")
        {
            // The camera's yaw is printed with one decimal, in 0..360.
            line += " facing " + go.transform.eulerAngles.y.ToString("0.0");
        }
        RCCCarControllerV2 car = go.GetComponent<RCCCarControllerV2>();
        if (car != null)
        {
            // "frozen" is added when the car's Rigidbody is kinematic.
            line += " maxspeed " + car.maxspeed + (go.GetComponent<Rigidbody>().isKinematic ? " frozen" : "");
        }
        Console.WriteLine(line);
        // Children are printed after their parent, two more spaces in for each level.
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Print(go.transform.GetChild(i).gameObject, indent + "  ");
        }
    }
}
