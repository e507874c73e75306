/*
 * Panel that lists team search results and closes itself when the user joins a team. Initialize
 * subscribes to the join event and wires the close button, and OnGameRestart removes that
 * subscription.
 */
using UnityEngine;
using UnityEngine.UI;
using Zalvevex.Common.GUI;

namespace Zalvevex.GUI
{
	public class FindResultsPanel : Panel, IGameRestart
	{
		[SerializeField]
		protected Button _closeButton;

		[SerializeField]
		protected TeamJoinScrollList _teamList;

		[SerializeField]
		protected Panel _openOnExit;

		public override void Initialize(PanelManager manager)
		{
			base.Initialize(manager);
			Common.Manager<UserManager>.Instance.UserJoinedTeam += OnUserJoinedTeam;

			_closeButton.onClick.RemoveAllListeners();
			_closeButton.onClick.AddListener(() => { Pop(); });
		}

		public void OnGameRestart()
		{
			Common.Manager<UserManager>.Instance.UserJoinedTeam -= OnUserJoinedTeam;
		}

		/// <summary>
		/// Pops only while this panel is visible, so a join made elsewhere does not pop it from the
		/// panel stack.
		/// </summary>
		private void OnUserJoinedTeam()
		{
			if (isActiveAndEnabled)
				Pop();
		}


		/// <summary>
		/// The list is loaded before the panel is pushed, so it opens already filled.
		/// </summary>
		public void ShowView()
		{
			_teamList.LoadView();
			_closeButton.interactable = true;
			Push();
		}


	}
}
