using UnityEngine;

namespace Zalvevex.Common.GUI
{
	/// <summary>
	/// Named positions for ModalWindowParams.Position, which callers also set straight from a
	/// TextAnchor.
	/// </summary>
	public static class ModalWindowPosition
	{
		public const TextAnchor Middle = TextAnchor.MiddleCenter;
	}
}
