/*
 * Tilts a transform according to its horizontal speed. Each Update smooths the speed from the
 * change in position. When visible, it rotates the chosen axes away from the source angle in
 * proportion to that speed, keeping the other axes' current angles. Calling Reset after moving the
 * transform abruptly keeps the jump from reading as speed.
 */
using Zalvevex;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Zalvevex.GUI
{
	public class ViewRotator
	{
		protected Transform _transform;
		protected float _prevPosition;
		protected float _prevSpeed;
		protected float _scrAngle;
		protected float _maxSpeed = 100;
		protected float _deltaAngle = 40;
		protected Vector3 _rotationAxes = new Vector3(0, 1, 0);

		public ViewRotator (Transform transform)
		{
			_transform = transform;
			// The source angle is the world yaw at construction.
			_scrAngle = _transform.eulerAngles.y;
			Reset();
		}

		public void Reset ()
		{
			_prevSpeed = 0;
			_prevPosition = _transform.position.x;
		}

		public float SrcAgle
		{
			get { return _scrAngle; }
			set { _scrAngle = value; }
		}

		public Vector3 RotationAxes
		{
			get { return _rotationAxes; }
			set { _rotationAxes = value; }
		}

		public float DeltaAngle
		{
			get { return _deltaAngle; }
			set { _deltaAngle = value; }
		}

		public void Update (bool isVisible)
		{
			// With zero deltaTime, such as while paused, the previous speed is reused instead of
			// dividing by zero.
			float speed = Time.deltaTime > 0 ? (_transform.position.x - _prevPosition) / Time.deltaTime : _prevSpeed;
			// Moves 30% toward the new reading: from 0 with a raw speed of 100 gives 30.
			speed = Mathf.Lerp(_prevSpeed, speed, 0.3f);
			_prevSpeed = speed;
			_prevPosition = _transform.position.x;
			// Position and speed are tracked even while invisible, so the tilt doesn't jump when
			// the object becomes visible.
			if (!isVisible)
			{
				return;
			}

			// At rest the angle is the source angle; at _maxSpeed it has moved _deltaAngle toward
			// the motion, signed by direction. Speeds over _maxSpeed keep that angle, as Lerp clamps.
			Vector3 angle = _rotationAxes * Mathf.Lerp(_scrAngle, _scrAngle - _deltaAngle * Mathf.Sign(speed), Mathf.Abs(speed)/_maxSpeed);
			Vector3 euler = _transform.localEulerAngles;
			// The axes vector acts as a 0/1 mask: with (0,1,0), y takes the computed angle while x
			// and z keep their current values.
			angle.x += euler.x * (1.0f - _rotationAxes.x);
			angle.y += euler.y * (1.0f - _rotationAxes.y);
			angle.z += euler.z * (1.0f - _rotationAxes.z);
			_transform.localRotation = Quaternion.Euler(angle);
		}
	}
}
