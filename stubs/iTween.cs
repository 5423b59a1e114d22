// Stand-in for iTween: MoveTo and RotateTo read x, y, z, time (1 s by default), easetype and
// looptype (pingpong), and run as tweens of the DOTween stand-in. iTweenPath is an empty component.
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class iTween
{
    public enum EaseType { linear, easeOutBack, easeOutBounce }

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var t = target.transform;
        Run(ShortcutExtensions.To(t, () => t.position, v => t.position = v,
            new Vector3(Get(args, "x"), Get(args, "y"), Get(args, "z")), Get(args, "time", 1),
            args.ContainsKey("x"), args.ContainsKey("y"), args.ContainsKey("z")), args);
    }

    /// <summary>Turns the shortest way to the angles given; the others stay.</summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        var now = target.transform.eulerAngles;
        Run(target.transform.DORotate(new Vector3(Get(args, "x", now.x), Get(args, "y", now.y), Get(args, "z", now.z)),
            Get(args, "time", 1), RotateMode.Fast), args);
    }

    static float Get(Hashtable args, string key, float otherwise = 0)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    static void Run(Tweener tween, Hashtable args)
    {
        switch (args["easetype"])
        {
            case EaseType.linear: tween.SetEase(Ease.Linear); break;
            case EaseType.easeOutBack: tween.SetEase(Ease.OutBack); break;
            case EaseType.easeOutBounce: tween.SetEase(Ease.OutBounce); break;
        }
        if ((args["looptype"] as string) == "pingpong")
        {
            tween.yoyo = true;
            tween.SetLoops(-1);
        }
    }
}

public class iTweenPath : MonoBehaviour { }
