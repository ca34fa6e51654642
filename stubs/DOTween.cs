// Stand-in for DOTween (DG.Tweening), written from the game's calls: tweens that move their values
// over the frames Engine.Tick runs (linear ease), sequences, delays, loops, ids and kills.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);
    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal float duration, delay, time, percent;
        internal int loops = 1;
        internal LoopType loopType;
        internal object target, id;
        internal Func<Action<float>> setup;
        internal Action<float> apply;
        internal TweenCallback onComplete;
        internal bool killed, complete;

        internal virtual float FullDuration => delay + (loops < 0 ? float.PositiveInfinity : duration * loops);

        /// <summary>Moves the tween to `t` seconds after its start; it captures its start values once its delay is over.</summary>
        internal virtual void Goto(float t)
        {
            time = t;
            if (killed || complete || t < delay) return;
            apply ??= setup?.Invoke() ?? (_ => { });
            float played = t - delay;
            bool done = t >= FullDuration;
            float p;
            if (done) p = loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : 1;
            else
            {
                int loop = duration > 0 ? (int)(played / duration) : 0;
                p = duration > 0 ? played / duration - loop : 1;
                if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1 - p;
            }
            percent = done ? 1 : Mathf.Clamp01(played / (FullDuration - delay));
            apply(p);
            if (done && !killed)
            {
                complete = true;
                onComplete?.Invoke();
            }
        }
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        internal float lastStart;

        /// <summary>
        /// Loops set on a sequence do not replay its children here. They get the time since their
        /// start without wrapping, and FullDuration leaves loops out, whereas in DOTween a looped
        /// sequence replays them.
        /// </summary>
        internal override float FullDuration => delay + duration;

        internal override void Goto(float t)
        {
            if (!killed && t >= delay)
                foreach (var (at, tween) in items.ToArray())
                    if (t - delay >= at) tween.Goto(t - delay - at);
            base.Goto(t);
        }

        internal Sequence Add(Tween tween, float at)
        {
            DOTween.tweens.Remove(tween);
            items.Add((at, tween));
            lastStart = at;
            duration = Math.Max(duration, at + tween.FullDuration);
            return this;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            tweens.Add(tween);
            return tween;
        }

        internal static Tween To(object target, float duration, Func<Action<float>> setup) =>
            Add(new Tween { target = target, duration = duration, setup = setup });

        internal static void Step(float deltaTime)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.target is UnityEngine.Object o && o == null) t.killed = true;
                else t.Goto(t.time + deltaTime);
                if (t.killed || t.complete) tweens.Remove(t);
            }
        }

        internal static void Clear() => tweens.Clear();

        public static Sequence Sequence() => Add(new Sequence());

        /// <summary>Kills the running tweens whose id or target is targetOrId.</summary>
        public static int Kill(object targetOrId)
        {
            var hit = tweens.Where(t => Equals(t.target, targetOrId) || Equals(t.id, targetOrId)).ToList();
            foreach (var t in hit) t.Kill();
            return hit.Count;
        }
    }

    public static class DOVirtual
    {
        public static Tween Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate) =>
            DOTween.To(null, duration, () => p => onVirtualUpdate(from + (to - from) * p));

        public static Tween DelayedCall(float delay, TweenCallback callback) =>
            DOTween.To(null, 0, null).SetDelay(delay).OnComplete(callback);
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t) => s.Add(t, s.duration);
        public static Sequence Join(this Sequence s, Tween t) => s.Add(t, s.lastStart);
        public static Sequence AppendInterval(this Sequence s, float interval) => s.Add(new Tween { duration = interval }, s.duration);
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t.killed) return;
            if (complete) t.Goto(t.FullDuration);
            t.killed = true;
            if (t is Sequence s) foreach (var item in s.items) item.tween.killed = true;
            DOTween.tweens.Remove(t);
        }

        /// <summary>
        /// includeLoops is ignored here: this always gives the share of the whole run. DOTween
        /// gives the share of the current loop when includeLoops is false.
        /// </summary>
        public static float ElapsedPercentage(this Tween t, bool includeLoops = true) => t.percent;
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// complete is ignored here, so the tweens are only killed. DOTween first moves them to
        /// their end values when complete is true.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target);

        public static Tween DOScale(this Transform t, Vector3 end, float duration) =>
            DOTween.To(t, duration, () => { var start = t.localScale; return p => t.localScale = Vector3.Lerp(start, end, p); });

        public static Tween DOMove(this Transform t, Vector3 end, float duration) =>
            DOTween.To(t, duration, () => { var start = t.position; return p => t.position = Vector3.Lerp(start, end, p); });

        public static Tween DOLocalMove(this Transform t, Vector3 end, float duration) =>
            DOTween.To(t, duration, () => { var start = t.localPosition; return p => t.localPosition = Vector3.Lerp(start, end, p); });

        public static Tween DOFade(this CanvasGroup g, float end, float duration) =>
            DOTween.To(g, duration, () => { var start = g.alpha; return p => g.alpha = Mathf.Lerp(start, end, p); });

        public static Tween DOFillAmount(this Image image, float end, float duration) =>
            DOTween.To(image, duration, () => { var start = image.fillAmount; return p => image.fillAmount = Mathf.Lerp(start, end, p); });
    }
}
