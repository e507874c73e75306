/*
 * Builds a quest's completion alert from its reward string. A reward that parses as a whole number
 * becomes a coins award of that amount; anything else, including null or empty, becomes an awards
 * pack. For a pack, a meta-context entity is also created, carrying a QuestAwardInfo that
 * describes the chosen pack element.
 */
using Zenject;
using UnityEngine.EventSystems;
using UnityEngine;

namespace Zalvevex.Common
{
    public class QuestWithAwardImplementation : QuestImplementation
    {
        public override Alert GetAlert()
        {
            Award award;
            int coinsAmount;
            var param = Specification.reward;
            if (param == null || param.Length == 0)
            {
                award = new AwardsPack(LocalizationManager.GetLocalizedText(questReasonCode));
                AwardsPackEvent(award as AwardsPack);
            }
            else
            {
                // Examples: a reward of "50" gives 50 coins, while a reward that does not parse as
                // an int falls through to a pack.
                if (int.TryParse(param, out coinsAmount))
                {
                    award = new CoinsAward(coinsAmount, LocalizationManager.GetLocalizedText(questReasonCode));
                }
                else
                {
                    award = new AwardsPack(LocalizationManager.GetLocalizedText(questReasonCode));
                    AwardsPackEvent(award as AwardsPack);
                }
            }
            return new QuestDone(this, award);
        }

        void AwardsPackEvent(AwardsPack p)
        {
            AwardsPackConfig config = AwardsPackConfig.Instance;
            // The pack element is chosen by the pack's RandomIndex into the shared
            // AwardsPackConfig.
            AwardsPackElement awardPack = config.Awards[p.RandomIndex];
            Award award = awardPack.GetAward(p.GetReason());
            QuestAwardInfo info = new QuestAwardInfo();
            info.amount = awardPack.amount;
            info.type = awardPack.type;
            info.questId = _specification.descriptionCode;
            // questName is the description code with the param string appended.
            info.questName = _specification.descriptionCode + _specification.param;
            info.awardId = p.RandomAwardPack.Id;
            var e = Contexts.sharedInstance.meta.CreateEntity();
            e.AddQuestAward(info);
        }
    }
}
