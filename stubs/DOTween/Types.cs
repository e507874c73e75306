// Stand-in for DOTween's enums and delegates (DOTween is not served here).
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear, OutSine, InOutSine, InQuad, OutQuad, InCubic, OutQuart, OutExpo, OutElastic,
        OutBack, InOutBack, OutBounce
    }

    public enum LoopType { Restart, Yoyo }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins.Options
{
    // Only here so `using DG.Tweening.Plugins.Options;` has a namespace to name.
    public struct FloatOptions
    {
        public bool snapping;
    }
}
