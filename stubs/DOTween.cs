// A stand-in for DOTween: tweens and sequences that move, scale and fade over time, advanced each frame by a behaviour of its own.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    /// <summary>
    /// Only three eases here; real DOTween offers many more.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        OutBounce
    }

    public class Tween
    {
        internal float duration = 0.0f;
        internal float delay = 0.0f;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal bool relative = false;
        internal bool started = false;
        float elapsed = 0.0f;

        internal Tween()
        {
            TweenRunner.runner.tweens.Add(this);
        }

        public Tween SetRelative() { relative = true; return this; }
        public Tween SetDelay(float delay) { this.delay = delay; return this; }
        public Tween SetLoops(int loops) { this.loops = loops; return this; }
        public Tween SetEase(Ease ease) { this.ease = ease; return this; }

        internal virtual void start()
        {
        }

        // Sets the value for progress t (0 to 1) through the tween's own ease.
        internal virtual void apply(float t)
        {
        }

        // Returns true once the tween is complete.
        internal bool update(float deltaTime)
        {
            elapsed += deltaTime;
            if (elapsed < delay)
            {
                return false;
            }
            if (started == false)
            {
                started = true;
                start();
            }
            float time = elapsed - delay;
            bool complete = loops >= 0 && time >= duration * loops;
            apply(complete ? 1.0f : time % duration / duration);
            return complete;
        }

        internal static float evaluate(Ease ease, float t)
        {
            if (ease == Ease.OutQuad)
            {
                return t * (2.0f - t);
            }
            if (ease == Ease.Linear)
            {
                return t;
            }
            float[] starts = { 0.0f, 1.5f, 2.25f, 2.625f };
            float[] heights = { 0.0f, 0.75f, 0.9375f, 0.984375f };
            int bounce = t < 1.0f / 2.75f ? 0 : t < 2.0f / 2.75f ? 1 : t < 2.5f / 2.75f ? 2 : 3;
            t -= starts[bounce] / 2.75f;
            return 7.5625f * t * t + heights[bounce];
        }
    }

    public class Tweener : Tween
    {
        Func<Vector3> getter;
        Action<Vector3> setter;
        Vector3 from;
        Vector3 to;

        internal Tweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            this.getter = getter;
            this.setter = setter;
            to = endValue;
            this.duration = duration;
        }

        internal override void start()
        {
            from = getter();
            to = relative ? from + to : to;
        }

        internal override void apply(float t) => setter(from + (to - from) * evaluate(ease, t));
    }

    // Plays its tweens one after another.
    public class Sequence : Tween
    {
        List<Tween> tweens = new List<Tween>();

        internal Sequence() => ease = Ease.Linear;

        public Sequence Append(Tween tween)
        {
            TweenRunner.runner.tweens.Remove(tween);
            tweens.Add(tween);
            duration += tween.duration;
            return this;
        }

        public Sequence Play() => this;

        internal override void apply(float t)
        {
            float time = evaluate(ease, t) * duration;
            foreach (Tween tween in tweens)
            {
                if (tween.started == false)
                {
                    tween.started = true;
                    tween.start();
                }
                tween.apply(Math.Min(time / tween.duration, 1.0f));
                if (time < tween.duration)
                {
                    break;
                }
                time -= tween.duration;
            }
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform transform, Vector3 endValue, float duration) => new Tweener(() => transform.position, v => transform.position = v, endValue, duration);
        public static Tween DOLocalMove(this Transform transform, Vector3 endValue, float duration) => new Tweener(() => transform.localPosition, v => transform.localPosition = v, endValue, duration);
        public static Tween DOScale(this Transform transform, Vector3 endValue, float duration) => new Tweener(() => transform.localScale, v => transform.localScale = v, endValue, duration);

        public static Tween DOMoveY(this Transform transform, float endValue, float duration) => new Tweener(() => new Vector3(transform.position.y, 0.0f, 0.0f), v =>
        {
            Vector3 position = transform.position;
            position.y = v.x;
            transform.position = position;
        }, new Vector3(endValue, 0.0f, 0.0f), duration);

        public static Tween DOFade(this SpriteRenderer renderer, float endValue, float duration) => new Tweener(() => new Vector3(renderer.color.a, 0.0f, 0.0f), v =>
        {
            Color color = renderer.color;
            color.a = v.x;
            renderer.color = color;
        }, new Vector3(endValue, 0.0f, 0.0f), duration);
    }

    /// <summary>
    /// Unlike real DOTween, whose single runner is kept across scene loads, this stub finds or
    /// makes a runner in the loaded scene.
    /// </summary>
    class TweenRunner : MonoBehaviour
    {
        internal List<Tween> tweens = new List<Tween>();

        // The runner of the loaded scene, made with the scene's first tween.
        internal static TweenRunner runner => FindObjectsOfType<TweenRunner>().FirstOrDefault() ?? new GameObject("DOTween").AddComponent<TweenRunner>();

        void Update()
        {
            foreach (Tween tween in tweens.ToArray().Where(t => t.update(Time.deltaTime)))
            {
                tweens.Remove(tween);
            }
        }
    }
}
