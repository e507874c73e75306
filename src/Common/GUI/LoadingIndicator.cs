/*
 * Shows and hides a loading indicator by toggling its GameObject and an optional Animator on the
 * same object. On brings the indicator in front of its siblings and scales it by _scale. Off sends
 * it behind them and restores unit scale.
 */
using UnityEngine;
using UnityEngine.
	UI;

namespace Zalvevex.Common.GUI
{
	public class LoadingIndicator
		: MonoBehaviour, ILoadingIndicator
	{
		[SerializeField]
		protected float _speed = 10f;
		[SerializeField]
		protected
			float _scale = 1f;
		[SerializeField]
		protected Image _indicator;

		private Transform _transform;
		private Animator _animator;
		private bool
			_initialized;

		/// <summary>
		/// Reads activeSelf, so it reports true even while a parent object is inactive.
		/// </summary>
		public bool IsOn { get { return
				gameObject.activeSelf; } }

		private void Awake()
		{
			Initialize();
		}

		/// <summary>
		/// The _initialized guard lets On or Off run safely before Awake. The animator stays
		/// disabled from the start until On is called.
		/// </summary>
		private void Initialize()
		{
			if (_initialized) return;
			_initialized = true;
			_transform =
				transform;
			_animator = GetComponent<Animator>();
			SetAnimatorEnabled(false);
		}

		public void On()
		{
			Initialize();
			_transform.SetAsLastSibling();
			_transform.localScale = Vector3.one * _scale;
			Set(true);
		}

		public void Off()
		{
			Initialize();
			_transform.SetAsFirstSibling();
			_transform.localScale = Vector3.one;
			Set(false);
		}

		private void Set(bool value)
		{
			gameObject
				.SetActive(value);
			SetAnimatorEnabled(value);
		}

		private void SetAnimatorEnabled(bool isEnabled)
		{
			if (_animator != null) _animator.enabled = isEnabled;
		}
	}
}
