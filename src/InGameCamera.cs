/*
 * Follows the kicker during play, smoothing position and aim toward a point distanceFromAvatar
 * along z from the avatar. For transitionTime seconds after entering, it uses the transition
 * speeds and aims from the destination point. After that it switches to the gameplay speeds.
 * Height follows the look target, a blend of ball and boy positions, clamped between minHeight and
 * maxHeight.
 */
using System;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex
{
	public class InGameCamera : CameraState
	{
		[Serializable]
		public struct SpeedParams
		{
			public float lookSpeed;
			public float verticalMoveSpeed;
			public float horizontalMoveSpeed;
		}

		public Transform boyTransform;
		public Transform ballTransform;
		[Range(0,1)]
		public float ballToBoyLookRatio;
		public SpeedParams gameSpeed;
		public SpeedParams transitionSpeed;

		public float minHeight = 0.5f;
		public float maxHeight = 1f;
		public float cameraMoveDelay = 0.5f;
		public float cameraMoveTime = 3f;

		public float distanceFromAvatar = 3f;
		public float transitionTime = 1f;

		private Transform _transform;
		private float _enterTime;
		private Vector3 _positionCached;

		void Awake()
		{
			_transform = transform;
		}

		public override void OnEnter()
		{
			base.OnEnter();
			_enterTime = Time.time;
			// Starting from the current local position keeps the camera from jumping on entry.
			_positionCached = _transform.localPosition;
		}

		public override void OnUpdate()
		{
			var speed = IsInTransition ? transitionSpeed : gameSpeed;
			var smoothDelta = Time.smoothDeltaTime;

			var dstPosition = DstPosition;

			_transform.rotation = Quaternion.Lerp(_transform.rotation, DstRotation, speed.lookSpeed*smoothDelta);

			// Horizontal and vertical movement use separate speeds, so the y from this lerp is
			// replaced on the next line.
			var cached = Vector3.Lerp(_positionCached, dstPosition, speed.horizontalMoveSpeed * smoothDelta);
			cached.y = Mathf.Lerp(_positionCached.y, dstPosition.y, speed.verticalMoveSpeed * smoothDelta);

			_positionCached = cached;
			_transform.localPosition = _positionCached;
		}

		public bool IsInTransition { get { return _enterTime + transitionTime > Time.time; } }

		protected Vector3 LookTarget {
			// A ratio of 0 looks at the ball, and a ratio of 1 looks at the boy.
			get { return Vector3.Lerp(ballTransform.position, boyTransform.position, ballToBoyLookRatio); }
		}

		protected Quaternion DstRotation
		{
			get
			{
				// During the transition the aim is taken from the destination, so the view already
				// faces its final direction while the camera is still moving.
				return Quaternion.LookRotation((IsInTransition
					? LookTarget - DstPosition
					: LookTarget - _transform.localPosition));
			}
		}

		protected Vector3 DstPosition
		{
			get
			{
				var dstPosition = Zalvevex.Common.Manager<KickerController>.Instance.transformCached.localPosition;
				dstPosition.z += distanceFromAvatar;
				dstPosition.y = Mathf.Clamp(LookTarget.y, minHeight, maxHeight);
				return dstPosition;
			}
		}
	}
}
