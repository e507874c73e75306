/*
 * Best-score badge that registers itself as a UI entity when injected. It is made visible only
 * when RefreshBestScoreLabelSystem reports a highscore.
 */
using Zalvevex.Common;
using TMPro;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.Endless.UI.ResultScreen.PlayerScore
{
    public class BestScoreLabel : Base, IBestScoreDisplay
    {
        [Inject]
        public void Init(Contexts contexts)
        {
            var element = contexts.ui.CreateEntity();
            element.AddBestScoreDisplay(this);
        }

        public void Refresh(bool isHighscore)
        {
            gameObjectCached.SetActive(isHighscore);
        }
    }
}
