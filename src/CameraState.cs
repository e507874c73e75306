/*
 * Base for camera behaviours run by CameraStateMachine. Init stores the owning machine, then the
 * machine calls OnEnter, OnUpdate on each late frame, and OnExit.
 */
using UnityEngine;

namespace Zalvevex
{
	public class CameraState : MonoBehaviour
	{
		public CameraStateMachine StateMachine { get; private set; }

		public virtual void Init(CameraStateMachine parent)
		{
			StateMachine = parent;
		}

		public virtual void OnEnter()
		{
		}

		public virtual void OnExit()
		{
		}

		public virtual void OnUpdate()
		{
		}
	}
}
