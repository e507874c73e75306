/*
 * Registers this loading indicator in a UI entity so the friends-list bar systems can switch it on
 * and off.
 */
using Zalvevex.Common.GUI;
using UnityEngine;
using Zenject;

namespace Zalvevex.Endless.UI.ResultScreen {
    [RequireComponent(typeof(LoadingIndicator))]
    public class FriendsListLoadingIndicator : LoadingIndicator {
        [Inject]
        private void Inject(Contexts contexts) {
            var entity = contexts.ui.CreateEntity();
            entity.AddFriendsListBarLoadingIndicator(this);
        }
    }
}
