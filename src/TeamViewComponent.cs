/*
 * A UI component that links an entity to a team frame view.
 */
using Entitas;
using UnityEngine;

namespace Zalvevex
{
	[Ui]
	public class TeamViewComponent : IComponent
	{
		public IFrameView instance;
	}
}
