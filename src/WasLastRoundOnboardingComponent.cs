/*
 * Unique meta flag, exposed as flagWasLastRoundOnboarding, that the last-round info system sets
 * when a round goes Idle.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Meta][Unique]
    [CustomPrefix("flag")]
    public class WasLastRoundOnboardingComponent : IComponent { }
    
}
