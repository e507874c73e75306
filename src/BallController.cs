/*
 * Moves a ball with its own simple physics. Each frame Update adds gravity to a stored velocity,
 * moves the local position, and calls Bounce when the ball drops below the kicker's local height
 * while falling. Bounce reflects and halves the velocity and marks the ball failed; a failed ball
 * that is nearly still is snapped to the kicker height and stopped. The trajectory helpers solve
 * the constant-gravity equation so that MoveToPosition can set a velocity that reaches a target in
 * a given time. Reset, ResetPos and Restart work on the shared moving and failed flags, and AR
 * state or reposition callbacks put the ball back at the current trick's desired position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvevex.AR;
using UnityEngine;
using Zenject;

namespace Zalvevex
{
	public class BallController : Common.Base, IARListener, IRepositionListener
	{
		public Shader transparentShader;
		public Shader defaultShader;
		
		public Vector3 gravity = new Vector3(0, -9, 0);
		public float radius = 0.1f;
		public float fadeOutTime = 0.1f;

		/// <summary>
		/// Velocity in units per second, integrated each frame in Update and reflected in Bounce.
		/// </summary>
		private Vector3 _velocity = Vector3.zero;
		private bool _isMoving = true;
		private bool _useGravity = true;
		
		private Vector3 _angularVelocityNormalized;
		private float _angularVelocityMagnitude = 0;

		/// <summary>
		/// Set by every Bounce and cleared by ResetPos and Restart; Reset only acts while it is
		/// true.
		/// </summary>
		private bool _isFailed = false;

		private BallItemInstance _ballItemInstance;

		/// <summary>
		/// Time.time of the last FadeIn, which FadeOut uses to ignore fade-outs that come too soon.
		/// </summary>
		private float _lastFadeInTime;

		private Transform _parent;
		public Transform Parent
		{
			get { return _parent; }
		}
		public bool IsMoving {
			get {
				return _isMoving;
			}
			set {
				_isMoving = value;
			}
		}
		public bool ForceRotation { get; set; }
		

		/// <summary>
		/// Registers for AR state and reposition callbacks on injection; both callbacks end in
		/// ResetPos.
		/// </summary>
		[Inject]
		protected void Init(AR.ARService service)
		{
			service.AddARListener(this);
			service.AddRepositionListener(this);
		}

		/// <summary>
		/// Publishes this ball through the static Instance and TrickDefinition.Ball, and leaves it
		/// still until Restart or the IsMoving setter starts it.
		/// </summary>
		protected override void Awake ()
		{
			base.Awake ();
			_parent = _transform.parent;
			Instance = this;
			TrickDefinition.Ball = this;
			_isMoving = false;
			_ballItemInstance = GetComponent<BallItemInstance>();
		}

		protected override void Start()
		{
			base.Start();
			// Starts a slow idle spin of 90 degrees per second about a random axis.
			_angularVelocityNormalized = UnityEngine.Random.insideUnitSphere;
			_angularVelocityMagnitude = 90;
		}

		private void OnDestroy()
		{
		}

		
		/// <summary>
		/// Current instance
		/// </summary>
		/// <value>The instance.</value>
		public static BallController Instance { get; protected set; }
		
		
		#region Rotation


		/// <summary>
		/// Picks a new random axis and a spin speed between 120 and 500 degrees per second.
		/// </summary>
		public void Rotate() {
			_angularVelocityNormalized = UnityEngine.Random.insideUnitSphere;
			_angularVelocityMagnitude = UnityEngine.Random.Range(120f, 500f);
		}
		#endregion
		
		
		public BallAsset EquippedBall
		{
			get { return _ballItemInstance.EquippedBall; }
		}
		public void Equip(BallAsset ball)
		{
			_ballItemInstance.EquipBall(ball);
		}
		
		/// <summary>
		/// Linear search by asset name over the equipped item's config; returns null when no name
		/// matches.
		/// </summary>
		public BallAsset GetBallByName(string aId)
		{
			return ItemConfig.ToList().Find(ball => ball.name == aId);
		}

		#region Bouncing Logic
		public void Bounce(Vector3 normal) {
			// The ball only stops when it is already failed, so the first contact after a reset or
			// restart always rebounds.
			if (_velocity.sqrMagnitude < 0.1f && _isFailed)
			{
				_velocity = Vector3.zero;
				// Snaps local height to the kicker height so the stopped ball rests on the ground plane.
				_transform.localPosition = new Vector3(_transform.localPosition.x, Common.Manager<KickerController>.Instance.transformCached.localPosition.y, _transform.localPosition.z);
				_isMoving = false;
			}
			else
			{
				// Reflects velocity about the normal as v minus 2(v·n)n, then halves it: falling
				// at (1, -4, 0) onto Vector3.up gives (1, 4, 0), then (0.5, 2, 0).
				_velocity -= 2 * Vector3.Dot(_velocity, normal) * normal;
				_velocity *= 0.5f;
			}
			// The sound gets the squared speed after the bounce, which is zero when the ball was
			// just stopped.
			Common.Manager<BallSounds>.Instance.OnGroundBounce(_velocity.sqrMagnitude);

			_isFailed = true;
		}

		#endregion

		#region Item Config
		public IEnumerable<BallAsset> ItemConfig
		{
			get {
				return _ballItemInstance.Config;
			}
		}
		
		public Transform LookTarget
		{
			get { return _ballItemInstance.GraphicsTransform ; }
		}
		public Transform GraphicsTransform
		{
			get { return _ballItemInstance.GraphicsTransform; }
		}
		#endregion

		/// <summary>
		/// Does nothing unless the ball has bounced since the last reset or restart.
		/// </summary>
		public void Reset()
		{
			if (!_isFailed)
				return;

			ResetPos();
		}

		private void ResetPos()
		{
			_isMoving = false;
			Vector3 newPos = TrickManager.CurrentState.DesiredBallPosition;
			_transform.localPosition = newPos;
			_isFailed = false;
		}

		/// <summary>
		/// Starts flight with gravity on, using whatever Velocity was set beforehand, for example
		/// by MoveToPosition.
		/// </summary>
		public void Restart()
		{
			UseGravity = true;
			_isMoving = true;
			_isFailed = false;
		}

		private void Update() {
			var dt = Time.deltaTime;

			if (_isMoving && !Common.PauseManager.IsPaused) {
				Vector3 newPos = _transform.localPosition;

				// Gravity is added before the position step, so this frame's move already uses the
				// updated velocity.
				if (_useGravity) {
					_velocity += gravity * dt;
				}

				newPos += _velocity * dt;

				_transform.localPosition = newPos;

				// Requiring downward velocity keeps a just-reflected ball that is still under the
				// plane from bouncing again on the next frame.
				if (newPos.y < Common.Manager<KickerController>.Instance.transformCached.localPosition.y && _velocity.y < 0) // check if below Zero Point
				{
					Bounce(Vector3.up);
				}
			}

			if (_isMoving || ForceRotation)
			{
				// Spins only the graphics child, by the angular speed times the frame time around
				// the stored axis.
				_ballItemInstance.GraphicsTransform.localRotation *= Quaternion.AngleAxis(_angularVelocityMagnitude * dt, _angularVelocityNormalized);
			}
		}

		/// <summary>
		/// Predicts the world position one frame ahead using Time.smoothDeltaTime, always adding
		/// gravity.
		/// </summary>
		public Vector3 NextFramePosition
		{
			get
			{
				Vector3 nextFrameVelocity = _velocity + gravity * Time.smoothDeltaTime;
				return _transform.position + nextFrameVelocity * Time.smoothDeltaTime;
			}
		}

		public float GetTimeToHeight(float height)
		{
			return GetTimeToHeight(height, _velocity.y);
		}

		/// <summary>
		/// Solves dstHeight = vy·t + g·t²/2 for vy; with dstHeight 1, duration 1 and gravity -9 it
		/// gives 1 + 4.5 = 5.5.
		/// </summary>
		public float CalculateYVelocity(float duration, float dstHeight)
		{
			return dstHeight / duration - gravity.y * duration * 0.5f;
		}

		/// <summary>
		/// Sets Velocity so the ball reaches position after duration seconds. When the needed
		/// upward speed is below minVy, it uses minVy instead and takes the flight time from
		/// GetTimeToHeight, spreading the horizontal distance over that time.
		/// </summary>
		public void MoveToPosition(Vector3 position, float duration, float minVy = 0)
		{
			float newTimeEstimate = duration;
			float dh = position.y - transformCached.position.y;
			float vy = dh / duration - gravity.y * newTimeEstimate * 0.5f;

			if (vy < minVy)
			{
				vy = minVy;
				newTimeEstimate = GetTimeToHeight(position.y, vy);
			}

			float vx = (position.x - transformCached.position.x) / newTimeEstimate;
			float vz = (position.z - transformCached.position.z) / newTimeEstimate;

			Velocity = new Vector3(vx, vy, vz);
		}

		public void MoveToNextTrick(Vector3 offset)
		{
			// When the current and next trick share a definition, MinExitSpeed is the floor on
			// upward speed; otherwise MinTransitionSpeed is.
			bool sameTrick = TrickManager.CurrentState.Definition == TrickManager.CurrentState.Next.Definition;

			MoveToPosition(TrickManager.CurrentState.Next.DesiredBallPosition + offset, TrickManager.NextTrickTransitionTime,
				sameTrick ? TrickManager.CurrentState.Definition.MinExitSpeed: TrickManager.CurrentState.Definition.MinTransitionSpeed);
		}

		public void MoveToNextTrick()
		{
			MoveToNextTrick(Vector3.zero);
		}

		public void FadeIn()
		{
			_ballItemInstance.FadeIn();
			_lastFadeInTime = UnityEngine.Time.time;
		}

		public void FadeOut()
		{
			// Fade-outs within fadeOutTime seconds of the last FadeIn are dropped.
			if (UnityEngine.Time.time - _lastFadeInTime < fadeOutTime)
				return;
			
			_ballItemInstance.FadeOut();
		}

		#region Helpers
		/// <summary>
		/// Returns the later root of y0 + vy·t + g·t²/2 = height, with y0 the world y. For vy 9, y0
		/// 0, height 0 and gravity -9, c is 81 and the roots are 2 and 0, so 2 is returned. A
		/// height that is never reached gives c of zero or less and returns 0.
		/// </summary>
		protected float GetTimeToHeight(float height, float vy)
		{
			float c = vy * vy - 2 * gravity.y * (transformCached.position.y - (height));
			if (c > 0)
			{
				float r1 = -(vy + Mathf.Sqrt(c)) / gravity.y;
				float r2 = -(vy - Mathf.Sqrt(c)) / gravity.y;

				return Mathf.Max(r1, r2);
			}

			return 0;
		}
		#endregion

		public Vector3 Velocity {
			get {
				return _velocity;
			}
			set {
				_velocity = value;
			}
		}

		public bool IsFailed {
			get {
				return _isFailed;
			}
		}

		public bool UseGravity {
			get {
				return _useGravity;
			}
			set {
				_useGravity = value;
			}
		}

		public Vector3 AngularVelocityNormalized {
			get {
				return _angularVelocityNormalized;
			}
			set {
				_angularVelocityNormalized = value;
			}
		}

		public float AngularVelocityMagnitude
		{
			get { return _angularVelocityMagnitude; }
			set { _angularVelocityMagnitude = value; }
		}

		/// <summary>
		/// Any AR state change puts the ball back at the trick position and stops it, failed or
		/// not.
		/// </summary>
		public void ARStateChanged(bool newValue)
		{
			ResetPos();
		}

		public void Repositioned(Vector3 newPos)
		{
			ResetPos();
		}
	}
}
