/*
 * Shows the reward for connecting to Facebook, built from GameConfig. It switches to the no-reward
 * state once the player has connected or when the reward is free. The label is computed on
 * injection and again every time PersistentStorage raises Loaded.
 */
using TMPro;
using Zalvevex.Common;
using UnityEngine;
using Zenject;

namespace Zalvevex.GUI {
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class ConnectFBRewardLabel : MonoBehaviour {
        public GameObject _withLabel;
        public GameObject _withoutLabel;

        [Inject]
        private FirstFbLoginService _firstLoginService;

        private TextMeshProUGUI _label;

        private Price _reward;
        [Inject]
        private void Inject(GameConfig gameConfig) {
            _reward = new Price() {coins = gameConfig.connectFbRewardConfig.softCurrency,
            gems = gameConfig.connectFbRewardConfig.hardCurrency};
            CacheLabel();
            SetLabel();
            PersistentStorage.Loaded.Add(SetLabel);
        }

        private void CacheLabel() {
            _label = GetComponent<TextMeshProUGUI>();
        }

        private void SetLabel() {
            if (_firstLoginService.HasAlreadyConnectedToFb() || _reward.IsFree) {
                SetLabelTextAndVisibility(string.Empty, false);
            } else {
                string text = GetRewardText();
                SetLabelTextAndVisibility(text);
            }
        }

        private string GetRewardText()
        {
            string text = null;
            // Coins take priority. With 50 coins and 5 gems the text is "+50" with a Coin sprite.
            // Gems, such as "+5" with a Diamond sprite, appear only when coins are 0 or less.
            bool hasCoins = _reward.coins > 0;
            if (hasCoins)
            {
                text = string.Format("+{0}<sprite name=\"Coin\">", _reward.coins);
            }
            else
            {
                text = string.Format("+{0}<sprite name=\"Diamond\">", _reward.gems);
            }

            return text;
        }
        private void SetLabelTextAndVisibility(string text, bool showRewardLabel=true) {
            _label.SetText(text);
            _withLabel.SetActive(showRewardLabel);
            _withoutLabel.SetActive(!showRewardLabel);
        }
    }
}
