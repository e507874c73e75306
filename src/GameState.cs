/*
 * Game states, numbered implicitly from None as 0 to Travel as 7.
 */
namespace Zalvevex
{
    public enum GameState
    {
        None, CharacterSelection, GamePlayTutorial, Customization, MainMenu, Endless, Campaign, Travel
    }
}
