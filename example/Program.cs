// The host's part of the game: what Unity does for it. It creates the boot object of the first
// scene, runs frames, prints what is on screen and delivers what a finger or the device would.
//
// Lines read from the standard input:
//   wait [seconds]             run frames (default 1 s)
//   click NAME                 tap the named object (NGUI's OnClick)
//   press NAME | release NAME  touch down / up on the named object (OnPress)
//   drag NAME DX DY            drag across the named object (OnDragStart, OnDrag, OnDragEnd)
//   type NAME TEXT             type TEXT into the named input
//   gps LAT LON                move the device
//   quit
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
    private const int FramesPerSecond = 30;

    public static void Main(string[] args)
    {
        string root = FindRepositoryRoot();
        string save = args.Length > 0 ? args[0] : Path.Combine(root, "example", "save");
        UnityHost.Init(save, Path.Combine(root, "003_engine", "Resources"));
        UnityHost.SetLocation(55.7539, 37.6208);

        new GameObject("InitController").AddComponent<InitController>();
        Wait(3f);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            if (words[0] == "quit") break;
            try
            {
                Deliver(words);
            }
            catch (Exception ex)
            {
                Console.WriteLine("! " + ex.Message);
            }
            Wait(1f);
        }
        UnityHost.Quit();
    }

    private static void Deliver(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                Wait(words.Length > 1 ? float.Parse(words[1]) : 1f);
                break;
            case "click":
                Target(words).SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
                break;
            case "press":
            case "release":
                Target(words).SendMessage("OnPress", words[0] == "press", SendMessageOptions.DontRequireReceiver);
                break;
            case "drag":
                GameObject dragged = Target(words);
                string[] delta = words[2].Split(' ');
                dragged.SendMessage("OnDragStart", null, SendMessageOptions.DontRequireReceiver);
                dragged.SendMessage("OnDrag", new Vector2(float.Parse(delta[0]), float.Parse(delta[1])), SendMessageOptions.DontRequireReceiver);
                dragged.SendMessage("OnDragEnd", null, SendMessageOptions.DontRequireReceiver);
                break;
            case "type":
                Target(words).GetComponent<UIInput>().value = words.Length > 2 ? words[2] : string.Empty;
                break;
            case "gps":
                string[] position = words[1].Split(' ').Concat(words.Skip(2)).ToArray();
                UnityHost.SetLocation(double.Parse(position[0]), double.Parse(position[1]));
                break;
            default:
                Console.WriteLine("! unknown command");
                break;
        }
    }

    private static GameObject Target(string[] words)
    {
        string name = words.Length > 1 ? words[1] : string.Empty;
        GameObject target = UnityHost.Objects.LastOrDefault(o => o.activeInHierarchy && o.name == name);
        if (target == null) throw new ArgumentException("no object named " + name + " on screen");
        return target;
    }

    private static string _shown = string.Empty;

    /// <summary>
    /// Runs frames, printing the screen whenever it changes.
    /// </summary>
    private static void Wait(float seconds)
    {
        for (int i = (int)(seconds * FramesPerSecond); i > 0; i--)
        {
            UnityHost.Frame();
            string screen = Screen();
            if (screen != _shown) Console.Write(_shown = screen);
        }
    }

    /// <summary>
    /// The active objects that show something: their labels, buttons and inputs.
    /// </summary>
    private static string Screen()
    {
        var screen = new StringBuilder("--- screen\n");
        foreach (GameObject obj in UnityHost.Objects.Where(o => o.activeInHierarchy))
        {
            UIInput input = obj.GetComponent<UIInput>();
            UILabel label = obj.GetComponent<UILabel>();
            UIButton button = obj.GetComponent<UIButton>();
            if (input != null)
                screen.AppendFormat("  [{0}] input \"{1}\"\n", obj.name, input.value);
            else if (label != null && !string.IsNullOrEmpty(label.text))
                screen.AppendFormat("  [{0}] \"{1}\"\n", obj.name, label.text);
            if (button != null)
                screen.AppendFormat("  [{0}] button{1}\n", obj.name, button.isEnabled ? string.Empty : " (disabled)");
        }
        return screen.ToString();
    }

    private static string FindRepositoryRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (dir != null && !Directory.Exists(Path.Combine(dir, "003_engine")))
            dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
        return dir ?? Directory.GetCurrentDirectory();
    }
}
