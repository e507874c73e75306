using UnityEngine;

namespace Zalvevex.Common
{
    /// <summary>
    /// Endless quest, wich can be completed only if the user with team
    /// </summary>
    /// <seealso cref="QuestScoreForTeam" />
    public class QuestScoreForTeam : QuestEndless
    {
        /// <summary>
        /// Counts only when the user is logged in and belongs to a team, on top of the Endless
        /// check.
        /// </summary>
        protected override bool CheckConditions()
        {
            return UserManager.Instance.IsLoggedIn && !string.IsNullOrEmpty(UserManager.Instance.LoggedUser.TeamName) && base.CheckConditions();
        }
    }
}
