// Stand-in for DOTween (DG.Tweening): a small replacement of the calls the game makes; tweens run on the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce
    }

    public enum LoopType
    {
        Restart, Yoyo, Incremental
    }

    /// <summary>A running tween. It reads its start value when it starts (after its delay), then
    /// moves towards its end value with its ease, one step per frame of the hidden runner.</summary>
    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool independentUpdate;
        internal TweenCallback onComplete;
        internal TweenCallback onStepComplete;
        internal Action begin;
        internal Action<float> apply;
        internal bool alive = true;
        float waited;
        float elapsed;
        int completedLoops;
        bool started;

        internal Tween()
        {
        }

        /// <summary>Stops the tween; with complete, it first jumps to its end value and calls OnComplete
        /// (a tween with infinite loops has no end and is only stopped).</summary>
        public void Kill(bool complete = false)
        {
            if (!alive)
            {
                return;
            }
            alive = false;
            if (complete && loops > 0)
            {
                Start();
                apply(Progress(loops - 1, 1f));
                onComplete?.Invoke();
            }
        }

        void Start()
        {
            if (!started)
            {
                started = true;
                begin();
            }
        }

        internal void Advance(float dt)
        {
            if (!started)
            {
                waited += dt;
                if (waited < delay)
                {
                    return;
                }
                dt = waited - delay;
                Start();
            }
            elapsed += dt;
            while (alive)
            {
                if (elapsed < duration)
                {
                    apply(Progress(completedLoops, elapsed / duration));
                    return;
                }
                apply(Progress(completedLoops, 1f));
                elapsed -= duration;
                completedLoops++;
                onStepComplete?.Invoke();
                if (!alive)
                {
                    return;
                }
                if (loops > 0 && completedLoops >= loops)
                {
                    alive = false;
                    onComplete?.Invoke();
                    return;
                }
                if (duration <= 0f)
                {
                    elapsed = 0f;
                    return;
                }
            }
        }

        /// <summary>Where loop number <paramref name="loop"/> is at time fraction t: 0 = start value, 1 = end value.</summary>
        float Progress(int loop, float t)
        {
            switch (loopType)
            {
                case LoopType.Yoyo:
                    return loop % 2 == 1 ? Easing.Evaluate(ease, 1f - t) : Easing.Evaluate(ease, t);
                case LoopType.Incremental:
                    return loop + Easing.Evaluate(ease, t);
                default:
                    return Easing.Evaluate(ease, t);
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener()
        {
        }
    }

    /// <summary>Chained settings (DOTween's TweenSettingsExtensions).</summary>
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStepComplete = action;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>Number of cycles; -1 loops forever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(1, loops);
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loopType = loopType;
            return t.SetLoops(loops);
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>With true the tween runs on unscaled time (ignores Time.timeScale).</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.independentUpdate = isIndependentUpdate;
            return t;
        }
    }

    /// <summary>The DO... shortcuts on engine objects.</summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.position, v => target.position = v, endValue, duration, Lerp);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, Lerp);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(x, p.y, p.z);
            }, endValue, duration, Lerp);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(p.x, y, p.z);
            }, endValue, duration, Lerp);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>Turns localEulerAngles to endValue, each axis the short way round.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration,
                (a, b, p) => new Vector3(a.x + ShortAngle(a.x, b.x) * p, a.y + ShortAngle(a.y, b.y) * p, a.z + ShortAngle(a.z, b.z) * p));
        }

        /// <summary>Shakes localPosition: about vibrato random offsets a second, up to strength, fading out,
        /// each turned from the opposite of the last by up to randomness degrees; ends where it began.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f)
        {
            Tweener tween = new Tweener { target = target, duration = duration, ease = Ease.Linear };
            Vector3 origin = Vector3.zero;
            Vector3[] points = null;
            tween.begin = () =>
            {
                origin = target.localPosition;
                int n = Math.Max(2, (int)Math.Round(vibrato * duration));
                points = new Vector3[n + 1];
                points[0] = points[n] = Vector3.zero;
                Vector3 dir = RandomUnit();
                float turn = randomness / 90f;
                for (int i = 1; i < n; i++)
                {
                    Vector3 r = RandomUnit();
                    dir = Normalized(new Vector3(-dir.x + r.x * turn, -dir.y + r.y * turn, -dir.z + r.z * turn));
                    float size = strength * (1f - (float)(i - 1) / n);
                    points[i] = new Vector3(dir.x * size, dir.y * size, dir.z * size);
                }
            };
            tween.apply = p =>
            {
                int n = points.Length - 1;
                float f = p * n;
                int i = Math.Min((int)f, n - 1);
                Vector3 offset = Lerp(points[i], points[i + 1], f - i);
                target.localPosition = new Vector3(origin.x + offset.x, origin.y + offset.y, origin.z + offset.z);
            };
            return TweenRunner.Add(tween);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return To(target, () => target.color, c => target.color = c, endValue, duration,
                (a, b, p) => new Color(Lerp(a.r, b.r, p), Lerp(a.g, b.g, p), Lerp(a.b, b.b, p), Lerp(a.a, b.a, p)));
        }

        /// <summary>Tweens only the alpha of the graphic's color.</summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return To(target, () => target.color.a, a =>
            {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, a);
            }, endValue, duration, Lerp);
        }

        /// <summary>Stops the tweens whose target is this object (with complete, they first jump to their end);
        /// returns how many were stopped.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenRunner.Kill(target, complete);
        }

        static Tweener To<T>(object target, Func<T> get, Action<T> set, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            Tweener tween = new Tweener { target = target, duration = duration };
            T start = default(T);
            tween.begin = () => start = get();
            tween.apply = p => set(p == 1f ? endValue : lerp(start, endValue, p));
            return TweenRunner.Add(tween);
        }

        static float Lerp(float a, float b, float p)
        {
            return a + (b - a) * p;
        }

        static Vector3 Lerp(Vector3 a, Vector3 b, float p)
        {
            return new Vector3(Lerp(a.x, b.x, p), Lerp(a.y, b.y, p), Lerp(a.z, b.z, p));
        }

        static float ShortAngle(float from, float to)
        {
            float d = (to - from) % 360f;
            return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
        }

        static Vector3 RandomUnit()
        {
            Vector3 v = Normalized(new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)));
            return v.x == 0f && v.y == 0f && v.z == 0f ? new Vector3(1f, 0f, 0f) : v;
        }

        static Vector3 Normalized(Vector3 v)
        {
            float m = (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
            return m < 1e-5f ? Vector3.zero : new Vector3(v.x / m, v.y / m, v.z / m);
        }
    }

    /// <summary>The ease curves (Robert Penner's equations): fraction of time in, fraction of the way out.</summary>
    static class Easing
    {
        const float Back = 1.70158f;
        const float HalfPi = (float)(Math.PI / 2);

        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f)
            {
                return 0f;
            }
            if (t >= 1f)
            {
                return 1f;
            }
            float u = t - 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * HalfPi);
                case Ease.OutSine: return (float)Math.Sin(t * HalfPi);
                case Ease.InOutSine: return 0.5f * (1f - (float)Math.Cos(t * Math.PI));
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * u * u;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f + u * u * u;
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f + 4f * u * u * u;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1f - u * u * u * u;
                case Ease.InOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - 8f * u * u * u * u;
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: return 1f + u * u * u * u * u;
                case Ease.InOutQuint: return t < 0.5f ? 16f * t * t * t * t * t : 1f + 16f * u * u * u * u * u;
                case Ease.InExpo: return (float)Math.Pow(2, 10 * u);
                case Ease.OutExpo: return 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo: return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1f - 0.5f * (float)Math.Pow(2, 10 - 20 * t);
                case Ease.InCirc: return 1f - (float)Math.Sqrt(1f - t * t);
                case Ease.OutCirc: return (float)Math.Sqrt(1f - u * u);
                case Ease.InOutCirc:
                    return t < 0.5f ? 0.5f * (1f - (float)Math.Sqrt(1f - 4f * t * t)) : 0.5f * (1f + (float)Math.Sqrt(1f - 4f * u * u));
                case Ease.InElastic: return -(float)(Math.Pow(2, 10 * u) * Math.Sin((10 * t - 10.75) * 2 * Math.PI / 3));
                case Ease.OutElastic: return 1f + (float)(Math.Pow(2, -10 * t) * Math.Sin((10 * t - 0.75) * 2 * Math.PI / 3));
                case Ease.InOutElastic:
                    double w = Math.Sin((20 * t - 11.125) * 2 * Math.PI / 4.5);
                    return t < 0.5f ? -0.5f * (float)(Math.Pow(2, 20 * t - 10) * w) : 1f + 0.5f * (float)(Math.Pow(2, 10 - 20 * t) * w);
                case Ease.InBack: return t * t * ((Back + 1f) * t - Back);
                case Ease.OutBack: return 1f + u * u * ((Back + 1f) * u + Back);
                case Ease.InOutBack:
                    const float b = Back * 1.525f;
                    return t < 0.5f ? 2f * t * t * ((b + 1f) * 2f * t - b) : 1f + 2f * u * u * ((b + 1f) * 2f * u + b);
                case Ease.InBounce: return 1f - OutBounce(1f - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce: return t < 0.5f ? 0.5f * (1f - OutBounce(1f - 2f * t)) : 0.5f * (1f + OutBounce(2f * t - 1f));
                default: return t * (2f - t);
            }
        }

        static float OutBounce(float t)
        {
            const float k = 7.5625f;
            if (t < 1f / 2.75f)
            {
                return k * t * t;
            }
            if (t < 2f / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return k * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return k * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return k * t * t + 0.984375f;
        }
    }

    /// <summary>The hidden runner: a MonoBehaviour on an object kept across scene loads (made again if it was
    /// destroyed) whose Update advances every live tween by the frame's scaled or unscaled time.</summary>
    sealed class TweenRunner : MonoBehaviour
    {
        static TweenRunner instance;
        readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Add(Tweener tween)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            instance.tweens.Add(tween);
            return tween;
        }

        internal static int Kill(object target, bool complete)
        {
            if (instance == null)
            {
                return 0;
            }
            int killed = 0;
            foreach (Tween t in instance.tweens.ToArray())
            {
                if (t.alive && ReferenceEquals(t.target, target))
                {
                    t.Kill(complete);
                    killed++;
                }
            }
            instance.tweens.RemoveAll(t => !t.alive);
            return killed;
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.alive && t.target is UnityEngine.Object o && o == null)
                {
                    t.alive = false;
                }
                if (t.alive)
                {
                    t.Advance(t.independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
            }
            tweens.RemoveAll(t => !t.alive);
        }
    }
}
