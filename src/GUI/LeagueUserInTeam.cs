/*
 * Shows itself only when Refresh is told the user is in a team.
 */
using UnityEngine;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.Http;

namespace Zalvevex.GUI
{
	public class LeagueUserInTeam : MonoBehaviour
	{
		UiContext _uiContext;

		public void Refresh(bool inTeam)
		{
			gameObject.SetActive(inTeam);
		}
	}

}
