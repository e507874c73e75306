/*
 * Panel switcher contract whose SwitchTo takes the target panel as an int.
 */
namespace Zalvevex
{
    public interface IPanelSwitcher
    {
        void SwitchTo(int panel);
    }
}
