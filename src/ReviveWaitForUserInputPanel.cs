/*
 * Panel that registers itself in the UI context's unique wait-for-input component when injected,
 * so revive systems can push and pop it.
 */
using UnityEngine;
using Zenject;

namespace Zalvevex
{
    public class ReviveWaitForUserInputPanel : Common.GUI.Panel
    {
        [Inject]
        public void Init(Contexts contexts)
        {
            RegisterView(contexts);
        }

        private void RegisterView(Contexts contexts)
        {
            var entity = contexts.ui.CreateEntity();
            entity.AddReviveWaitForUserInputPanel(this);
        }
    }
}
