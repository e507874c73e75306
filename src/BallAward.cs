/*
 * An award that cannot be doubled; its base is given false. It shows the single-award splash, its
 * Double does nothing, and its text is its localized description.
 */
using System;

namespace Zalvevex
{
    [Serializable]
    public class BallAward : Award
    {
        public BallAward(string reason)
            : base(reason, false)
        {            
        }

        public override void Show(System.Action callback = null)
        {
            SplashAnimation<Award>.CreateAndStart<OneAwardAnimation>(ShrekinhioAlertManager.Instance.oneAwardAnimationPrefab,
                this,
                callback);
        }

        public override void Double()
        {
        }
        
        public override string ToString()
        {
            return LocalizedDescription;
        }

        /// <summary>
        /// Formatting with no arguments turns doubled braces into single ones and otherwise leaves
        /// the text as it is.
        /// </summary>
        public override string LocalizedDescription => string.Format(base.LocalizedDescription);
    }
}
