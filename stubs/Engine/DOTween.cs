// Stand-in for DOTween, written for this project: only Transform.DOMoveZ with OnComplete, which the
// game's scripts call. The tween moves localPosition.z over the frames EngineHost runs and calls its
// callback once its duration has passed.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal TweenCallback onComplete;
    }

    public class Tweener : Tween { }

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
        public static Tweener DOMoveZ(this Transform target, float endValue, float duration)
        {
            var tween = new Tweener();
            float start = target.localPosition.z, elapsed = 0f;
            EngineHost.tweens.Add(() =>
            {
                if (!target) return false;
                elapsed += Time.deltaTime;
                var p = target.localPosition;
                p.z = duration > 0f ? Mathf.Lerp(start, endValue, elapsed / duration) : endValue;
                target.localPosition = p;
                if (elapsed + 1e-5f < duration) return true;
                tween.onComplete?.Invoke();
                return false;
            });
            return tween;
        }
    }
}
