/*
 * Builds the state machinery by hand instead of booting the game: new shared contexts, a Zenject
 * container filled by GameStateInstaller, and a GameStateSystem injected from it. It then checks
 * that changes made on the resolved GameStateService reach a registered listener once the systems
 * have executed.
 */
using System.Collections.Generic;
using UnityEngine;
using Zalvevex;
using Zenject;
using Xunit;

namespace Tests
{
    [Collection("Engine")]
    public class GameStateTests
    {
        class Listener : IGameStateListener
        {
            public readonly List<string> Calls = new List<string>();

            public void StateChanged(GameState prev, GameState current)
            {
                Calls.Add(prev + ">" + current);
            }
        }

        // The services come from the container as GameStateInstaller binds them; Entitas runs the systems.
        [Fact]
        public void SetStateReachesARegisteredListenerThroughTheSystems()
        {
            Engine.Reset();
            var contexts = new Contexts();
            // Set as the shared instance so code that reads Contexts.sharedInstance sees the same
            // contexts the container hands out.
            Contexts.sharedInstance = contexts;
            var container = new DiContainer();
            container.BindInstance(contexts);
            container.BindInstance(ScriptableObject.CreateInstance<GameConfig>());
            GameStateInstaller.Install(container);
            var systems = new GameStateSystem(contexts, container.Resolve<GameConfig>());
            systems.IncjectSelfAndChildren(container);
            systems.Initialize();

            var service = container.Resolve<GameStateService>();
            var listener = new Listener();
            service.AddGameStateListener(listener);
            service.SetState(GameState.MainMenu);
            systems.Execute();
            service.RequestStateChange(GameState.Endless);
            systems.Execute();
            // The list below holds a single MainMenu>Endless entry, so this extra Execute after
            // the request must not report the change a second time.
            systems.Execute();

            // The first entry's previous state is None, the state before anything was set.
            Assert.Equal(new[] { "None>MainMenu", "MainMenu>Endless" }, listener.Calls);
            Assert.Same(service, container.Resolve<GameStateService>());
            Assert.True(service.IsEndlessMode());
        }
    }
}
