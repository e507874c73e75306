/*
 * Builds and runs the Entitas system tree for the game. Start seeds Unity's random generator and
 * adds all feature systems to one root feature. It then injects them from the Zenject container,
 * initializes them and executes the tree once per frame from a coroutine. On game restart it tears
 * the tree down, clears the container, resets the contexts, installs a fresh shared Contexts and
 * reloads MainScene, which starts the cycle over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Entitas;
using UnityEngine.SceneManagement;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex {

    public class GameController : MonoBehaviour, IGameRestart
    {
        [Inject]
        private readonly GameConfig _config;
        [Inject]
        private readonly Contexts _contexts;

        [Inject]
        private DiContainer _container;

        private InjectableFeature _systems;

        void Start()
        {
            // With a fixed seed, UnityEngine.Random yields the same sequence on every launch.
            UnityEngine.Random.InitState(44);
            CreateSystemRoot();
            CreateSystems(_contexts, _config);
            // Injection comes before Initialize so systems already have their dependencies when
            // they initialize.
            InitializeSystems();
            StartCoroutine(UpdateCoroutine());
        }

        private void CreateSystemRoot()
        {
            _systems = new InjectableFeature("Root system");
        }

        /// <summary>
        /// Systems execute in the order they are added: the network and migration systems run first
        /// each frame, and DestroySystem and RestartGameSystem run last.
        /// </summary>
        private void CreateSystems(Contexts contexts, GameConfig gameConfig)
        {
            _systems.Add(new PersistentNetworkSystem(contexts));
            _systems.Add(new MigrationSystem(contexts, gameConfig));
            _systems.Add(new NetworkSystem(contexts));
            _systems.Add(new GameVersionSystem(contexts, gameConfig));
            _systems.Add(new RemoteSettingsSystem(contexts, gameConfig));
            _systems.Add(new AdsSystem(contexts, gameConfig));
            _systems.Add(new InAppSystem(contexts, gameConfig));
            _systems.Add(new GameStateSystem(contexts, gameConfig));
			_systems.Add(new RoundStateSystem(contexts, gameConfig));
            _systems.Add(new ARSystems(contexts));
            _systems.Add(new AppearanceSystem(contexts, gameConfig));
            _systems.Add(new ReviveSystem(contexts, gameConfig));
            _systems.Add(new TrickSystem(contexts, gameConfig));
            _systems.Add(new LastRoundInfoSystem(contexts, gameConfig));
            _systems.Add(new OnboardingSystem(contexts, gameConfig));
            _systems.Add(new ExperienceSystem(contexts, gameConfig));
            _systems.Add(new AwardSystems(contexts, gameConfig));
            _systems.Add(new FreeAwardsSystem(contexts, gameConfig));
            _systems.Add(new EndlessModeSystem(contexts, gameConfig));
            _systems.Add(new RateUsSystem(contexts, gameConfig));
            _systems.Add(new SocialSystem(contexts, gameConfig));
            _systems.Add(new MenuSwitcherSystem(contexts, gameConfig));
            _systems.Add(new UpdatePanelsSystem(contexts, gameConfig));
            _systems.Add(new InitScriptsSystem(contexts, gameConfig));
            _systems.Add(new DailyRewardsSystem(contexts, gameConfig));
            _systems.Add(new MatchesSystem(contexts, gameConfig));
            _systems.Add(new TeamsSystem(contexts, gameConfig));
            _systems.Add(new TalkingHeadSystem(contexts, gameConfig));
            _systems.Add(new BlurredBackgroundSystem(contexts, gameConfig));
            _systems.Add(new StatsSystem(contexts, gameConfig));
            _systems.Add(new InitialOfferSystem(contexts, gameConfig));
            _systems.Add(new CurrencySystem(contexts, gameConfig));
            _systems.Add(new LockSocialPanelSystem(contexts, gameConfig));
            _systems.Add(new NotificationSystem(contexts, gameConfig));
            _systems.Add(new AnalyticsSystem(contexts, gameConfig));
            _systems.Add(new TreasureDataSystem(contexts, gameConfig));
            _systems.Add(new SaveSystem(contexts, gameConfig));
            _systems.Add(new DestroySystem(contexts, gameConfig));
            _systems.Add(new RestartGameSystem(contexts));
        }

        private void InitializeSystems()
        {
            _systems.IncjectSelfAndChildren(_container);
            _systems.Initialize();
        }

        IEnumerator UpdateCoroutine()
        {
            // Execute runs once per frame for as long as this object stays active, and the
            // coroutine stops with the object.
            while (true)
            {
                _systems.Execute();
                yield return null;
            }
        }

        public void OnGameRestart()
        {
            // StartCoroutine fails on an inactive object, so the restart is skipped in that case.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(RestartGameCoroutine());
            }
        }

        IEnumerator RestartGameCoroutine()
        {
            // Waiting one frame lets the current frame's execution finish before teardown.
            yield return null;
            // Reactive systems stop collecting changes before the teardown and the context reset.
            _systems.DeactivateReactiveSystems();
            _systems.TearDown();
            _systems = new InjectableFeature();

            _container.UnbindAll();
            _container = new DiContainer();

            _contexts.Reset();
            // A new shared Contexts is created so GameInstaller binds a fresh instance when
            // MainScene loads again.
            Contexts.sharedInstance = new Contexts();

            yield return null;
            // Single mode replaces every loaded scene.
            SceneManager.LoadSceneAsync("MainScene", LoadSceneMode.Single);
        }
	}

}
