/*
 * Interface for objects told the new Vector3 position after a reposition.
 */
using UnityEngine;

namespace Zalvevex.AR {
	public interface IRepositionListener {
		void Repositioned(Vector3 newPos);
	}
}
