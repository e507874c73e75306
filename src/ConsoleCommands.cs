/*
 * Debug console commands that change level, language, saves, rewards, notifications and ad
 * readiness at run time. Start registers the static methods marked CommandHandler. Because the
 * handlers are static, the services they use are copied into static fields when Zenject injects
 * the component. Most commands call static managers or singletons directly.
 */
using System;
using System.Linq;
using Opencoding.CommandHandlerSystem;
using Opencoding.CommandHandlerSystem.CommandComponents;
using Opencoding.CommandHandlerSystem.CommandHandlers;
using Opencoding.Shared.CommandHandlerSystem.CommandAttributes;
using Opencoding.Shared.CommandHandlerSystem.CommandComponents;
using Opencoding.Shared.CommandHandlerSystem.Constants;
using Zalvevex;
using Zalvevex.Common;
using UnityEngine;
using Zenject;

namespace Zalvevex
{
    public class ConsoleCommands : MonoBehaviour
    {
        /// <summary>
        /// Static so the static handlers can reach them; ScheduleQuests, ScheduleMatch and
        /// SimulateRewardedReadyEntitas depend on Init having run.
        /// </summary>
        static NotificationService _notificationService;
        static AdService _adService;

        void Start() {
            // Passes the type, whose static methods carry the CommandHandler attribute.
            CommandHandlers.RegisterCommandHandlers(typeof(ConsoleCommands));
        }

        [Inject]
        void Init(NotificationService aNotificationService, AdService aAdService) {
            _notificationService = aNotificationService;
            _adService = aAdService;
        }
        

        //------------------------------------------
        // Game level commands
        //------------------------------------------


        //: This is a command that overrides the default behavior
        //: in this case we simply increase experience until this level is reached
        //: Not pretty but works
        [CommandHandler]
        public static void LevelUpTo(int level) {
            // Runs once per missing level, so going from level 3 to 5 loops twice; a target at or
            // below the current level does nothing.
            for (int i = ExperienceManager.Level; i < level; i++) {
                // Adds one point more than is still needed, for example 61 when 100 are needed and
                // 40 are held, then calls LevelUp.
                ExperienceManager.AddExperience(ExperienceManager.PointsForNextLevel() - ExperienceManager.Points +1, false, GainSource.Default);
                ExperienceManager.LevelUp();
            }
        }

        [CommandHandler]
        public static void ForceLanguage(LocalizationManager.Language language) {
            LocalizationManager.CurrentLanguage = language;
        }
        
        [CommandHandler]
        public static void SystemLanguage() {
            LocalizationManager.CurrentLanguage = LocalizationManager.Language.None;
        }

        [CommandHandler]
        public static void AddAwardsPack() {
            var awardsPack = new AwardsPack("from console");
            ShrekinhioAlertManager.Instance.PushAlert(awardsPack);
        }

        [CommandHandler]
        public static void AddTrick(string trickId) {
            ShrekinhioAlertManager.Instance.EnqueueAlert(new TrickAward(GameConfig.Instance.trickConfig.GetTrick(trickId), "from console"));
        }


        [CommandHandler]
        public static void ResetGame() {
            PersistentStorage.Clear();
        }

        [CommandHandler]
        public static void Save() {
            PersistentStorage.Save(false);
        }
        
        [CommandHandler]
        public static void Load(bool isSync) {
            // isSync comes from the console input and is passed straight to
            // PersistentStorage.Load.
            PersistentStorage.Load(isSync);
        }
        
        [CommandHandler]
        public static void FbLogin() {
            Manager<FacebookManager>.Instance.Login(null);
        }

        [CommandHandler]
        public static void LevelUpAlert() {
            ShrekinhioAlertManager.Instance.EnqueueAlert(new LevelUpAlert());
        }
        
        [CommandHandler]
        public static void DeleteCloud() {
        }
        
        [CommandHandler]
        public static void DailyRewardsReset() {
            Manager<DailyRewardsManager>.Instance.ResetRewards();
        }
        
        [CommandHandler]
        public static void DailyRewardsForce() {
            Manager<DailyRewardsManager>.Instance.ForceReward();
        }
        [CommandHandler]
        public static void DailyRewardsForceMissed() {
            // FromOADate(1) is OLE Automation day 1, far in the past, so the last reward time lies
            // long before now.
            Manager<DailyRewardsManager>.Instance.LastRewardTime = DateTime.FromOADate(1);
        }
        [CommandHandler]
        public static void SimulateCloudSaveSyncCompleted() {
            // Creates a new meta entity with the sync-completed flag set.
            Contexts.sharedInstance.meta.CreateEntity().flagCloudSaveSyncCompleted = true;
        }
        [CommandHandler]
        public static void ScheduleQuests(float seconds) {
             // Schedules the notification that many seconds from now in local time, with
             // default(DateTime) as the third argument.
             _notificationService.ScheduleNotification(DateTime.Now.AddSeconds(seconds), "Quests", default(DateTime)); 
        }
        [CommandHandler]
        public static void ScheduleMatch(float seconds) {
             _notificationService.ScheduleNotification(DateTime.Now.AddSeconds(seconds), "Match", default(DateTime)); 
        }

        [CommandHandler]
        public static void SimulateRewardedReadyEntitas() {
            // Creates a Rewarded AdReady entity through AdService without an ad actually being
            // loaded.
            _adService.CreateAdReady(Common.AdProvider.AdType.Rewarded);
        }
    }
}
