/*
 * Button for the double-coins offer. On injection it registers a UI entity with View and
 * DoubleCoinsButton, which the show and hide systems use to find it, and hooks its click to
 * AwardsService.RequestDoubleCoinsAd. Open and Close only activate or deactivate the game object.
 */
using Entitas.CodeGeneration.Attributes;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.GUI.Awards
{
    [RequireComponent(typeof(Button))]
    public class DoubleCoinsButton : MonoBehaviour, IView, IPanelView
    {
        private Contexts _contexts;
        private AwardsService _awardsService;

        [Inject]
        public void Inject(Contexts contexts, AwardsService awardsService)
        {
            _contexts = contexts;
            _awardsService = awardsService;

            // Both steps run on every injection, so injecting twice would register a second entity
            // and a second click listener.
            RegisterView();
            AddButtonListeners();
        }

        private void RegisterView()
        {
            var entity = _contexts.ui.CreateEntity();
            entity.AddView(this);
            entity.isDoubleCoinsButton = true;
        }

        private void AddButtonListeners()
        {
            var button = GetComponent<Button>();
            button.onClick.AddListener(OnClickCallback);
        }

        private void OnClickCallback()
        {
            _awardsService.RequestDoubleCoinsAd();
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
