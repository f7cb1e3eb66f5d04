// Stand-in for DOTween (DG.Tweening): DOLocalMove moves a transform's local position to the end value over the
// duration, frame by frame.
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener { }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localPosition;
            float elapsed = 0;
            Engine.tweens.Add(() =>
            {
                if (!target) return false;
                elapsed += Time.deltaTime;
                target.localPosition = Vector3.Lerp(start, endValue, duration > 0 ? elapsed / duration : 1);
                return elapsed < duration;
            });
            return new Tweener();
        }
    }
}
