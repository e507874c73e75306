/*
 * Shows the level-up alert by starting the configured level-up animation with the current level
 * and passing the completed callback through.
 */
using System;

namespace Zalvevex
{
	[Serializable]
    public class LevelUpAlert : Zalvevex.Common.Alert
    {

        public override void Show(Action completed)
        {
			SplashAnimation<int>.CreateAndStart<LevelUpAnimation>(ShrekinhioAlertManager.Instance.levelUpAnimation, ExperienceManager.Level, completed);
        }
	}
}
