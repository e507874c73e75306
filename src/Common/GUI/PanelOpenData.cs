/*
 * Records one panel transition: opened and closed panels plus push and pop flags.
 */
namespace Zalvevex.Common.GUI
{
    public struct PanelOpenData
    {
        public Panel openedPanel;
        public Panel closedPanel;
        public bool isPush;
        public bool isPop;
    }
}
