// Stand-in for DOTween (DG.Tweening), which no registry serves: each tween the game calls sets its end
// value at once instead of easing towards it.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public class Tweener { }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            target.localScale = endValue;
            return new Tweener();
        }

        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            target.localPosition += byValue;
            return new Tweener();
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            target.color = endValue;
            return new Tweener();
        }
    }
}
