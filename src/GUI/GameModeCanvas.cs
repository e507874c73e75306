/*
 * Opens this canvas's Window while the enclosing GameModeSceneRoot's mode is active and closes it
 * otherwise. References are cached in Awake. Start subscribes to the root's Enabled and Disabled
 * events and then applies the current state, since the mode may already be active when the canvas
 * starts.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.GUI{
	[RequireComponent(typeof(Common.GUI.Window))]
	public class GameModeCanvas : MonoBehaviour {

		private GameModeSceneRoot _root;
		private Common.GUI.Window _window;
		private CanvasGroup _canvasGroup;
		private GraphicRaycaster _raycaster;
		
		private void Awake()
		{
			_root = GetComponentInParent<GameModeSceneRoot>();
			_canvasGroup = GetComponent<CanvasGroup>();
			_raycaster = GetComponent<GraphicRaycaster>();
			_window = this.GetComponent<Common.GUI.Window>();
		}

		private void Start(){
			
			_root.Enabled.Add(HandleEnabled);
			_root.Disabled.Add(HandleDisabled);
			
			SetActive(_root.IsModeActive);
		}

		private void HandleEnabled(){
			SetActive(true);
		}
		
		private void HandleDisabled(){
			SetActive(false);
		}

		private void SetActive(bool isActive){
			if(isActive) 
				_window.Open();
			else 
				_window.Close();
		}
	}
}
