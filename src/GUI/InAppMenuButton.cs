/*
 * Opens the in-app purchase panel on click, and does nothing when no panel manager is current or
 * when that panel is already showing.
 */
using Zalvevex.Common.GUI;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	[RequireComponent(typeof (Button))]
	public class InAppMenuButton : MonoBehaviour
	{
		public InAppMenuButton()
		{
		}

		private void Awake()
		{
			GetComponent<Button>().onClick.AddListener(OnClick);
		}

		protected void OnClick()
		{
			if (PanelManager.Current == null || PanelManager.Current.CurrentPanel is InAppPanel)
				return;
			InAppPanel.Show();
		}
	}
}
