/*
 * This Unity button view shows the initial offer reminder. Injection registers it as a UI entity
 * so reactive systems can call Open and Close. A click raises the meta flag that asks for the
 * offer popup. Open starts the child counter at the stored reminder end time and hides the free
 * awards object, and Close reverses both. These calls only toggle objects and never clear the
 * reminder state themselves.
 */
using Entitas;
using Zalvevex.Common.GUI;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.GUI.InitialOffer
{
    public class InitialOfferReminderButton : MonoBehaviour, IView, IPanelView
    {
        public GameObject _freeAwards;

        private Contexts _contexts;
        private Counter _counter;

        [Inject]
        public void Inject(Contexts contexts)
        {
            _contexts = contexts;
            // The true argument includes inactive children, so the counter is found even while its
            // object is disabled.
            _counter = GetComponentInChildren<Counter>(true);
            
            RegisterView();
            AddButtonListeners();   
        }
        
        private void RegisterView()
        {
            _contexts.ui.CreateEntity().AddInitialOfferReminderButton(this);
        }
        
        private void AddButtonListeners()
        {
            var button = GetComponent<Button>();
            button.onClick.AddListener(OnClickCallback);
        }

        private void OnClickCallback()
        {
            // InitialOfferShowPopupSystem reacts to this flag and resets it afterwards, so a later
            // click triggers the popup again.
            _contexts.meta.isInitialOfferShowPopup = true;
        }

        public void Close()
        {
            _freeAwards.SetActive(true); 
            gameObject.SetActive(false);
        }

        public void Open()
        {
            // The end time component must exist here; the show system checks
            // hasInitialOfferReminderEndTime before it calls Open.
            _counter.Set(_contexts.meta.initialOfferReminderEndTime.value);
            _freeAwards.SetActive(false); 
            gameObject.SetActive(true);
        }
    }
}
