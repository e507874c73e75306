/*
 * Seeds the meta context's onboarding state at startup from persistent storage, and falls back to
 * FirstLaunch when nothing readable is stored. It leaves an existing state untouched, and
 * SaveOnboardingStateSystem writes under the same key.
 */
using Entitas;
using UnityEngine;
using Zenject;
using Zalvevex.Common;

namespace Zalvevex
{
    public class InitOnboardingStateSystem : IInitializeSystem
    {
        Contexts _contexts;

        [Inject] readonly TricksService _tricksService;
        [Inject] readonly GameConfig _gameConfig;

        public InitOnboardingStateSystem(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void Initialize()
        {
            const string key = "tbs.onboardingState";
            // Guards against missing contexts and keeps any state that is already set.
            if (_contexts == null || _contexts.meta == null || _contexts.meta.hasOnboardingState) return;
            
            var state = OnboardingState.FirstLaunch;

            if (PersistentStorage.HasKey(key))
            {
                var safe = PersistentStorage.GetObject<OnboardingStateComponent>(key);
                // A stored key whose object reads back as null still yields FirstLaunch.
                if (safe != null) state = safe.value;
            }

            _contexts.meta.ReplaceOnboardingState(state);
        }
    }
}
