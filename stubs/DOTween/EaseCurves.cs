// Stand-in for DOTween's ease functions (DOTween is not served here): maps linear progress 0..1 to eased progress.
using System;

namespace DG.Tweening
{
    internal static class EaseCurves
    {
        private const float Back = 1.70158f;

        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1f) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InCubic: return t * t * t;
                case Ease.OutQuart: return 1f - (float)Math.Pow(1f - t, 4);
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.OutElastic:
                    if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                    return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
                case Ease.OutBack:
                    return 1f + (Back + 1f) * (float)Math.Pow(t - 1f, 3) + Back * (t - 1f) * (t - 1f);
                case Ease.InOutBack:
                    const float b = Back * 1.525f;
                    return t < 0.5f
                        ? (2 * t) * (2 * t) * ((b + 1) * 2 * t - b) / 2
                        : ((2 * t - 2) * (2 * t - 2) * ((b + 1) * (2 * t - 2) + b) + 2) / 2;
                case Ease.OutBounce: return Bounce(t);
                // Any ease not listed here, such as InOutQuad or OutCubic, gives linear progress
                // in this stub, unlike DOTween, which applies that ease's own curve.
                default: return t;
            }
        }

        private static float Bounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
