// The host's part of the game: what Unity does for it. It creates the boot object of the first
// scene, runs frames, prints what is on screen and delivers what a finger or the device would.
//
// Lines read from the standard input:
//   wait [seconds]             run frames (default 1 s)
//   click NAME [N]             tap the named object (NGUI's OnClick), the last on screen (or the N-th)
//   press NAME | release NAME  touch down / up on the named object (OnPress)
//   drag NAME DX DY            a finger pressed on the named object and moved by DX DY over three
//                              frames, then lifted (OnPress, OnDragStart, OnDrag, OnDragEnd)
//   tap NAME [N]               a finger down and up on the screen place of the named map object,
//                              the nearest to the player (or the N-th nearest)
//   touch X Y [X2 Y2]          fingers down at these screen points, held until `up`
//   move X Y [X2 Y2]           the held fingers moved to these points
//   up                         the fingers lifted
//   type NAME TEXT             type TEXT into the named input
//   gps LAT LON                move the device
//   quit
// Commands joined by ';' on one line run with no wait between them (two taps align the camera
// only within a quarter second).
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
        // The store's products, as the store reports them (the bank's positions of the data set).
        UM_InAppPurchaseManager.AddProduct(new UM_InAppProduct { id = "pixelmon.coins.500", DisplayName = "500 coins", LocalizedPrice = "0,99 €", ActualPrice = "0.99", CurrencyCode = "EUR" });
        UM_InAppPurchaseManager.AddProduct(new UM_InAppProduct { id = "pixelmon.gems.50", DisplayName = "50 gems", LocalizedPrice = "1,99 €", ActualPrice = "1.99", CurrencyCode = "EUR" });
        // The project's gravity (its physics settings are not among the sources), as the tests use it.
        Physics.gravity = new Vector3(0f, -5f, 0f);
        // One seed, so that a run repeats: the same creatures at the same places.
        UnityEngine.Random.InitState(1);

        new GameObject("InitController").AddComponent<InitController>();
        Wait(3f);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            if (line.Trim() == "quit") break;
            foreach (string command in line.Split(';'))
            {
                string[] words = command.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                try
                {
                    Deliver(words);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("! " + ex.Message);
                }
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
                Target(words, words.Length > 2 ? int.Parse(words[2]) : 0).SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
                break;
            case "press":
            case "release":
                Target(words).SendMessage("OnPress", words[0] == "press", SendMessageOptions.DontRequireReceiver);
                break;
            case "drag":
                Drag(Target(words), words[2].Split(' '));
                break;
            case "tap":
                Camera camera = MapUnitsController.Get.MyPlayer.GetComponent<PlayerCameraController>().PlayerCamera;
                Vector2 screen = camera.WorldToScreenPoint(Nearest(Target(words).name, words.Length > 2 ? int.Parse(words[2]) : 1).position);
                Fingers(TouchPhase.Began, screen);
                Fingers(TouchPhase.Ended, screen);
                break;
            case "touch":
            case "move":
                float[] at = words.Skip(1).SelectMany(w => w.Split(' ')).Select(float.Parse).ToArray();
                Fingers(words[0] == "touch" ? TouchPhase.Began : TouchPhase.Moved,
                    Enumerable.Range(0, at.Length / 2).Select(i => new Vector2(at[2 * i], at[2 * i + 1])).ToArray());
                break;
            case "up":
                Fingers(TouchPhase.Ended, _fingers);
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

    private static Vector2[] _fingers = new Vector2[0];

    /// <summary>
    /// The fingers at these points in this phase for one frame (a moved finger keeps its delta).
    /// </summary>
    private static void Fingers(TouchPhase phase, params Vector2[] points)
    {
        UnityHost.SetTouches(points.Select((p, i) => new Touch { fingerId = i + 1, position = p, phase = phase,
            deltaPosition = phase == TouchPhase.Moved && i < _fingers.Length ? p - _fingers[i] : Vector2.zero }).ToArray());
        _fingers = phase == TouchPhase.Ended ? new Vector2[0] : points;
        UnityHost.Frame();
    }

    private static void Drag(GameObject dragged, string[] delta)
    {
        Vector2 step = new Vector2(float.Parse(delta[0]), float.Parse(delta[1])) / 3f;
        Vector2 at = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 6f);
        Fingers(TouchPhase.Began, at);
        dragged.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        dragged.SendMessage("OnDragStart", null, SendMessageOptions.DontRequireReceiver);
        for (int i = 0; i < 3; i++)
        {
            Fingers(TouchPhase.Moved, at += step);
            dragged.SendMessage("OnDrag", step, SendMessageOptions.DontRequireReceiver);
        }
        dragged.SendMessage("OnDragEnd", null, SendMessageOptions.DontRequireReceiver);
        dragged.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        Fingers(TouchPhase.Ended, at);
    }

    private static GameObject Target(string[] words, int n = 0)
    {
        string name = words.Length > 1 ? words[1] : string.Empty;
        var named = UnityHost.Objects.Where(o => o.activeInHierarchy && o.name == name);
        GameObject target = n > 0 ? named.ElementAtOrDefault(n - 1) : named.LastOrDefault();
        if (target == null) throw new ArgumentException("no object named " + name + " on screen");
        return target;
    }

    /// <summary>
    /// Of the map's units with this name, the n-th nearest to the player.
    /// </summary>
    private static Transform Nearest(string name, int n)
    {
        Vector3 player = MapUnitsController.Get.MyPlayer.position;
        return UnityHost.Objects.Where(o => o.activeInHierarchy && o.name == name)
            .OrderBy(o => Vector3.Distance(o.transform.position, player)).ElementAt(n - 1).transform;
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
        MapUnitsController units = UnityHost.Objects.Select(o => o.GetComponent<MapUnitsController>()).FirstOrDefault(u => u != null);
        if (units != null && units.MyPlayer != null)
        {
            screen.AppendFormat("  map: players {0}, creatures {1}, trainers {2}, games {3}, ads {4}, lures {5}\n",
                units.ListMyCommandPlayers.Count, units.ListPixelmon.Count, units.ListEnemyCommandPlayers.Count,
                units.ListGame.Count, units.ListAds.Count, units.ListLures.Count);
            foreach (var near in units.ListPixelmon.Concat(units.ListEnemyCommandPlayers).Concat(units.ListGame).Concat(units.ListAds).Concat(units.ListLures)
                .Select(u => new { u.name, distance = (int)Vector3.Distance(u.position, units.MyPlayer.position) }).Where(u => u.distance < 60).OrderBy(u => u.distance))
                screen.AppendFormat("  ({0}) {1} m\n", near.name, near.distance);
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
