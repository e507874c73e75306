/*
 * Entitas component declarations for onboarding data in the meta context. Each is Unique, so the
 * context holds at most one instance of each. GameplayTutorialStepComponent and
 * OnboardingStateComponent are Serializable. The step component is read back from persistent
 * storage as an object by EnterGameplayTutorialSystem.
 */
using System;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalvevex.Common;

namespace Zalvevex
{
    [Meta]
    [Unique]
    public class GameplayTutorialEventChainComponent: IComponent
    {
        public EventChainQueue queue;
    }

    [Meta]
    [Unique]
    [Serializable]
    public class GameplayTutorialStepComponent : IComponent
    {
        public string stepId;
    }

    [Meta]
    [Unique]
    public class NewTrickTutorialComponent : IComponent
    {
        public int trickId;
    }
}

[Meta]
[Unique]
public class NewTrickTutorialReadyComponent : IComponent
{
    
}

namespace Zalvevex
{
    [Meta]
    [Unique]
    [Serializable]
    public class OnboardingStateComponent : IComponent
    {
        public OnboardingState value;
    }

    [Meta]
    [Unique]
    public class OnboardingStatsComponent : IComponent
    {
        public string stepName;
        public int failCount;
        public float timeSpent;
    }
}

namespace Zalvevex.Onboarding
{
    [Meta]
    [Unique]
    public class TrickIndicatorComponent : IComponent
    {
        public ITrickIndicator instance;
    }
}
