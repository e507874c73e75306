/*
 * The locked join-team panel states the required level and shakes when tapped. On injection it
 * registers as the UI entity that ShowJoinTeamLockedButtonSystem opens and closes. It also fills
 * the description and refills it on each language change, then builds a paused tween that each
 * click restarts. Open and Close change only the CanvasGroup's alpha and raycast blocking, so the
 * object stays active while hidden.
 */
using DG.Tweening;
using Zalvevex.Common;
using Entitas;
using System;
using Zalvevex.Common.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.Matches.Ui
{
    public class JoinTeamLockedButtonFrame : MonoBehaviour, IView, IPanelView
    {
        /// <summary>
        /// The localization key for the description text. The localized string is used as a format
        /// string.
        /// </summary>
        private const string REACH_LV_TO_PARTICIPATE_IN_LEAGUE = "reach_lv_to_participate_in_league";
        
        public Transform _icon;
        public TextMeshProUGUI _levelValue;
        public TextMeshProUGUI _levelDescription;

        private Button _button;
        private Sequence _seq;
        private LockSocialPanelConfig _config;
        private CanvasGroup _canvasGroup;

        [Inject]
        void Inject(Contexts contexts, GameConfig config)
        {
            // A CanvasGroup and a Button must sit on this same GameObject, since Open, Close and
            // AttachButtonCallback fetch them here without null checks.
            _canvasGroup = GetComponent<CanvasGroup>();
            _config = config.lockSocialPanelConfig;
            UiEntity entity = contexts.ui.CreateEntity();
            entity.AddJoinTeamLockedButton(this);

            LocalizationManager.OnLanguageChange += SetupText;
            SetupText();
            CreateTween();
            AttachButtonCallback();
        }

        private void CreateTween()
        {
            _seq = DOTween.Sequence();
            // Both tweens start at time 0. The 0.4 s red colour tween loops twice as a yoyo,
            // returning to the starting colour at 0.8 s, inside the 0.9 s shake.
            _seq.Insert(0, _icon.DOShakePosition(0.9f, 8, 10, 90, false));
            _seq.Insert(0, _levelValue.DOColor(Color.red, 0.4f).SetLoops(2, LoopType.Yoyo));
            // Auto-kill is off so the sequence survives completion and can be replayed on every
            // click. It starts paused.
            _seq.SetAutoKill(false).Pause();
        }

        private void AttachButtonCallback()
        {
            GetComponent<Button>().onClick.AddListener(Clicked);
        }
        
        
        private void Clicked()
        {
            _seq.Restart(true);
        }
        
        public void Open()
        {
            _canvasGroup.alpha = 1;
            _canvasGroup.blocksRaycasts = true;
        }

        public void Close()
        {
            _canvasGroup.alpha = 0;
            _canvasGroup.blocksRaycasts = false;
        }

        private void OnDestroy()
        {
            // This pairs with the subscription in Inject. Without it, the static event would keep
            // calling SetupText on a destroyed object.
            LocalizationManager.OnLanguageChange -= SetupText;
        }

        private void SetupText()
        {
           // {0} in the localized text receives unlockLevel. With unlockLevel 10, for example, the
           // placeholder becomes 10.
           _levelDescription.text = String.Format(LocalizationManager.GetLocalizedText(REACH_LV_TO_PARTICIPATE_IN_LEAGUE), _config.unlockLevel);
        }
    }
}
