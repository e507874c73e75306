/*
 * Serializable setting: the player level at which the social panel unlocks.
 */
using System;

namespace Zalvevex
{
  [Serializable]
  public class LockSocialPanelConfig
  {
    public int unlockLevel;
  }
}
