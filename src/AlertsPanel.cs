/*
 * Shows and hides the single alerts panel through SetEnabled, which pushes or pops the panel only
 * when the requested state differs from the stored one. Awake registers the instance, requests the
 * disabled state and then initializes the panel with its panel manager.
 */
namespace Zalvevex
{
    class AlertsPanel : BlurredPanel
    {
        public Common.GUI.PanelManager panelManager;
        
        public static AlertsPanel Instance;
    
        private bool _isEnabled;

        protected override void Awake()
        {
            base.Awake();
            Instance = this;
            // _isEnabled starts false, so this call changes nothing and nothing is popped before
            // Initialize runs.
            SetEnabled(false);
            Initialize(panelManager);
        }

        public void SetEnabled(bool newEnabled)
        {
            if (newEnabled != _isEnabled)
            {
                _isEnabled = newEnabled;
                if (newEnabled)
                {
                    // Acts on the static Instance rather than this, which is the object whose
                    // Awake ran last.
                    Instance.Push();
                }
                else
                {
                    Instance.Pop();
                }
            }
        }
    }
}
