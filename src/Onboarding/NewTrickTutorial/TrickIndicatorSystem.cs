/*
 * Forwards trick state changes to the on-screen trick indicator while a new-trick tutorial is
 * running. It subscribes once at initialization. Each change is filtered by whether a tutorial
 * exists, whether an indicator exists, and whether the strategy is an unfinished semi-scripted
 * one.
 */
using Entitas;
using Zalvevex.Common;

namespace Zalvevex.Onboarding.NewTrickTutorial
{
    public class TrickIndicatorSystem : IInitializeSystem
    {
        Contexts _contexts;

        public TrickIndicatorSystem(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void Initialize()
        {
            TrickManager.StateChanged.Add(TrickStateChanged);
        }

        protected void TrickStateChanged(TrickManager.StateChangeData data)
        {
            if (!_contexts.meta.hasNewTrickTutorial) return;
            if (!_contexts.meta.hasTrickIndicator) return;

            var semi = Manager<TrickManager>.Instance.Strategy as SemiScriptedStrategy;
            // Another strategy type, or a completed script, means no indication.
            if (semi == null || semi.IsCompleted) return;

            _contexts.meta.trickIndicator.instance.Idicate(data.prev, data.next);
        }
    }
}
