/*
 * Feature named LockSocialPanel that holds the single system which locks or unlocks the social
 * panel in the main menu.
 */
namespace Zalvevex
{
  public class LockSocialPanelSystem : Feature
  {
    public LockSocialPanelSystem(Contexts contexts, GameConfig config) : base("LockSocialPanel")
    {
      Add(new Zalvevex.LockSocialPanel.LockSocialPanelMainSystem(contexts, config));
    }
  }
}
