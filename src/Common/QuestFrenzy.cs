/*
 * Quest that calls Completed whenever FocusManager reports a frenzy level increase. Init
 * subscribes the handler and RemoveHandlers unsubscribes it, and until then every increase calls
 * Completed.
 */
namespace Zalvevex.Common
{
    public class QuestFrenzy : QuestWithAwardImplementation
    {
        public override void Init(QuestSpecification specification)
        {
            base.Init(specification);

            FocusManager.FrenzyLevelIncreased.Add(FocusManager_FrenzyLevelIncreased);
        }

        public override void RemoveHandlers()
        {
            base.RemoveHandlers();
            FocusManager.FrenzyLevelIncreased.Remove(FocusManager_FrenzyLevelIncreased);
        }

        void FocusManager_FrenzyLevelIncreased()
        {
            Completed();
        }
    }
}
