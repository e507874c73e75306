namespace Zalvevex
{
    /// <summary>
    /// Order matters: the unlocked tricks are restored before the trick manager starts, since
    /// its first state asks which tricks can run.
    /// </summary>
    public class TrickSystem : InjectableFeature
    {
        public TrickSystem(Contexts contexts, GameConfig config) : base("Trick System")
        {
            Add(new InitUnlockedTricksSystem(contexts, config));
            Add(new InitTrickManagerSystem());
            Add(new ApplyTrickStrategyOverrideSystem(contexts));
            Add(new SaveUnlockedTricksSystem(contexts));
            Add(new NotifyUnlockedTrickListenersSystem(contexts));
            Add(new NotifyCurrentTrickTimingsListenersSystem(contexts));
            Add(new NotifyShowTrickTimingsIndicatorListenersSystem(contexts));
            Add(new TricksUISystem(contexts, config));
        }
    }
}
