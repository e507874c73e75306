/*
 * Endless result panel that registers itself as a result frame when injected. Its Refresh opens it
 * only when a panel manager exists and this panel is not already the current one.
 */
using Zalvevex.Common.GUI;
using Zenject;

namespace Zalvevex.GUI
{
    public class EndlessResultPanel : Panel, IView, IFrameView
    {
        [Inject]
        protected void Inject(Contexts contexts)
        {
            var resultPanel = contexts.ui.CreateEntity();
            resultPanel.AddView(this);
            resultPanel.isEndlessResultFrame = true;
        }

        void IFrameView.Refresh()
        {
            RoundFinished();
        }

        void RoundFinished()
        {
            if (PanelManager.Current != null && PanelManager.Current.CurrentPanel != this)
            {
                Open();
            }
        }
    }
}
