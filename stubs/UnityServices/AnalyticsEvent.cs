// Stand-in for Unity Analytics' AnalyticsEvent (the Unity engine is not available here): every
// standard event the game sends is logged and kept in AnalyticsEvent.Sent so that a run can show it.
using System.Collections.Generic;

namespace UnityEngine.Analytics.Experimental
{
    public static class AnalyticsEvent
    {
        public class Record
        {
            public string Name;
            public Dictionary<string, object> Data;

            public override string ToString()
            {
                var parts = new List<string>();
                foreach (var pair in Data)
                {
                    parts.Add(pair.Key + "=" + pair.Value);
                }
                return Name + "(" + string.Join(", ", parts) + ")";
            }
        }

        public static readonly List<Record> Sent = new List<Record>();

        /// <summary>
        /// The event goes nowhere outside this process: it is only added to Sent and logged.
        /// Unity's AnalyticsEvent methods instead hand it to the Analytics service and return an
        /// AnalyticsResult.
        /// </summary>
        static void Send(string name, IDictionary<string, object> eventData, params object[] keyValues)
        {
            var data = new Dictionary<string, object>();
            for (int i = 0; i < keyValues.Length; i += 2)
            {
                data[(string)keyValues[i]] = keyValues[i + 1];
            }
            if (eventData != null)
            {
                foreach (var pair in eventData)
                {
                    data[pair.Key] = pair.Value;
                }
            }
            var record = new Record { Name = name, Data = data };
            Sent.Add(record);
            Debug.Log("Analytics: " + record);
        }

        public static void GameStart()
        {
            Send("game_start", null);
        }

        public static void GameOver(string levelName)
        {
            Send("game_over", null, "level_name", levelName);
        }

        public static void AdStart(bool rewarded, string network)
        {
            Send("ad_start", null, "rewarded", rewarded, "network", network);
        }

        public static void AdComplete(bool rewarded, string network)
        {
            Send("ad_complete", null, "rewarded", rewarded, "network", network);
        }

        public static void ConsumableSpent(string itemId, int amount, int balance)
        {
            Send("consumable_spent", null, "item_id", itemId, "amount", amount, "balance", balance);
        }

        public static void ConsumableAcquired(string itemId, AcquisitionType type, AcquisitionSource source, int amount, int balance)
        {
            Send("consumable_acquired", null, "item_id", itemId, "type", type, "source", source, "amount", amount, "balance", balance);
        }

        public static void CurrencyAcquired(string currency, AcquisitionType type, AcquisitionSource source, int amount, int balance, string transactionId)
        {
            Send("currency_acquired", null, "currency", currency, "type", type, "source", source, "amount", amount, "balance", balance, "transaction_id", transactionId);
        }

        public static void ItemAcquired(string itemId, AcquisitionType type, AcquisitionSource source)
        {
            Send("item_acquired", null, "item_id", itemId, "type", type, "source", source);
        }

        public static void LevelUp(int oldLevel, int newLevel)
        {
            Send("level_up", null, "old_level", oldLevel, "new_level", newLevel);
        }

        public static void LevelComplete(string levelName, IDictionary<string, object> eventData)
        {
            Send("level_complete", eventData, "level_name", levelName);
        }

        public static void LevelFail(string levelName)
        {
            Send("level_fail", null, "level_name", levelName);
        }

        public static void LevelSkip(string levelName)
        {
            Send("level_skip", null, "level_name", levelName);
        }

        public static void TutorialStart(string tutorialId)
        {
            Send("tutorial_start", null, "tutorial_id", tutorialId);
        }

        public static void TutorialStep(int stepIndex, string tutorialId, IDictionary<string, object> eventData)
        {
            Send("tutorial_step", eventData, "step_index", stepIndex, "tutorial_id", tutorialId);
        }

        public static void TutorialComplete(string tutorialId, IDictionary<string, object> eventData)
        {
            Send("tutorial_complete", eventData, "tutorial_id", tutorialId);
        }

        public static void StoreOpened(StoreType storeType)
        {
            Send("store_opened", null, "type", storeType);
        }

        public static void StoreItemClick(StoreType storeType, string itemId)
        {
            Send("store_item_click", null, "type", storeType, "item_id", itemId);
        }

        public static void AchievementUnlock(string achievementId)
        {
            Send("achievement_unlocked", null, "achievement_id", achievementId);
        }

        public static void ChatMessageSent()
        {
            Send("chat_msg_sent", null);
        }

        public static void PostInstallAction(string actionId, IDictionary<string, object> eventData)
        {
            Send("post_install_action", eventData, "action_id", actionId);
        }

        public static void UserSignup(AuthorizationNetwork network)
        {
            Send("user_signup", null, "authorization_network", network);
        }
    }
}
