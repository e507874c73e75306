/*
 * Ties a sibling PanelManager to the parent mode root. The manager is activated when the mode is
 * enabled and closes all panels when the mode is disabled; Start also activates it if the mode is
 * already on.
 */
using Zalvevex.Common.GUI;
using UnityEngine;

namespace Zalvevex.GUI{
	
	public class PanelManagerEnabler : MonoBehaviour
	{
		private PanelManager _panelManager;
		private GameModeSceneRoot _root;

		private void Awake(){
			_root = GetComponentInParent<GameModeSceneRoot>();
			_panelManager = GetComponent<PanelManager>();
		}

		private void Start(){
			_root.Enabled.Add(_panelManager.Activate);
			_root.Disabled.Add(_panelManager.CloseAllPanels);

			if(_root.IsModeActive)
				_panelManager.Activate();
		}
	}
}
