/*
 * On screens the injected iPhoneXChecker flags, shrinks and lowers this RectTransform and
 * registers it as the static Current, again each time its parent GameModeSceneRoot raises Enabled.
 * On other screens it only caches its Transform.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.GUI {
	[RequireComponent(typeof(RectTransform))]
	public class SafeArea : MonoBehaviour {
		iPhoneXChecker _iPhoneXChecker;
		private GameModeSceneRoot _root;


		[Inject]
		protected void Inject(iPhoneXChecker iPhoneXChecker, GameStateService gameStateService) {
			_iPhoneXChecker = iPhoneXChecker;

		}

		void Awake() {
			
			// Awake reads the injected checker, so injection must have run first. _root is only
			// looked up inside this branch, which is why Start returns at once on unflagged
			// screens.
			if ( _iPhoneXChecker.Check() ) {
				var transform = GetComponent<RectTransform>();

				//temp values
				transform.sizeDelta = new Vector2(0f, -72.5f);

				transform.localPosition += new Vector3( 0, -10, 0 );
				LayoutRebuilder.ForceRebuildLayoutImmediate( transform );
				_root = GetComponentInParent<GameModeSceneRoot>();
			}

			TransformCached = transform;
		}

		void Start() {
			if ( _root == null ) {
				return;
			}

			if ( _root.IsModeActive ) {
				Current = this;
			}

			_root.Enabled.Add( SetCurrentToThis );
		}

		public static SafeArea Current {
			get; protected set;
		}

		protected void SetCurrentToThis() {
			Current = this;
		}

		public Transform TransformCached {
			get; protected set;
		}
	}
}
