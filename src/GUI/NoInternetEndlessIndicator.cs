/*
 * Connection-error indicator registered as an Endless result frame, so each result refresh updates
 * its connection message.
 */
using Zenject;

namespace Zalvevex.GUI
{
    public class NoInternetEndlessIndicator : ConnectionErrorIndicator, IView, IFrameView
    {
        [Inject]
        public void Inject(Contexts contexts)
        {
            var notification = contexts.ui.CreateEntity();
            notification.AddView(this);
            notification.isEndlessResultFrame = true;
        }

        public void Refresh()
        {
            SetConnectionMessage();
        }
    }
}
