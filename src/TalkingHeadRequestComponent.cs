/*
 * A queued talking-head message together with the event that should show it.
 */
using Entitas;

namespace Zalvevex
{
	public class TalkingHeadRequestComponent : IComponent
	{
		public string message;
		public TalkingHeadEvent messageEvent;
	}
}
