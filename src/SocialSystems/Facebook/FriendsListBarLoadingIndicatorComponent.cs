/*
 * Unique UI component referencing the friends-list bar loading indicator.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalvevex.Common.GUI;

namespace Zalvevex.SocialSystems.Facebook {
    [Ui]  [Unique]
    public class FriendsListBarLoadingIndicatorComponent : IComponent {
        public ILoadingIndicator indicator;
    }
}
