/*
 * Serializable onboarding settings: an ordered list of gameplay tutorial steps, each naming its
 * trick and messages. OnboardingService steps through them in list order. GetStepById returns the
 * first match, or null when no id matches.
 */
using System;
using System.Collections.Generic;

namespace Zalvevex
{
    [Serializable]
    public class OnboardingConfig
    {
        public List<GameplayTutorialStep> gameplaySteps;

        public GameplayTutorialStep GetStepById(string stepId)
        {
            return gameplaySteps.Find(s => s.stepId == stepId);
        }
    }

    [Serializable]
    public class GameplayTutorialStep
    {
        public string stepId;
        public int trickId;

        public string introMessage;
        public string finishedMessage;
    }
}
