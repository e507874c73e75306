/*
 * Ad screen panel that registers itself in the UI context on injection and shows or hides through
 * the sibling Panel component's stack. Click ignores taps for a short window after Open.
 */
using Entitas.CodeGeneration.Attributes;
using Zalvevex.Common.GUI;
using UnityEngine;
using Zenject;

namespace Zalvevex
{
    public class AdPanelView : MonoBehaviour, IView, IPanelView
    {
        public float blockInputTime;
        
        private Panel _panel;
        private float _openTime;
        
        [Inject]
        private void Init(Contexts contexts)
        {
            _panel = GetComponent<Panel>();
            contexts.ui.CreateEntity().AddAdPanel(this);
        }
        
        public void Close()
        {
            _panel.Pop();
        }

        public void Open()
        {
            _panel.Push();
            _openTime = Time.time;
        }

        public void Click()
        {
            // Close only once blockInputTime seconds have passed since Open. For example, a panel
            // opened at 10.0 with blockInputTime 0.5 ignores every click up to and including 10.5.
            if (_openTime + blockInputTime < Time.time)
            {
                Close();
            }
        }
    }
}
