using Zalvevex.Common.GUI;
using Zalvevex.Http;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Zalvevex.GUI
{
    /// <summary>
    /// One team offered to join: its name, league and stars.
    /// </summary>
    public class TeamElement : ScrolledListElement<Team>
    {
        [SerializeField] protected Text _teamName;
        [SerializeField] protected TextMeshProUGUI _leagueId;
        [SerializeField] protected TextMeshProUGUI _stars;

        public override void SetData(Team team, Transform parentTransform)
        {
            base.SetData(team, parentTransform);
            _teamName.text = team.Name;
            _leagueId.text = team.LeagueId.ToString();
            _stars.text = team.Stars.ToString();
        }
    }
}
