/*
 * Countdown view shown during a revive. On open it tweens an integer counter from 3 down to 1 over
 * the configured duration, writes each value to the label and pops itself when done. Injection
 * registers it in the UI context as the countdown panel used by OpenCountdownPanelSystem.
 */
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using Zenject;

namespace Zalvevex
{

    public class ReviveCountdownPanel : Common.GUI.Panel, IView, IFrameView
    {
        public TextMeshProUGUI countdownLabel;

        private GameConfig _gameConfig;
        
        private int _counter;
        public int Counter
        {
            get => _counter;
            set
            {
                _counter = value;
                // Every assignment, including each tween step, rewrites the label; the format
                // overload avoids building a new string each time.
                countdownLabel.SetText("{0}", _counter);
            }
        }


        [Inject]
        public void Init(Contexts contexts, GameConfig gameConfig)
        {
            _gameConfig = gameConfig;
            
            RegisterView(contexts);
        }

        private void RegisterView(Contexts contexts)
        {
            var entity = contexts.ui.CreateEntity();
            entity.AddView(this);
            entity.isReviveCountdownPanel = true;
        }
        
        public override void OnOpen()
        {
            base.OnOpen();

            var duration = GameConfig.Instance.reviveConfig.countdownDuration;
            Counter = 3;
            // Tweens through the Counter property, so the label shows each whole value from 3 to 1
            // as the tween passes it, and Pop runs at the end.
            DOTween.To(() => Counter, x => Counter = x, 1, duration)
                .SetEase(Ease.Linear)
                .OnComplete(Pop);
        }

        void IFrameView.Refresh()
        {
            Push();
        }
    }

}
