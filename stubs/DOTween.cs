// Stand-in for DOTween (DG.Tweening; not its code): a tween moves its target from where it is to
// the end value over its duration in game time, driven by the engine's frames, lands exactly on
// the end value and then calls OnComplete. DOKill stops a target's tweens without completing them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal static readonly List<Tween> running = new List<Tween>();
        internal readonly Component target;
        readonly float duration;
        readonly Func<Action<float>> setup;
        Action<float> apply;
        float elapsed;
        internal TweenCallback onComplete;
        internal bool killed;

        internal Tween(Component target, float duration, Func<Action<float>> setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
            running.Add(this);
        }

        /// <summary>Takes the start value from the target, once.</summary>
        internal void Init()
        {
            if (apply == null) apply = setup();
        }

        internal static void UpdateAll(float deltaTime)
        {
            foreach (var t in running.ToArray())
            {
                if (t.killed || t.target == null) { t.killed = true; continue; }
                t.Init();
                t.elapsed += deltaTime;
                // Progress here is linear in elapsed / duration; DOTween's default ease is
                // OutQuad, so a real tween runs ahead of this one midway.
                if (t.elapsed < t.duration) { t.apply(t.elapsed / t.duration); continue; }
                t.apply(1);
                t.killed = true;
                if (t.onComplete != null) Engine.Run(() => t.onComplete());
            }
            running.RemoveAll(t => t.killed);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, float endValue, float duration) =>
            new Tween(target, duration, () =>
            {
                var from = target.localScale;
                return t => target.localScale = Vector3.Lerp(from, new Vector3(endValue, endValue, endValue), t);
            });

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            new Tween(target, duration, () =>
            {
                var from = target.localPosition;
                return t => target.localPosition = Vector3.Lerp(from, endValue, t);
            });

        public static Tween DOColor(this Image target, Color endValue, float duration) =>
            new Tween(target, duration, () =>
            {
                var from = target.color;
                return t => target.color = Color.Lerp(from, endValue, t);
            });

        /// <summary>
        /// complete is ignored: tweens stop in place and OnComplete never runs, whereas DOTween
        /// with complete true sends them to their end values and fires OnComplete.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            var killed = Tween.running.FindAll(t => !t.killed && ReferenceEquals(t.target, target));
            killed.ForEach(t => t.killed = true);
            return killed.Count;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }

        public static T ForceInit<T>(this T tween) where T : Tween
        {
            tween.Init();
            return tween;
        }
    }
}
