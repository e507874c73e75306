/*
 * RestartNow calls OnGameRestart on every IGameRestart component on any GameObject, then invokes
 * the static GameRestart event; FlagGameRestart only marks a new meta entity for
 * StartRestartGameSystem.
 */
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex {
	public class GameRestartService {
		
		public static BetterEvent GameRestart = new BetterEvent(10);
		
		private Contexts _contexts;
		
		public GameRestartService(Contexts contexts) {
			_contexts = contexts;
		}

		public void RestartNow() {
			//let every listener know that game is being restarted
			var objects = Resources.FindObjectsOfTypeAll<GameObject>();
			// FindObjectsOfTypeAll also returns inactive objects and loaded prefab assets, so
			// their IGameRestart components are notified too.
			foreach (var go in objects) { 
				var components = go.GetComponents<IGameRestart>(); 
				if (components != null) {
					foreach(var component in components){
						if (component != null) {
							component.OnGameRestart();
						}
					}
				}
			}
			GameRestart.Invoke();
		}

		public void FlagGameRestart() {
			_contexts.meta.CreateEntity().flagRestartGame = true;
		}
	}
}
