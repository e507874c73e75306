/*
 * Forwards game, ad, economy, progression, tutorial, store, achievement, chat, post-install and
 * signup events one-for-one to the static AnalyticsEvent API in
 * UnityEngine.Analytics.Experimental. It keeps no state, so Initialize is empty. Every method
 * passes its arguments straight through, except LevelComplete, TutorialStep and TutorialComplete,
 * which wrap isPerfect in a one-entry custom-data dictionary.
 */
namespace Zalvevex
{
    using UnityEngine;
    using UnityEngine.Analytics.Experimental;

    using Zalvevex.Common;

    using System.Collections.Generic;
    public class NewUnityAnalyticsManager : Manager<NewUnityAnalyticsManager>
    {
        protected override void Initialize() { }

        public void GameStart()
        {
            AnalyticsEvent.GameStart();
        }

        public void GameOver(string levelId)
        {
            AnalyticsEvent.GameOver(levelId);
        }

        public void AdComplete(bool rewarded, string network)
        {
            AnalyticsEvent.AdComplete(rewarded, network);
        }

        public void AdStart(bool rewarded, string network)
        {
            AnalyticsEvent.AdStart(rewarded, network);
        }

        /// <summary>
        /// The argument order is name, amount, balance, where balance is the amount held after
        /// spending.
        /// </summary>
        public void SpentConsumable(string name, int amount, int balance)
        {
            AnalyticsEvent.ConsumableSpent(name, amount, balance);
        }

        /// <summary>
        /// purchaseId defaults to null, so a grant that is not a purchase can leave it out.
        /// </summary>
        public void AcquiredCurrency(string name, AcquisitionType type, AcquisitionSource source, int 
            amount, int balance, string purchaseId = null)
        {
            AnalyticsEvent.CurrencyAcquired(name, type, source, amount, balance, purchaseId);
        }


        public void AcquiredConsumable(string name, AcquisitionType type, AcquisitionSource source, int amount, int balance)
        {
            AnalyticsEvent.ConsumableAcquired(name, type, source, amount, balance);
        }

        /// <summary>
        /// Both the old and the new level are sent, e.g. 4 and 5 for a single level-up.
        /// </summary>
        public void LevelUp(int oldLv, int newLv)
        {
            AnalyticsEvent.LevelUp(oldLv, newLv);
        }

        public void LevelComplete(string levelName, bool isPerfect)
        {
            // isPerfect is sent as custom data under the key "isPerfect", in a new dictionary
            // built on each call.
            AnalyticsEvent.LevelComplete(levelName, new Dictionary<string, object> { { "isPerfect", isPerfect } });
        }

        public void TutorialStep(int step, string tutorialId, bool isPerfect)
        {
            AnalyticsEvent.TutorialStep(step, tutorialId, new Dictionary<string, object> { { "isPerfect", isPerfect } });
        }

        public void TutorialComplete(string tutorialId, bool isPerfect)
        {
            AnalyticsEvent.TutorialComplete(tutorialId, new Dictionary<string, object> { { "isPerfect", isPerfect } });
        }

        public void TutorialStart(string tutorialId)
        {
            AnalyticsEvent.TutorialStart(tutorialId);
        }

        /// <summary>
        /// Some names differ from the API they call: LevelFailed sends LevelFail, ShopShow sends
        /// StoreOpened and SignUp sends UserSignup.
        /// </summary>
        public void LevelFailed(string levelName)
        {
            AnalyticsEvent.LevelFail(levelName);
        }

        public void LevelSkip(string levelName)
        {
            AnalyticsEvent.LevelSkip(levelName);
        }

        public void ShopShow(StoreType type)
        {
            AnalyticsEvent.StoreOpened(type);
        }

        public void ShopItemClick(StoreType type, string itemId)
        {
            AnalyticsEvent.StoreItemClick(type, itemId);
        }

        public void ItemAcquired(string name, AcquisitionType type, AcquisitionSource source)
        {
            AnalyticsEvent.ItemAcquired(name, type, source);
        }

        public void UnlockAchievement(string achievementId)
        {
            AnalyticsEvent.AchievementUnlock(achievementId);
        }

        public void ChatMessageSent()
        {
            AnalyticsEvent.ChatMessageSent();
        }
        /// <summary>
        /// eventData is handed to AnalyticsEvent as given.
        /// </summary>
        public void PostInstallAction(string actionId, IDictionary<string, object> eventData)
        {
            AnalyticsEvent.PostInstallAction(actionId, eventData);
        }
        public void SignUp(AuthorizationNetwork network)
        {
            AnalyticsEvent.UserSignup(network);
        }
    }
}
