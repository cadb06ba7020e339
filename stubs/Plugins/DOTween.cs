// Stand-in for DOTween (DG.Tweening): a small replacement of the calls the game makes; tweens run on the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// A running tween. It reads its start value on its first frame, then moves towards its end
    /// value, one step per frame of the hidden runner, and reaches it exactly after its duration.
    /// </summary>
    public sealed class Tweener
    {
        internal object target;
        internal float duration;
        internal TweenCallback onComplete;
        internal TweenCallback onStepComplete;
        internal Action begin;
        internal Action<float> apply;
        internal bool alive = true;
        float elapsed;
        bool started;

        internal Tweener()
        {
        }

        /// <summary>
        /// Stops the tween; with complete, it first jumps to its end value and calls OnComplete.
        /// </summary>
        internal void Kill(bool complete)
        {
            if (!alive)
            {
                return;
            }
            alive = false;
            if (complete)
            {
                Start();
                apply(1f);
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
            Start();
            elapsed += dt;
            if (elapsed < duration)
            {
                apply(elapsed / duration);
                return;
            }
            apply(1f);
            onStepComplete?.Invoke();
            if (!alive)
            {
                return;
            }
            alive = false;
            onComplete?.Invoke();
        }
    }

    /// <summary>
    /// Chained settings (DOTween's TweenSettingsExtensions).
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static Tweener OnComplete(this Tweener t, TweenCallback action)
        {
            t.onComplete = action;
            return t;
        }

        public static Tweener OnStepComplete(this Tweener t, TweenCallback action)
        {
            t.onStepComplete = action;
            return t;
        }
    }

    /// <summary>
    /// The DO... shortcuts on engine objects.
    /// </summary>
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

        /// <summary>
        /// Shakes localPosition (evenly in time): about vibrato random offsets a second, up to strength,
        /// fading out, each turned from the opposite of the last by up to randomness degrees; ends where it began.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f)
        {
            // Unlike DOTween's DOShakePosition, this takes no snapping or fadeOut arguments. It
            // always fades out, which matches DOTween's default.
            Tweener tween = new Tweener { target = target, duration = duration };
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
            tween.apply = t =>
            {
                int n = points.Length - 1;
                float f = t * n;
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

        /// <summary>
        /// Stops the tweens whose target is this object (with complete, they first jump to their end);
        /// returns how many were stopped.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenRunner.Kill(target, complete);
        }

        /// <summary>
        /// A tween from the value at its start to endValue with DOTween's default ease, OutQuad.
        /// </summary>
        static Tweener To<T>(object target, Func<T> get, Action<T> set, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            Tweener tween = new Tweener { target = target, duration = duration };
            T start = default(T);
            tween.begin = () => start = get();
            tween.apply = t => set(t >= 1f ? endValue : lerp(start, endValue, t * (2f - t)));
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

    /// <summary>
    /// The hidden runner: a MonoBehaviour on an object kept across scene loads (made again if it was
    /// destroyed) whose Update advances every live tween by Time.deltaTime and drops those whose target was destroyed.
    /// </summary>
    sealed class TweenRunner : MonoBehaviour
    {
        static TweenRunner instance;
        List<Tweener> tweens = new List<Tweener>();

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
            foreach (Tweener t in instance.tweens.ToArray())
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
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.alive && t.target is UnityEngine.Object o && o == null)
                {
                    t.alive = false;
                }
                if (t.alive)
                {
                    t.Advance(Time.deltaTime);
                }
            }
            tweens.RemoveAll(t => !t.alive);
        }
    }
}
