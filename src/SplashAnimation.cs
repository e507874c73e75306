/*
 * Pooled splash screens, each driven by a TweenAnimation on the same object. CreateAndStart takes
 * an instance from the object pool, then calls Init, which fetches the TweenAnimation and sets its
 * start state. StartAnimation then runs it with Finish as completion. When the animation reports,
 * Finished calls the caller's callback and returns the object to the pool.
 */
using System;
using Zalvevex.Common;

namespace Zalvevex
{
    public class SplashAnimation<TData> : Base
    {
        protected Action _callback;

        protected TweenAnimation _animation;

        public virtual void Init(TData data)
        {
            _animation = GetComponent<TweenAnimation>();
            _animation.StartState();
        }

        public virtual void Finish()
        {
            Finished();
        }

        public virtual void StartAnimation(Action callback = null)
        {
            _callback = callback;

            _animation.StartAnimation(Finish);
        }

        protected virtual void Finished()
        {
            _callback?.Invoke();
            ObjectPoolManager.DestroyPooled(gameObjectCached);
        }

        public static T CreateAndStart<T>(T prefab, TData data, Action callback = null)
            where T : SplashAnimation<TData>
        {
            var animation = ObjectPoolManager.CreatePooled(prefab.gameObjectCached).GetComponent<T>();

            animation.Init(data);
            animation.StartAnimation(callback);

            return animation;
        }
    }

    /// <summary>
    /// Variant that writes the string into its description label when one is assigned.
    /// </summary>
    public class SplashAnimationString : SplashAnimation<String> 
    {
        public TMPro.TextMeshProUGUI descriptionLabel;
        
        public override void Init(String data)
        {
            base.Init(data);
            if (descriptionLabel != null)
            {
                descriptionLabel.text = data.ToString();
            }
        }
    }
}
