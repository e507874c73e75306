/*
 * Shared onboarding helper that moves the meta OnboardingState forward, tells whether a state has
 * been reached, and walks the configured gameplay tutorial steps relative to the current step
 * component. It gives the current step's trick script to the semi-scripted strategy and reports
 * whether that script is complete, which CompleteStepSystem checks before advancing a step.
 */
using Zalvevex.Common;
using Zenject;
using UnityEngine;

namespace Zalvevex
{
    public class OnboardingService
    {
        private readonly Contexts _contexts;
        private readonly GameConfig _config;
        private readonly GameStateService _gameStateService;

        protected OnboardingService(Contexts contexts, GameConfig config, GameStateService gameStateService)
        {
            _contexts = contexts;
            _config = config;
            _gameStateService = gameStateService;
        }

        public void TransitionToGameplayTutorial()
        {
            // Onboarding is set to GamePlay before the game state changes, so
            // GameplayTutorialSystem's gate is already open.
            _contexts.meta.ReplaceOnboardingState(OnboardingState.GamePlay);
            _gameStateService.SetState(GameState.GamePlayTutorial);
        }

        public void AdvanceOnboardingState()
        {
            // States advance in enum order, capped below 6: at 4 it moves to 5, and at 5 it stays.
            int stateValue = (int)_contexts.meta.onboardingState.value;
            int stateEnd = 6;

            if (stateValue + 1 < stateEnd)
            {
                _contexts.meta.ReplaceOnboardingState((OnboardingState)(stateValue + 1));
            }
        }

        public bool IsRunningOrCompleted(OnboardingState state)
        {
            if (!_contexts.meta.hasOnboardingState)
            {
                // Before any onboarding state exists, no state counts as reached.
                return false;
            }

            int stateValue = (int)state;
            int curValue = (int)_contexts.meta.onboardingState.value;
            // Compares enum order: any state at or before the current one returns true.
            return stateValue <= curValue;
        }

        public void LoadCurrentStepScript()
        {
            // Requires a current step component and a tutorial script for that step's trick.
            var stepId = _contexts.meta.gameplayTutorialStep.stepId;
            var step = GameConfig.Instance.onboardingConfig.GetStepById(stepId);
            var tutorialScript = GameConfig.Instance.trickScriptConfig.GetTutorialScript(step.trickId);
            Manager<SemiScriptedStrategy>.Instance.SetScript(tutorialScript.script);
        }

        public GameplayTutorialStep GetCurrentGameplayTutorialStep()
        {
            if (!_contexts.meta.hasGameplayTutorialStep)
            {
                return null;
            }

            var stepId = _contexts.meta.gameplayTutorialStep.stepId;
            return _config.onboardingConfig.GetStepById(stepId);
        }

        public GameplayTutorialStep GetNextGameplayTutorialStep()
        {
            if (!_contexts.meta.hasGameplayTutorialStep)
            {
                // With no current step, the first configured step is the next one.
                return _config.onboardingConfig.gameplaySteps[0];
            }

            string currentStepId = _contexts.meta.gameplayTutorialStep.stepId;
            // An unknown current id gives FindIndex -1, so the next index is 0. The last step
            // gives Count, so null is returned.
            int nextIndex = _config.onboardingConfig.gameplaySteps.FindIndex(s => s.stepId == currentStepId) + 1;
            if (nextIndex < _config.onboardingConfig.gameplaySteps.Count)
            {
                return _config.onboardingConfig.gameplaySteps[nextIndex];
            }

            return null;
        }

        public GameplayTutorialStep GetPrevGameplayTutorialStep()
        {
            if (!_contexts.meta.hasGameplayTutorialStep)
            {
                // With no current step, the last configured step is the previous one.
                return _config.onboardingConfig.gameplaySteps[_config.onboardingConfig.gameplaySteps.Count - 1];
            }

            string currentStepId = _contexts.meta.gameplayTutorialStep.stepId;
            // The first step or an unknown id gives a negative index, so null is returned.
            int prevIndex = _config.onboardingConfig.gameplaySteps.FindIndex(s => s.stepId == currentStepId) - 1;
            if (prevIndex >= 0)
            {
                return _config.onboardingConfig.gameplaySteps[prevIndex];
            }

            return null;
        }

        public bool IsGameplayTutorialStepComplete()
        {
            // Relies on the active strategy being the SemiScriptedStrategy set by
            // EnterGameplayTutorialSystem.
            SemiScriptedStrategy scriptStrategy = Manager<TrickManager>.Instance.Strategy as SemiScriptedStrategy;
            return scriptStrategy.IsCompleted;
        }

    }
}
