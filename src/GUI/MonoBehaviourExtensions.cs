/*
 * Shorthand extensions that deactivate or activate the whole GameObject a component sits on.
 */
using UnityEngine;

namespace Zalvevex.GUI
{
	public static class MonoBehaviourExtensions
	{
		public static void Hide(this Component obj)
		{
			obj.gameObject.SetActive(false);
		}

		public static void Show(this Component obj)
		{
			obj.gameObject.SetActive(true);
		}
	}
}
