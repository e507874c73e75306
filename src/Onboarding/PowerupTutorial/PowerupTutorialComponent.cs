/*
 * Components for the powerup tutorial: a unique tutorial-cash flag in meta, the unique current
 * step in meta, and a copy of the step in the Ui context.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex.Onboarding.PowerupTutorial
{
    /// <summary>
    /// The custom prefix makes the flag read as hasPowerupTutorialCash.
    /// </summary>
    [Meta, Unique, CustomPrefix("has")]
    public class PowerupTutorialCashComponent : IComponent
    {
    }

    [Meta, Unique]
    public class PowerupTutorialStepComponent : IComponent
    {
        public PowerupTutorialStep step;
    }

    [Ui]
    public class PowerupTutorialStepViewComponent : IComponent
    {
        public PowerupTutorialStep step;
    }
}
