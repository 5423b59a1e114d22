// The host: plays Unity's part for the game's scripts. It builds a scene, then reads one command
// a line (see README) and prints each event as it happens.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    public static void Main(string[] args)
    {
        // Both are set so that float parsing and the "0.##" style formats in Describe and State
        // use a dot on any machine; the default also covers threads started later.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Output = Console.WriteLine;
        // An optional first argument picks the scene, 0 when absent; a non-numeric argument makes
        // int.Parse throw before any command is read.
        Start(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        // Commands run until standard input ends, where ReadLine gives null.
        while ((line = Console.ReadLine()) != null)
            Exec(line);
    }

    /// <summary>A fresh engine with scene n loaded and no frame run yet.</summary>
    public static void Start(int scene)
    {
        Engine.Reset();
        Engine.BuildScene = Scenes.Build;
        Engine.Load(scene);
    }

    public static void Exec(string line)
    {
        // Runs of spaces collapse, so "  wait   2" gives the words wait and 2, and a blank line
        // does nothing.
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0)
            return;
        // click and drag take the first object in scene order with that name whose colliders are
        // enabled, so a disabled duplicate is passed over; the other commands use GameObject.Find,
        // and a one-word command makes no lookup.
        var go = a.Length < 2 ? null : a[0] == "click" || a[0] == "drag"
            ? Engine.Scene.FirstOrDefault(o => o.name == a[1] && Hittable(o)) : GameObject.Find(a[1]);
        // Commands that act on an object print "no object" and stop when nothing matched, which
        // for click and drag includes a named object whose collider is disabled.
        if (go == null && new[] { "send", "select", "click", "drag", "collide" }.Contains(a[0]))
        {
            Console.WriteLine("no object " + a[1]);
            return;
        }
        switch (a[0])
        {
            case "wait":
                // Seconds become 60 frames each, rounded: "wait 0.5" runs 30 frames and "wait 0"
                // runs none.
                for (int i = (int)Math.Round(F(a[1]) * 60); i > 0; i--)
                    Engine.Frame();
                break;
            case "send":
                // Words after the message name are passed on as string arguments.
                Engine.Send(go, a[2], a.Skip(3).ToArray());
                break;
            case "select":
                EventSystem.current.SetSelectedGameObject(go);
                break;
            case "click":
                // The pointer goes onto the object first, so a script reading Input.mousePosition
                // in OnMouseDown or OnMouseUp sees the object's own position.
                Engine.Pointer = go.transform.position;
                Engine.Send(go, "OnMouseDown");
                Engine.Send(go, "OnMouseUp");
                break;
            case "drag":
                Engine.Pointer = go.transform.position;
                Engine.Send(go, "OnMouseDown");
                // For "drag net 3 -2 5" the press happens at the net, the pointer jumps to (3,
                // -2), five frames each carry an OnMouseDrag, and the release happens there; with
                // no count one frame runs.
                Engine.Pointer = new Vector3(F(a[2]), F(a[3]), 0);
                for (int i = a.Length > 4 ? int.Parse(a[4]) : 1; i > 0; i--)
                    Engine.Frame(() => Engine.Send(go, "OnMouseDrag"));
                Engine.Send(go, "OnMouseUp");
                break;
            case "tap":
                Engine.Pointer = new Vector3(F(a[1]), F(a[2]), 0);
                // MouseDown stays true for exactly one frame, the only frame in which
                // Input.GetMouseButtonDown(0) answers true.
                Engine.MouseDown = true;
                Engine.Frame();
                Engine.MouseDown = false;
                break;
            case "key":
                // Keys stays filled for every frame of the press while KeysDown is cleared after
                // the first, so GetKey is true throughout and GetKeyDown only once; a name that is
                // not a KeyCode member makes Enum.Parse throw.
                Engine.Keys.Add(Enum.Parse<KeyCode>(a[1]));
                Engine.KeysDown.UnionWith(Engine.Keys);
                for (int i = a.Length > 2 ? int.Parse(a[2]) : 1; i > 0; i--)
                {
                    Engine.Frame();
                    Engine.KeysDown.Clear();
                }
                Engine.Keys.Clear();
                break;
            case "collide":
                Engine.Send(go, "OnCollisionEnter", new Collision());
                break;
            case "prefs":
                PlayerPrefs.SetInt(a[1], int.Parse(a[2]));
                break;
            case "load":
                Engine.Load(int.Parse(a[1]));
                break;
            case "list":
                foreach (var o in Engine.Scene)
                    Console.WriteLine(o.name + (o.transform.parent != null ? " in " + o.transform.parent.name : ""));
                break;
            case "show":
                // Every object with the name is described, not only the first.
                foreach (var o in Engine.Scene.Where(o => o.name == a[1]))
                    Console.WriteLine(Describe(o));
                break;
            default:
                Console.WriteLine("unknown command " + a[0]);
                break;
        }
    }

    /// <summary>Mouse events go to an object whose collider, if it has one, is enabled.</summary>
    static bool Hittable(GameObject o)
    {
        // An object with no collider of either kind counts as hittable; if it has both, both must
        // be enabled.
        var c = o.GetComponent<Collider>();
        var c2 = o.GetComponent<Collider2D>();
        return (c == null || c.enabled) && (c2 == null || c2.enabled);
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static string Describe(GameObject o)
    {
        var t = o.transform;
        // Only the z angle is printed, to one decimal, so 12.34 shows as 12.3 and 90 as 90.
        return o.name + " at " + t.position + " scale " + t.localScale + " rot " + t.eulerAngles.z.ToString("0.#")
            + (t.parent != null ? " in " + t.parent.name : "")
            + string.Concat(o.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => "; " + c.GetType().Name + State(c)));
    }

    static string State(Component c)
    {
        switch (c)
        {
            case SpriteRenderer s: return " " + (s.sprite?.name ?? "none") + " alpha " + s.color.a.ToString("0.##") + (s.flipX ? " flipX" : "") + (s.flipY ? " flipY" : "") + " order " + s.sortingOrder;
            // An id past the end of spriteNames prints as a number instead of reaching
            // CurrentSprite, which would index out of range.
            case tk2dSprite k: return " " + (k.spriteId < k.spriteNames.Length ? k.CurrentSprite.name : k.spriteId.ToString());
            case tk2dTextMesh m: return " " + m.text;
            case Image i: return " " + i.sprite?.name;
            case Text x: return " " + x.text;
            case AudioSource u: return u.isPlaying ? " playing" : "";
            case ParticleSystem p: return p.isPlaying ? " playing" : "";
            case ScrollRect r: return " scroll " + r.horizontalNormalizedPosition.ToString("0.##") + "/" + r.verticalNormalizedPosition.ToString("0.##");
            // Cases match top to bottom, so a Behaviour caught earlier, such as AudioSource, never
            // reports disabled here.
            case Behaviour b: return b.enabled ? "" : " disabled";
            default: return "";
        }
    }
}
