// Stand-in for DOTween's shortcut extensions (DOTween is not served here): DOScale, DOFade… tween the Unity member
// they name (localScale, alpha, color, fillAmount…) through DOTween.To.
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static Tweener On(Tweener t, object target)
        {
            t.target = target;
            return t;
        }

        private static Tweener ToVector3(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration,
            Func<Vector3, Vector3, float, Vector3> lerp)
        {
            return TweenManager.Add(new ValueTweener<Vector3>(getter, setter, endValue, duration, lerp));
        }

        private static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * t;
        }

        // Per axis, the short way round.
        private static Vector3 LerpAngles(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + Delta(a.x, b.x) * t, a.y + Delta(a.y, b.y) * t, a.z + Delta(a.z, b.z) * t);
        }

        private static float Delta(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return On(ToVector3(() => target.localScale, x => target.localScale = x, new Vector3(endValue, endValue, endValue),
                duration, Lerp), target);
        }

        /// <summary>
        /// The snapping argument is ignored in this stub, so positions are never rounded, unlike
        /// DOTween, which snaps the tweened values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return On(ToVector3(() => target.position, x => target.position = x, endValue, duration, Lerp), target);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return On(ToVector3(() => target.eulerAngles, x => target.rotation = Quaternion.Euler(x), endValue, duration,
                LerpAngles), target);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return On(ToVector3(() => target.localEulerAngles, x => target.localRotation = Quaternion.Euler(x), endValue,
                duration, LerpAngles), target);
        }

        // Swings the scale by punch and back, vibrato times, dying out to the start scale.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10,
            float elasticity = 1f)
        {
            var t = ToVector3(() => target.localScale, x => target.localScale = x, punch, duration, (start, p, k) =>
            {
                float wave = (float)Math.Sin(k * Math.PI * (vibrato + 1));
                if (wave < 0f) wave *= Mathf.Clamp01(elasticity);
                return start + p * (wave * (1f - k));
            });
            t.ease = Ease.Linear;
            return On(t, target);
        }

        // Moves the local position through vibrato random points around its start, the last one the start itself.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10,
            float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            // The snapping argument is ignored in this stub, unlike DOTween, which rounds the
            // shaken position to whole numbers when it is true.
            int points = Math.Max(1, vibrato);
            var offsets = new Vector3[points];
            float angle = UnityEngine.Random.Range(0f, 360f);
            for (int i = 0; i < points - 1; i++)
            {
                angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
                float radians = angle * Mathf.Deg2Rad;
                float size = fadeOut ? strength * (points - i) / points : strength;
                offsets[i] = new Vector3((float)Math.Cos(radians) * size, (float)Math.Sin(radians) * size, 0f);
            }
            var t = ToVector3(() => target.localPosition, x => target.localPosition = x, Vector3.zero, duration, (start, unused, k) =>
            {
                float at = k * points;
                int i = Math.Min((int)at, points - 1);
                var offset = Lerp(i == 0 ? Vector3.zero : offsets[i - 1], offsets[i], at - i);
                return k >= 1f ? start : start + offset;
            });
            t.ease = Ease.Linear;
            return On(t, target);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            // The snapping argument is ignored in this stub, so the y value is never rounded,
            // unlike DOTween, which snaps it to whole numbers when snapping is true.
            return On(DOTween.To(() => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y),
                endValue, duration), target);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return On(DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration), target);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return On(DOTween.To(() => target.color.a, x =>
            {
                var c = target.color;
                c.a = x;
                target.color = c;
            }, endValue, duration), target);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return On(DOTween.To(() => target.fillAmount, x => target.fillAmount = x, endValue, duration), target);
        }

        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            return On(DOTween.To(() => target.GetFloat(property), x => target.SetFloat(property, x), endValue, duration), target);
        }

        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false)
        {
            return On(DOTween.To(() => target.value, x => target.value = snapping ? (float)Math.Round(x) : x, endValue, duration),
                target);
        }
    }
}
