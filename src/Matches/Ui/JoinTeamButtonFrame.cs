/*
 * A join-team button panel that registers itself on injection as the UI entity
 * ShowJoinTeamButtonSystem opens and closes. Open and Close switch the whole GameObject on or off.
 */
using DG.Tweening;
using Zalvevex.Common;
using Entitas;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Zalvevex.Common.Data;
using UnityEngine.Events;

namespace Zalvevex.Matches.Ui
{
    public class JoinTeamButtonFrame : MonoBehaviour, IView, IPanelView
    {
        private Button _button;
        
        [Inject]
        CurrentMatchStatusService _matchesService;
       
        [Inject]
        void Inject(Contexts contexts)
        {
            UiEntity entity = contexts.ui.CreateEntity();
            entity.AddJoinTeamButton(this);

            SetButton();          
        }

        private void SetButton()
        {
            // A Button must exist on this object or one of its children. Otherwise _button is null
            // and adding the listener throws.
            _button = GetComponentInChildren<Button>();
            _button.onClick.AddListener(OnClick);
        }

        private void OnClick()
        {
            
        }

        public void Open()
        {
            gameObject.SetActive(true);
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }       
    }
}
