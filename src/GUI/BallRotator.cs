/*
 * Spins a ball about its local Y axis. While idle, its yaw follows its horizontal position.
 * Selecting it starts a spin that speeds up, slows to a low speed held while selected, then coasts
 * to a stop. The _rotating flag hands control between Update and the coroutine.
 */
using DG.Tweening;
using UnityEngine;

namespace Zalvevex.GUI
{
	public class BallRotator : MonoBehaviour
	{
		public float startSpeed = 400;
		public float acceleration = 2000;
		public float maxSpeed = 850;
		public float lowSpeed = 60;
		public float dragRotationFactor = 100;

		private bool _rotating;

		private Transform _transform;
		private MeshRenderer _meshRenderer;
		private float _dragReference;

		public bool IsSelected
		{
			get { return _isSelected;}
			set
			{
				_isSelected = value;
				if (_isSelected && !_rotating)
				{
					StartCoroutine(RotateOnClick());
				}
			}
		}
		private bool _isSelected;

		private void Awake()
		{
			_transform = transform;
			_dragReference = _transform.position.x;
			_meshRenderer = GetComponent<MeshRenderer>();
		}

		private void OnEnable()
		{
			// Deactivating the object stops the coroutine and leaves _rotating true; clearing it
			// here lets Update and new spins run again.
			_rotating = false;
		}

		private void Update()
		{
			if (_meshRenderer.isVisible && !_rotating)
			{
				// The offset from _dragReference maps linearly to yaw: with a factor of 100,
				// moving 0.5 units right turns the ball 50 degrees.
				_transform.localRotation = Quaternion.Euler(0, (_transform.position.x - _dragReference) * dragRotationFactor, 0);
			}
		}

		private System.Collections.IEnumerator RotateOnClick()
		{
			float acc = acceleration;
			float speed = startSpeed;
			_rotating = true;

			while (speed > 0)
			{
				Quaternion rot = Quaternion.AngleAxis(speed * Time.deltaTime, new Vector3(0, 1, 0));
				_transform.localRotation *= rot;

				// Once past maxSpeed, the acceleration stays negative for the rest of the spin.
				// With the defaults, speed climbs from 400 at 2000 per second, then falls back
				// toward 60.
				if (speed > maxSpeed)
				{
					acc = -Mathf.Abs(acc);
				}

				if (speed > lowSpeed)
				{
					speed += acc * Time.deltaTime;
				}
				else if (IsSelected)
				{
					speed = lowSpeed;
				}
				else
				{
					// If the ball is not selected and speed is at or below lowSpeed, the spin
					// decays at a tenth of the rate until it reaches zero.
					speed += acc * 0.1f * Time.deltaTime;
				}
				yield return null;
			}

			// Rebases the reference so Update's formula yields the current yaw, so idle tracking
			// resumes without a jump.
			_dragReference = _transform.position.x - (_transform.localRotation.eulerAngles.y / dragRotationFactor);
			_rotating = false;
		}
	}
}
