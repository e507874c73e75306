/*
 * Groups the new-trick tutorial systems in one feature, and the order of Add is the order they
 * run. Restoring comes first, then readiness and start, message and script setup, and the
 * indicator. Fail feedback, completion, completion effects and saving come last.
 */
using Zenject;

namespace Zalvevex.Onboarding
{
    public class NewTrickTutorialSystem : InjectableFeature
    {
        public NewTrickTutorialSystem(Contexts contexts, GameConfig config) : base("NewTrickTutorialSystem")
        {
            Add(new NewTrickTutorial.InitNewTrickTutorialSystem(contexts));
            Add(new NewTrickTutorial.CheckNewTrickTutorialSystem(contexts, config));
            Add(new NewTrickTutorial.StartNewTrickTutorialSystem(contexts, config));
            Add(new NewTrickTutorial.StartMessageSysstem(contexts, config));
            Add(new NewTrickTutorial.SetTutorialScriptSystem(contexts, config));
            Add(new NewTrickTutorial.TrickIndicatorSystem(contexts));
            // Runs before CompleteNewTrickTutorialSystem, which reacts to the same finished round.
            Add(new NewTrickTutorial.FailFeedbackSystem(contexts));
            Add(new CompleteNewTrickTutorialSystem(contexts, config));
            Add(new NewTrickTutorial.HappyAnimationSystem(contexts));
            Add(new NewTrickTutorial.CompletedMessageSystem(contexts));
            Add(new SaveNewTrickTutorialSystem(contexts));
        }
    }
}
