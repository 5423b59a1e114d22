// Stand-in for DOTween (DG.Tweening): a small working tween engine on the engine stand-in's
// simulated time. Each shortcut tweens from where its value is when the tween starts (after its
// delay) to its end; tweens of destroyed objects stop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { OutQuad, Linear, InFlash, InElastic, OutBack, OutBounce, InBounce, InOutBounce }

    public enum RotateMode { Fast, WorldAxisAdd }

    public enum LoopType { Restart, Yoyo }

    public delegate void TweenCallback();

    public class Tweener
    {
        internal static readonly List<Tweener> all = new List<Tweener>();

        readonly Component target;
        readonly Func<Vector3> get;
        readonly Action<Vector3> set;
        readonly Func<Vector3, Vector3> endFrom;
        readonly float duration;
        internal Func<Vector3, Vector3, float, Vector3> at = (start, end, t) => start + (end - start) * t;
        internal bool yoyo;
        Ease ease = Ease.OutQuad;
        float delay;
        double elapsed;
        int loops = 1, done;
        bool begun;
        Vector3 start, end;
        TweenCallback complete;

        internal Tweener(Component target, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> endFrom, float duration)
        {
            this.target = target;
            this.get = get;
            this.set = set;
            this.endFrom = endFrom;
            this.duration = duration;
            all.Add(this);
        }

        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }

        /// <summary>-1 loops forever; each loop starts again from the start value.</summary>
        public Tweener SetLoops(int loops) { this.loops = loops; return this; }

        /// <summary>With Yoyo every other loop plays backwards, from the end value to the start.</summary>
        public Tweener SetLoops(int loops, LoopType loopType) { yoyo = loopType == LoopType.Yoyo; return SetLoops(loops); }

        public Tweener SetDelay(float delay) { this.delay = delay; return this; }

        public Tweener OnComplete(TweenCallback action) { complete = action; return this; }

        internal static void StepAll()
        {
            foreach (var t in all.ToList())
                if (all.Contains(t) && !t.Step())
                    all.Remove(t);
        }

        bool Step()
        {
            if (Engine.Dead(target))
                return false;
            elapsed += Engine.FrameTime;
            if (elapsed < delay - 1e-4)
                return true;
            if (!begun)
            {
                begun = true;
                start = get();
                end = endFrom(start);
            }
            float t = duration <= 0 ? 1 : (float)Math.Min((elapsed - delay) / duration, 1);
            if (t > 0.9999f)
                t = 1;
            set(at(start, end, Eval(ease, yoyo && done % 2 == 1 ? 1 - t : t)));
            if (t < 1)
                return true;
            if (++done < loops || loops == -1)
            {
                elapsed = delay;
                return true;
            }
            try
            {
                complete?.Invoke();
            }
            catch (Exception e)
            {
                Engine.Report(e);
            }
            return false;
        }

        static float Eval(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InFlash: return t * t;
                case Ease.InElastic: return t <= 0 || t >= 1 ? t : -(float)(Math.Pow(2, 10 * t - 10) * Math.Sin((t * 10 - 10.75) * 2 * Math.PI / 3));
                case Ease.OutBack: return 1 + 2.70158f * (t - 1) * (t - 1) * (t - 1) + 1.70158f * (t - 1) * (t - 1);
                case Ease.OutBounce: return Bounce(t);
                case Ease.InBounce: return 1 - Bounce(1 - t);
                case Ease.InOutBounce: return t < 0.5f ? (1 - Bounce(1 - 2 * t)) / 2 : (1 + Bounce(2 * t - 1)) / 2;
                default: return t * (2 - t);
            }
        }

        static float Bounce(float t)
        {
            if (t < 1 / 2.75f)
                return 7.5625f * t * t;
            if (t < 2 / 2.75f)
                return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
            if (t < 2.5f / 2.75f)
                return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
            return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>Tweens the axes that are set to their end values and leaves the others to
        /// whatever else moves them.</summary>
        internal static Tweener To(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, bool x = true, bool y = true, bool z = true)
        {
            return new Tweener(t, get, v =>
            {
                var now = get();
                set(new Vector3(x ? v.x : now.x, y ? v.y : now.y, z ? v.z : now.z));
            }, s => new Vector3(x ? end.x : s.x, y ? end.y : s.y, z ? end.z : s.z), duration);
        }

        static Tweener Position(Transform t, Vector3 end, float duration, bool x = true, bool y = true, bool z = true)
        {
            return To(t, () => t.position, v => t.position = v, end, duration, x, y, z);
        }

        static Tweener Local(Transform t, Vector3 end, float duration, bool x = true, bool y = true, bool z = true)
        {
            return To(t, () => t.localPosition, v => t.localPosition = v, end, duration, x, y, z);
        }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) { return Position(t, endValue, duration); }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration) { return Position(t, new Vector3(endValue, 0, 0), duration, y: false, z: false); }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration) { return Position(t, new Vector3(0, endValue, 0), duration, x: false, z: false); }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) { return Local(t, endValue, duration); }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) { return Local(t, new Vector3(endValue, 0, 0), duration, y: false, z: false); }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) { return Local(t, new Vector3(0, endValue, 0), duration, x: false, z: false); }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return To(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        }

        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
        {
            return To(t, () => t.localScale, v => t.localScale = v, new Vector3(0, endValue, 0), duration, x: false, z: false);
        }

        /// <summary>WorldAxisAdd adds endValue to the angles; Fast goes to them the shortest way.</summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode)
        {
            return new Tweener(t, () => t.eulerAngles, v => t.eulerAngles = v,
                s => mode == RotateMode.WorldAxisAdd ? s + endValue : s + new Vector3(Turn(s.x, endValue.x), Turn(s.y, endValue.y), Turn(s.z, endValue.z)), duration);
        }

        static float Turn(float from, float to)
        {
            return ((to - from) % 360 + 540) % 360 - 180;
        }

        /// <summary>
        /// Both shakes ignore vibrato and randomness, and DOShakePosition also ignores snapping,
        /// while DOTween uses vibrato to set how many shakes play; here every frame picks a fresh
        /// random offset in x and y only, scaled by strength and fading to zero.
        /// </summary>
        public static Tweener DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness, bool snapping)
        {
            return Shake(new Tweener(t, () => t.position, v => t.position = v, s => s, duration), strength);
        }

        public static Tweener DOShakeScale(this Transform t, float duration, float strength, int vibrato, float randomness)
        {
            return Shake(new Tweener(t, () => t.localScale, v => t.localScale = v, s => s, duration), strength);
        }

        /// <summary>A random offset that fades out, ending where it started.</summary>
        static Tweener Shake(Tweener tween, float strength)
        {
            tween.at = (s, e, p) => p >= 1 ? s : s + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0) * (strength * (1 - p));
            return tween;
        }

        /// <summary>Moves to endValue along numJumps arcs jumpPower high.</summary>
        public static Tweener DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping)
        {
            // DOTween's DOJump returns a Sequence; here a single Tweener adds numJumps sine arcs,
            // jumpPower high, on top of a straight line, and snapping is ignored.
            var tween = new Tweener(t, () => t.position, v => t.position = v, s => endValue, duration);
            tween.at = (s, e, p) => p >= 1 ? e : s + (e - s) * p + new Vector3(0, jumpPower * Math.Abs((float)Math.Sin(Math.PI * numJumps * p)), 0);
            return tween;
        }
    }
}
