/*
 * Base class for card views whose CardSwitched is called by CardSwitchedBehaviour when a switch
 * animation state exits.
 */
using UnityEngine;

namespace Zalvevex
{
	public abstract class TrickCardController : MonoBehaviour
	{
		public abstract void CardSwitched();
	}
}
