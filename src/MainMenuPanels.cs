/*
 * Main menu panels, numbered implicitly from Shop as 0 to Missions as 4.
 */
namespace Zalvevex
{
    public enum MainMenuPanels
    {
        Shop,
        Tricks,
        Play,
        Social,
        Missions
    }
}
