/*
 * On screens the injected iPhoneXChecker flags, sets the CanvasScaler reference resolution to 800
 * by 947 in Awake; otherwise the inspector value stays. Injection must happen before Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.GUI{
	
	[RequireComponent(typeof(CanvasScaler))]
	public class iPhoneXCanvas : MonoBehaviour{
		iPhoneXChecker _iPhoneXChecker;

		[Inject]
		protected void Inject( iPhoneXChecker iPhoneXChecker ) {
			_iPhoneXChecker = iPhoneXChecker;
		}

		public void Awake() {
			if ( _iPhoneXChecker.Check() ) {
				var canvasScaler = GetComponent<CanvasScaler>();
				canvasScaler.referenceResolution = new Vector2(800, 947);
			}
		}
	}
}
