/*
 * Shows or hides the timing indicator object. The object starts hidden, and this component
 * registers itself as a listener through a new meta entity. On each notification it shows the
 * indicator only while the meta context has its ShowTrickTimingsIndicator component.
 */
using UnityEngine;
using Zenject;

namespace Zalvevex
{
    public class CurrentTrickTimingsIndicatorsController : MonoBehaviour, IShowTrickTimingsIndicatorListener
    {
        [SerializeField] GameObject _indicator;

        void Awake()
        {
            _indicator.SetActive(false);
        }


        [Inject]
        void Init(GameStateService gameStateService)
        {
            Contexts.sharedInstance.meta.CreateEntity().AddShowTrickTimingsIndicatorListener(this);
        }

        void Show()
        {
            _indicator.SetActive(true);
        }

        void Hide()
        {
            _indicator.SetActive(false);
        }


        #region IShowTrickTimingsIndicatorListener implementation

        public void ShowTrickTimingsIndicatorLChanged()
        {
            if (Contexts.sharedInstance.meta.hasShowTrickTimingsIndicator)
                Show();
            else
                Hide();
        }

        #endregion
    }
}
