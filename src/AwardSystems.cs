/*
 * Feature wiring the award flow in order: the endless-round coin award, the doubling of those
 * coins, the double-coins ad request handling, then the award UI systems.
 */
namespace Zalvevex
{
    public class AwardSystems : InjectableFeature
    {
        public AwardSystems(Contexts contexts, GameConfig config) : base("AwardSystems")
        {
            Add(new AwardSCAfterEndlessRoundSystem(contexts, config));
            Add(new Awards.AddDoubledCoinsSystem(contexts));
            Add(new Awards.HandleDoubleCoinsAdRequestSystem(contexts));
            Add(new AwardsUISystem(contexts, config));
        }
    }
}
