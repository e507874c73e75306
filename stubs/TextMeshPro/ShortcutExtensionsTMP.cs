// Stand-in for DOTween's TextMeshPro shortcuts (DOTween Pro is not served here): DOColor on a TextMeshProUGUI.
using TMPro;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensionsTMPText
    {
        public static Tweener DOColor(this TextMeshProUGUI target, Color endValue, float duration)
        {
            var t = DOTween.To(() => target.color, x => target.color = x, endValue, duration);
            t.target = target;
            return t;
        }
    }
}
