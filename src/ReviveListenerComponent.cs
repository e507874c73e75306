/*
 * Non-unique meta component; each registered revive listener lives on its own entity.
 */
using Entitas;

namespace Zalvevex {
	[Meta]
	public class ReviveListenerComponent: IComponent {
		public IReviveListener listener;
	}
}
