/*
 * Lets the player orbit the customization camera sideways by dragging, clamped to plus or minus
 * _maxAngle, while turning the avatar as well. When no drag is active it uses the menu camera's
 * update instead.
 */
using DG.Tweening;
using UnityEngine;

namespace Zalvevex
{
	public class CustomizationCamera : MenuCamera
	{
		[SerializeField]
		protected Transform _lookTarget;

		[SerializeField]
		protected float _maxAngle = 30;

		private bool _isDragging;
		private float _prevPos;
		private float _totalAngle;
		private Transform _avatarContainer;

		protected override void Awake()
		{
			base.Awake();
			_avatarContainer = Zalvevex.Common.Manager<KickerController>.Instance.transform;
		}

		public override void OnUpdate()
		{
			if (_isDragging == false)
			{
				base.OnUpdate();
				return;
			}

			// Horizontal pointer travel is scaled so that dragging across the full screen width
			// equals _maxAngle degrees.
			var rotationAngle = (Input.mousePosition.x - _prevPos) / Screen.width * _maxAngle;
			var newAngle = Mathf.Clamp(_totalAngle + rotationAngle, -_maxAngle, _maxAngle);
			// Rotates by the difference between the old and new totals, so the clamp stops the
			// motion at the limit.
			CameraTransform.RotateAround(_lookTarget.position, Vector3.up, _totalAngle - newAngle);
			// The avatar turns with the same sign, by up to 120 minus _maxAngle degrees at full
			// deflection. It uses the total from before this frame's move.
			_avatarContainer.localEulerAngles = new Vector3(0,
				Mathf.Sign(_totalAngle) * Mathf.Lerp(0, 120 - _maxAngle, Mathf.Abs(_totalAngle) / _maxAngle), 0);
			_totalAngle = newAngle;

			_prevPos = Input.mousePosition.x;
		}

		public void BeginDrag()
		{
			_isDragging = true;
			_prevPos = Input.mousePosition.x;
			_totalAngle = 0;
		}

		public void EndDrag()
		{
			_isDragging = false;
			// Eases the avatar back to its zero rotation over 0.3 seconds.
			_avatarContainer.DOLocalRotate(Vector3.zero, .3f);
		}
	}
}
