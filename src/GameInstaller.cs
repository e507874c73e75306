/*
 * Zenject installer for the main game container. It publishes and binds the GameConfig asset and
 * the shared Contexts, then lets each feature installer add its bindings to the same container.
 */
using Zalvevex.Common;
using Zalvevex.GUI;
using Zalvevex.Migration;
using UnityEngine;
using Zenject;

namespace Zalvevex
{
    public class GameInstaller : MonoInstaller
    {
        public GameConfig gameConfig;

        /// <summary>
        /// Zenject calls this while building the container; config and context are bound before any
        /// feature installer runs.
        /// </summary>
        public override void InstallBindings()
        {
            InstallConfigAndContext();
            InstallFeatures();
        }

        protected void InstallConfigAndContext()
        {
            // Sets GameConfig.Instance before any binding, so static readers see this asset.
            gameConfig.Load();
            Container.BindInstance(gameConfig);
            // Binds whatever Contexts.sharedInstance holds at install time; after a restart, this
            // is the new instance that GameController created.
            Container.BindInstance(Contexts.sharedInstance);
        }

        protected void InstallFeatures()
        {
            // Each installer registers its feature's bindings into this shared container.
            TeamsInstaller.Install(Container);
            NetworkInstaller.Install(Container);
            AdInstaller.Install(Container);
            OnboardingInstaller.Install(Container);
            TricksInstaller.Install(Container);
            RoundStateInstaller.Install(Container);
            GameStateInstaller.Install(Container);
            AppearanceInstaller.Install(Container);
            QuestsInstaller.Install(Container);
            BallsInstaller.Install(Container);
            SocialServicesInstaller.Install(Container);
            AwardsInstaller.Install(Container);
            MatchesInstaller.Install(Container);
            RoundInfoInstaller.Install(Container);
            TreasureDataInstaller.Install(Container);
            AnalyticsInstaller.Install(Container);
            MigrationInstaller.Install(Container);
            ReviveInstaller.Install(Container);
            FreeAwardsInstaller.Install(Container);
            MenuSwitcherInstaller.Install(Container);
            iPhoneXCheckerInstaller.Install(Container);
            SaveInstaller.Install(Container);
            GameRestartInstaller.Install(Container);
            ARInstaller.Install(Container);
            ScrolledListInstaller.Install(Container);
            NotificationInstaller.Install(Container);
            SoundsServiceInstaller.Install(Container);
            InAppPopupInstaller.Install(Container);
            UiCoreInstaller.Install(Container);
        }
    }

} // namespace Zalvevex
