/*
 * Splash animation for an award pack. After Init, its button stays unclickable for _buttonLockTime
 * seconds. When the animation finishes, it runs the callback and returns its object to the pool
 * after _destroyDelay seconds.
 */
using Zalvevex.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex
{
    public class AwardsPackAnimation : SplashAnimationString
    {
        [SerializeField]
        protected float _destroyDelay;

        [SerializeField]
        protected Button _button;

        [SerializeField]
        protected float _buttonLockTime = 0.5f;

        public override void Init(string data)
        {
            base.Init(data);
            _button.interactable = false;
            Timer.InvokeDelayed(_buttonLockTime, () => _button.interactable = true);
        }

        protected override void Finished()
        {
            if (_callback != null)
            {
                _callback();
            }

            Timer.InvokeDelayed(_destroyDelay, () => ObjectPoolManager.DestroyPooled(gameObjectCached));
        }
    }
}
