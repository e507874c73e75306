using Entitas;

namespace Zalvevex
{
    public partial class OpenPowerupPanelSystem
    {
        /// <summary>
        /// Any change of the round state or of a talking-head message can make IsValidState true.
        /// </summary>
        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.AnyOf(MetaMatcher.RoundState,
                MetaMatcher.TalkingHeadDisplayed, MetaMatcher.TalkingHeadRequest).AddedOrRemoved());
        }
    }
}
