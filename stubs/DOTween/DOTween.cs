// Stand-in for DOTween (DG.Tweening): tweens that advance with the engine's frame loop (DOTween.Tick, called by the
// engine after Update with Time.deltaTime). The shortcuts, settings and controls the games call, with DOTween's
// behaviour: autoplay, the start value read when the tween starts (after its delay), default ease OutQuad, loops
// (-1 for ever, Restart/Yoyo), OnComplete once after the last loop, then the tween is killed; a tween
// whose target was destroyed is killed silently.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

// Imported by src, nothing called: a namespace exists for another assembly only through a type in it.
namespace DG.Tweening.Core.Easing { internal static class NamespaceMarker { } }

namespace DG.Tweening.Plugins.Options { internal static class NamespaceMarker { } }

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only four eases exist here, unlike DOTween's Ease, which has many more, such as InOutSine
    /// and OutBack; the ease curves here have no overshoot or period settings.
    /// </summary>
    public enum Ease { Linear, InQuad, OutQuad, OutCirc }

    /// <summary>
    /// Incremental is missing here, unlike DOTween's LoopType.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    public enum PathType { Linear, CatmullRom }

    public enum PathMode { Full3D, Sidescroller2D }

    public abstract class Tween
    {
        internal object target;
        internal object id;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal float delay;
        internal TweenCallback onComplete;
        internal bool paused, started, killed;
        internal float elapsed, delayElapsed;
        internal Action startup;          // reads the start values
        internal Action<float> apply;     // sets the value at a progress (0 = start, 1 = end)
        internal Path path;

        internal bool TargetGone { get { return target is UnityEngine.Object o && o == null; } }

        internal void Startup()
        {
            if (started) return;
            started = true;
            if (startup != null) startup();
        }

        internal void Update(float dt)
        {
            if (killed || paused) return;
            if (TargetGone) { killed = true; return; }
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
            }
            Startup();
            elapsed += dt;
            // elapsed sums float frame steps (50 × 0.02f < 1): allow that rounding, as the engine does for its waits.
            bool done = loops >= 0 && elapsed >= duration * loops - 1e-4f;
            Goto(done ? duration * Math.Max(loops, 1) : elapsed);
            if (done) Finish();
        }

        // Applies the value at a time after the delay.
        void Goto(float time)
        {
            int loop; float frac;
            if (duration <= 0) { loop = Math.Max(loops, 1) - 1; frac = 1; }
            else
            {
                loop = (int)Math.Floor(time / duration);
                frac = (time - loop * duration) / duration;
                if (loops >= 0 && loop >= loops) { loop = loops - 1; frac = 1; }
            }
            float p = loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - frac : frac;
            float v = Easing.Evaluate(ease, p);
            if (apply != null && !TargetGone) apply(v);
        }

        void Finish()
        {
            killed = true;
            if (onComplete != null) onComplete();
        }

        internal void DoComplete()
        {
            if (killed || loops < 0) return;
            Startup();
            Goto(duration * Math.Max(loops, 1));
            Finish();
        }

        internal void DoKill(bool complete)
        {
            if (killed) return;
            if (complete && loops >= 0) DoComplete();
            killed = true;
        }
    }

    public class Tweener : Tween
    {
        internal float lookAhead = -1;
    }

    /// <summary>
    /// This Sequence has no Append, Join, Insert or AppendInterval, unlike DOTween's; here it is
    /// only the return type of DOLocalJump.
    /// </summary>
    public sealed class Sequence : Tween { }

    // A path through the target's start position and the waypoints, walked at constant speed.
    internal class Path
    {
        readonly List<Vector3> pts = new List<Vector3>();
        readonly List<float> len = new List<float>();

        internal Path(Vector3 start, Vector3[] wps, PathType type, int resolution)
        {
            var all = new List<Vector3> { start };
            all.AddRange(wps);
            pts.Add(all[0]);
            for (int i = 0; i < all.Count - 1; i++)
            {
                if (type == PathType.Linear) { pts.Add(all[i + 1]); continue; }
                Vector3 p0 = all[Math.Max(i - 1, 0)], p1 = all[i], p2 = all[i + 1], p3 = all[Math.Min(i + 2, all.Count - 1)];
                int steps = Math.Max(resolution, 1);
                for (int s = 1; s <= steps; s++) pts.Add(CatmullRom(p0, p1, p2, p3, (float)s / steps));
            }
            len.Add(0);
            for (int i = 1; i < pts.Count; i++) len.Add(len[i - 1] + Vector3.Distance(pts[i - 1], pts[i]));
        }

        static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float t2 = t * t, t3 = t2 * t;
            return (p1 * 2 + (p2 - p0) * t + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * t2 + (p1 * 3 - p0 - p2 * 3 + p3) * t3) * 0.5f;
        }

        internal Vector3 GetPoint(float perc)
        {
            float total = len[len.Count - 1];
            if (pts.Count == 1 || total <= 0) return pts[pts.Count - 1];
            float d = Mathf.Clamp01(perc) * total;
            int i = 1;
            while (i < pts.Count - 1 && len[i] < d) i++;
            float seg = len[i] - len[i - 1];
            return Vector3.LerpUnclamped(pts[i - 1], pts[i], seg > 0 ? (d - len[i - 1]) / seg : 1);
        }
    }

    internal static class Easing
    {
        internal static float Evaluate(Ease e, float t)
        {
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return -t * (t - 2);
                case Ease.OutCirc: { float u = t - 1; return (float)Math.Sqrt(1 - u * u); }
            }
            return t;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T t, object target, float duration, Action startup, Action<float> apply) where T : Tween
        {
            t.target = target; t.duration = duration; t.startup = startup; t.apply = apply;
            tweens.Add(t);
            return t;
        }

        /// <summary>
        /// Only the float overload of To exists here; DOTween also has overloads for other value
        /// types, such as Vector3 and Color.
        /// </summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0;
            return Add(new Tweener(), null, duration, () => from = getter(), p => setter(from + (endValue - from) * p));
        }

        static bool Matches(Tween t, object targetOrId)
        {
            return !t.killed && targetOrId != null && (ReferenceEquals(t.target, targetOrId) || (t.id != null && t.id.Equals(targetOrId)));
        }

        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
        {
            foreach (Tween t in tweens)
                if (Matches(t, targetOrId) && !t.TargetGone && (!alsoCheckIfIsPlaying || !t.paused)) return true;
            return false;
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
                if (Matches(t, targetOrId)) { t.DoKill(complete); n++; }
            tweens.RemoveAll(t => t.killed);
            return n;
        }

        public static int KillAll(bool complete = false)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
                if (!t.killed) { t.DoKill(complete); n++; }
            tweens.RemoveAll(t => t.killed);
            return n;
        }

        // Stand-in hook: the engine calls it once a frame, after Update, with Time.deltaTime.
        public static void Tick(float dt)
        {
            foreach (Tween t in tweens.ToArray()) t.Update(dt);
            tweens.RemoveAll(t => t.killed);
        }

        // Stand-in hook: Host.Reset drops every tween.
        public static void Clear()
        {
            foreach (Tween t in tweens) t.killed = true;
            tweens.Clear();
        }
    }

    public static class ShortcutExtensions
    {
        static float Snap(float v, bool snapping) { return snapping ? Mathf.Round(v) : v; }
        static Vector3 Snap(Vector3 v, bool snapping) { return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v; }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(new Tweener(), target, duration, () => from = target.position,
                p => target.position = Snap(Vector3.LerpUnclamped(from, endValue, p), snapping));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return DOTween.Add(new Tweener(), target, duration, () => from = target.position.x,
                p => { Vector3 v = target.position; v.x = Snap(from + (endValue - from) * p, snapping); target.position = v; });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return DOTween.Add(new Tweener(), target, duration, () => from = target.position.y,
                p => { Vector3 v = target.position; v.y = Snap(from + (endValue - from) * p, snapping); target.position = v; });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(new Tweener(), target, duration, () => from = target.localPosition,
                p => target.localPosition = Snap(Vector3.LerpUnclamped(from, endValue, p), snapping));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return DOTween.Add(new Tweener(), target, duration, () => from = target.localPosition.x,
                p => { Vector3 v = target.localPosition; v.x = Snap(from + (endValue - from) * p, snapping); target.localPosition = v; });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return DOTween.Add(new Tweener(), target, duration, () => from = target.localPosition.y,
                p => { Vector3 v = target.localPosition; v.y = Snap(from + (endValue - from) * p, snapping); target.localPosition = v; });
        }

        // Moves linearly to endValue (local) while jumping numJumps times jumpPower high; the sequence's ease
        // drives the whole move.
        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            int jumps = Math.Max(numJumps, 1);
            return DOTween.Add(new Sequence(), target, duration, () => from = target.localPosition, p =>
            {
                float f = p * jumps - (float)Math.Floor(p * jumps);
                if (p >= 1) f = 0;
                Vector3 v = Vector3.LerpUnclamped(from, endValue, p);
                v.y += jumpPower * 4 * f * (1 - f);
                target.localPosition = Snap(v, snapping);
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(new Tweener(), target, duration, () => from = target.localScale,
                p => target.localScale = Vector3.LerpUnclamped(from, endValue, p));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            float from = 0;
            return DOTween.Add(new Tweener(), target, duration, () => from = target.localScale.y,
                p => { Vector3 v = target.localScale; v.y = from + (endValue - from) * p; target.localScale = v; });
        }

        // Euler angles, each axis the short way round (DOTween's RotateMode.Fast).
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            // This DORotate takes no RotateMode argument, unlike DOTween's, which has one with
            // Fast as its default; so every rotation here takes the short way round and none can
            // turn past 360 degrees.
            Vector3 from = Vector3.zero, change = Vector3.zero;
            return DOTween.Add(new Tweener(), target, duration, () =>
            {
                from = target.eulerAngles;
                change = new Vector3(Mathf.DeltaAngle(from.x, endValue.x), Mathf.DeltaAngle(from.y, endValue.y), Mathf.DeltaAngle(from.z, endValue.z));
            }, p => target.rotation = Quaternion.Euler(from + change * p));
        }

        // Through the target's position at the start and then the waypoints (CatmullRom: a smooth curve through them).
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // pathMode and gizmoColor are ignored here: the look-at below always turns about z,
            // whereas in DOTween pathMode decides how SetLookAt orients the target and gizmoColor
            // colours the path drawn in the editor.
            Tweener t = new Tweener();
            Vector3[] wps = (Vector3[])path.Clone();
            return DOTween.Add(t, target, duration, () => t.path = new Path(target.position, wps, pathType, resolution), p =>
            {
                target.position = t.path.GetPoint(p);
                if (t.lookAhead < 0) return;
                Vector3 a = t.path.GetPoint(p), b = t.path.GetPoint(p + t.lookAhead);
                if (p + t.lookAhead > 1) { b = a; a = t.path.GetPoint(p - t.lookAhead); }
                Vector3 d = b - a;
                if (d.sqrMagnitude < 1e-12f) return;
                float angle = Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;
                target.rotation = Quaternion.Euler(0, 0, angle);
            });
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            float from = 0;
            return DOTween.Add(new Tweener(), target, duration, () => from = target.color.a,
                p => { Color c = target.color; c.a = from + (endValue - from) * p; target.color = c; });
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t != null) t.ease = ease; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            if (t != null) { t.loops = loops < 0 ? -1 : Math.Max(loops, 1); t.loopType = loopType; }
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween { if (t != null) t.delay = delay; return t; }

        public static T SetId<T>(this T t, object id) where T : Tween { if (t != null) t.id = id; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onComplete = action; return t; }

        // Path tweens: turn the target (about z) to face the point lookAhead (0..1 of the path) further on.
        public static Tweener SetLookAt(this Tweener t, float lookAhead)
        {
            // Only lookAhead is taken here, unlike DOTween's SetLookAt for paths, which also takes
            // optional forward and up directions.
            if (t != null) t.lookAhead = Mathf.Clamp(lookAhead, 0.0001f, 0.9999f);
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween { if (t != null) t.paused = true; return t; }

        public static T Play<T>(this T t) where T : Tween { if (t != null) t.paused = false; return t; }

        public static void Kill(this Tween t, bool complete = false) { if (t != null) t.DoKill(complete); }

        public static void ForceInit(this Tween t) { if (t != null && !t.killed) t.Startup(); }

        public static Vector3 PathGetPoint(this Tween t, float pathPercentage)
        {
            if (t == null || t.killed) return Vector3.zero;
            t.Startup();
            return t.path != null ? t.path.GetPoint(pathPercentage) : Vector3.zero;
        }
    }
}
