namespace Zalvevex.GUI
{
	using UnityEngine;
	using UnityEngine.UI;
	using TMPro;

	using Zalvevex.Common;
	using Zalvevex.Analytics;
	using Zalvevex.Common.GUI;
	using Zalvevex.Http;

	public class FreeModeResultsTabbedPanel : TabbedPanel
	{
        [SerializeField]
        protected TabButton _bestScoresTab;

        /// <summary>
        /// Users without a team are sent to the best-scores tab. The first tab's Close is called
        /// there only when one is configured.
        /// </summary>
        protected override void OnEnable()
        {
            Initialize();

            if (!Manager<TeamManager>.Instance.UserInTeam)
            {
                SetTabActive(_bestScoresTab);
                if (firstTabOpen != null)
                    firstTabOpen.tab.Close();
                _bestScoresTab.tab.Open();
            }
            else if (firstTabOpen != null)
            {
                SetTabActive(firstTabOpen);
                firstTabOpen.tab.Open();
            }
        }
	}
}
