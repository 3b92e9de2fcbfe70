// Stands in for the DOTween plug-in's core (DG.Tweening): DOTween.To/Sequence, Tween, Tweener,
// Sequence, the settings extensions and the enums src names. Tweens run on simulated time:
// every UnityEngine.Host.OnFrame advances them by Time.deltaTime; Host.OnReset drops them all.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, OutCirc, OutBack }
    public enum LoopType { Restart, Yoyo }
    public enum PathType { Linear }
    public enum PathMode { Full3D }
    public enum RotateMode { Fast, FastBeyond360 }

    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();

        static DOTween()
        {
            Host.OnFrame += Update;
            Host.OnReset += active.Clear;
        }

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return new Tweener(null, duration, null, e => setter(startValue + (endValue - startValue) * e));
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        internal static void Add(Tween t)
        {
            active.Add(t);
        }

        internal static void Remove(Tween t)
        {
            active.Remove(t);
        }

        static void Update()
        {
            foreach (Tween t in active.ToArray())
            {
                t.elapsed += Time.deltaTime;
                if (!t.Goto(t.elapsed))
                {
                    active.Remove(t);
                }
                else if (t.elapsed >= t.FullDuration)
                {
                    active.Remove(t);
                    t.Complete();
                }
            }
        }

        // As DOTween's safe mode: an error inside a tween is reported (Host.Errors) and stops that tween only.
        internal static bool Run(Action action)
        {
            return Host.Call(() =>
            {
                action();
                return true;
            }, "DOTween") != null;
        }
    }

    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal float elapsed;
        internal bool completed;

        protected Tween()
        {
            DOTween.Add(this);
        }

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        // Renders the tween at position pos (seconds from its start, loops included).
        // False when its target is gone: the tween stops.
        internal bool Goto(float pos)
        {
            if (!Alive())
            {
                return false;
            }
            float local = duration;
            int loop = loops - 1;
            if (pos < FullDuration && duration > 0)
            {
                loop = (int)(pos / duration);
                local = pos - loop * duration;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                local = duration - local;
            }
            Render(local);
            return true;
        }

        internal void Complete()
        {
            completed = true;
            if (onComplete != null)
            {
                DOTween.Run(() => onComplete());
            }
        }

        internal abstract bool Alive();

        internal abstract void Render(float local);
    }

    public class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly Action startup;
        readonly Action<float> apply;
        bool started;
        bool broken;

        // apply gets the eased fraction (0 = start, 1 = end; may overshoot). startup reads the
        // start values the first time the tween renders, as DOTween does.
        internal Tweener(UnityEngine.Object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
        }

        internal override bool Alive()
        {
            return !broken && ((object)target == null || target != null);
        }

        internal override void Render(float local)
        {
            if (!started)
            {
                started = true;
                startup?.Invoke();
            }
            float e = Eased(ease, duration > 0 ? local / duration : 1f);
            broken = !DOTween.Run(() => apply(e));
        }

        static float Eased(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InQuad:
                    return t * t;
                case Ease.InOutQuad:
                    return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
                case Ease.OutCirc:
                    return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.OutBack:
                    const float s = 1.70158f;
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                default:
                    return -t * (t - 2);
            }
        }
    }

    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.Remove(t);
            items.Add(new KeyValuePair<float, Tween>(atPosition, t));
            duration = Math.Max(duration, atPosition + t.FullDuration);
            return this;
        }

        internal override bool Alive()
        {
            return true;
        }

        /// <summary>
        /// The sequence's own ease is never applied here, because each child gets the raw local
        /// time; DOTween instead eases the whole sequence's timeline when SetEase is called on it.
        /// </summary>
        internal override void Render(float local)
        {
            foreach (KeyValuePair<float, Tween> item in items)
            {
                Tween t = item.Value;
                // A child that has completed is skipped from then on, so a sequence set to loop
                // does not replay its children after the first loop. DOTween, by contrast, rewinds
                // and replays the children on each loop.
                if (local < item.Key || t.completed || !t.Goto(local - item.Key))
                {
                    continue;
                }
                if (local - item.Key >= t.FullDuration)
                {
                    t.Complete();
                }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
