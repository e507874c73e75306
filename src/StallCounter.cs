/*
 * Shows a fill bar while TrickManager is in a StallTrickState and hides the group on any other
 * state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex{
	public class StallCounter : MonoBehaviour, IGameRestart{

		[SerializeField]private Image _fill;

		private CanvasGroup _canvasGroup;

		void Start () {
			_canvasGroup = GetComponent<CanvasGroup>();
			_canvasGroup.alpha = 0;
			TrickManager.StateChanged.Add(StateChanged);
		}


		public void OnGameRestart(){
			TrickManager.StateChanged.Remove( StateChanged );
		}

		private void StateChanged( TrickManager.StateChangeData data ) {
			var state = data.next as StallTrickState;
			if ( state != null ) {
				StartCoroutine( Routine( state ) );
			} else {
				_canvasGroup.alpha = 0;
			}
		}

		private IEnumerator Routine ( StallTrickState trick ) {
			yield return new WaitForSeconds( Time.time - trick.SnapTime );
			_canvasGroup.alpha = 1;
			while ( Time.time < trick.ReleaseTime ) {
				// The fill shrinks from full to empty as time runs from SnapTime to ReleaseTime.
				// For example, snap 10, release 12 and time 11 give InverseLerp 0.5 and an x scale
				// of 0.5.
				_fill.rectTransform.localScale = new Vector3( 1 - Mathf.InverseLerp( trick.SnapTime, trick.ReleaseTime, Time.time), 1, 1 );
				yield return null;
			}
			_canvasGroup.alpha = 0;
		}
	}
}
