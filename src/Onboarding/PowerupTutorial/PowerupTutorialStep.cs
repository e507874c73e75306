/*
 * Steps of the powerup tutorial in declared order, from Start through messages, pointers and a
 * wait for the round to end, to Done.
 */
using Zalvevex.Onboarding;
using UnityEngine;

namespace Zalvevex.Onboarding.PowerupTutorial {
    public enum PowerupTutorialStep {
        Start,
        InitialMessage,
        GiveCash,
        BuyMessage,
        PowerupClickPointer,
        PowerupBuyPointer,
        EquipMessage,
        PowerupEquipPointer,
        WaitForRoundEnd,
        EndMessage,
        Done
    }
}
