/*
 * Two ad close actions, MainMenu as 0 and StartRound as 1.
 */
namespace Zalvevex.Ads
{
    public enum AdCloseAction
    {
        MainMenu,
        StartRound
    }
}
