// Stand-in for DOTween (DG.Tweening): own code written from the game's callers. Tweens move
// transforms over game time on the frame loop, then run OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Starts on the frame after it is made, from the target's values then; OutQuad easing.
    /// A tween whose target was destroyed is dropped.
    /// </summary>
    public abstract class Tween
    {
        internal Transform target;
        internal float duration;
        internal float elapsed;
        internal int frame;
        internal bool started;
        internal Action start;
        internal Action<float> update;
        internal TweenCallback onComplete;
    }

    public sealed class Tweener : Tween { }

    public sealed class Sequence : Tween { }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T tween, Transform target, float duration, Action start, Action<float> update) where T : Tween
        {
            tween.target = target;
            tween.duration = duration;
            tween.frame = Time.frameCount;
            tween.start = start;
            tween.update = update;
            tweens.Add(tween);
            return tween;
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.frame >= Time.frameCount || !tweens.Contains(t))
                {
                    continue;
                }
                if (t.target == null)
                {
                    tweens.Remove(t);
                    continue;
                }
                if (!t.started)
                {
                    t.started = true;
                    t.start();
                }
                t.elapsed += deltaTime;
                float p = t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration);
                t.update(p);
                if (p >= 1)
                {
                    tweens.Remove(t);
                    if (t.onComplete != null)
                    {
                        try
                        {
                            t.onComplete();
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                        }
                    }
                }
            }
        }

        internal static float OutQuad(float p) { return -p * (p - 2); }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The snapping argument is ignored in this stub, unlike DOTween, where true rounds the
        /// moved values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(new Tweener(), target, duration, () => from = target.position,
                p => target.position = from + (endValue - from) * DOTween.OutQuad(p));
        }

        /// <summary>
        /// Here too snapping is ignored, whereas DOTween would round the x value to a whole number
        /// when it is true.
        /// </summary>
        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return DOTween.Add(new Tweener(), target, duration, () => from = target.position.x, p =>
            {
                Vector3 position = target.position;
                position.x = from + (endValue - from) * DOTween.OutQuad(p);
                target.position = position;
            });
        }

        /// <summary>
        /// Moves linearly to endValue while y rises and falls jumpPower above that line numJumps
        /// times (OutQuad up, InQuad down).
        /// </summary>
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(new Sequence(), target, duration, () => from = target.position, p =>
            {
                float f = p * numJumps % 1;
                if (p >= 1)
                {
                    f = 0;
                }
                float rise = f < 0.5f ? DOTween.OutQuad(f * 2) : 1 - (f - 0.5f) * 2 * ((f - 0.5f) * 2);
                target.position = from + (endValue - from) * p + new Vector3(0, jumpPower * rise, 0);
            });
        }
    }

    /// <summary>
    /// A tween set up in the inspector; the stand-in's holds none, so playing it changes nothing.
    /// </summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public void DORestart()
        {
        }

        /// <summary>
        /// This stub has an empty body, so no tweens with the given id are played, unlike DOTween,
        /// which plays every tween on the object with that id.
        /// </summary>
        public void DOPlayAllById(string id)
        {
        }
    }
}
