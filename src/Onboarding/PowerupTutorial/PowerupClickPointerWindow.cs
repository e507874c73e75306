/*
 * A tutorial window tied to one step chosen in the inspector. After Zenject injection it registers
 * a ui entity holding both the view and that step, which OpenClosePowerupStepWindowSystem uses to
 * open or close it. Open and Close also drive an optional hand pointer.
 */
using Zalvevex.Common.GUI;
using UnityEngine;
using Zenject;

namespace Zalvevex.Onboarding.PowerupTutorial
{
    public class PowerupClickPointerWindow : Zalvevex.Common.GUI.Window, IView, IPanelView
    {
        [SerializeField]
        private HandPointerView _handPointerView;

        [SerializeField]
        private PowerupTutorialStep step;
        private Contexts _contexts;

        [Inject]
        public void Inject( Contexts contexts)
        {
            _contexts = contexts;
            // Registration has to wait for injection because it needs the contexts. Until then,
            // the step system cannot find this window.
            RegisterView();
        }

        private void RegisterView()
        {
            UiEntity view = _contexts.ui.CreateEntity();
            view.AddView(this);
            view.AddPowerupTutorialStepView(step);
        }

        public override void Open()
        {
            base.Open();
            
            // The hand pointer is optional. Windows without one simply open and close.
            if (_handPointerView != null)
                _handPointerView.Open();
        }

        public override void Close()
        {
            base.Close();
            
            if (_handPointerView != null)
                _handPointerView.Close();
        }
    }
}
