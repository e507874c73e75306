/*
 * A UI component that links an entity to its team-join reward panel.
 */
using Entitas;
using UnityEngine;

namespace Zalvevex {
	[Ui]
	public class TeamJoinedRewardViewComponent : IComponent {
		public IPanelView instance;
	}
}
