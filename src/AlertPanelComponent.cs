/*
 * Holds the UI panel view that ClearAlertPanelQueueSystem closes after alerts.
 */
namespace Zalvevex
{
    [Ui]
    public class AlertPanelComponent : Entitas.IComponent
    {
        public IPanelView instance;
    }

}
