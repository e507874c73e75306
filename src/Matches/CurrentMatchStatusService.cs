/*
 * Exposes the latest match result held by MatchManager and turns each result update into a
 * meta-context flag. On injection it subscribes to MatchManager's result event. When the user is
 * in a team, each update sets either the in-battle or the not-in-battle flag, and the notify
 * systems in MatchesCoreSystem pass that on to every registered listener. The read properties go
 * back to MatchManager on each access, so they reflect whichever result arrived last. The score
 * and award properties give null or 0 until a result with a server time exists.
 */
using System.Collections.Generic;
using Messages.Commands;
using Zalvevex.Common;
using Zalvevex.Http;
using Zenject;

namespace Zalvevex.Matches
{
    public class CurrentMatchStatusService
    {
        Contexts _contexts;

        [Inject]
        void Inject(Contexts contexts)
        {
            _contexts = contexts;
            // The subscription happens once per service instance. The installer binds this service
            // as a single instance, so updates are not handled twice.
            Zalvevex.Common.Manager<MatchManager>.Instance.MatchResultsUpdated.Add(MatchResultUpdated);
        }

        private void MatchResultUpdated(CurrentMatchResult obj)
        {
            // A user outside a team sets neither flag, so the listeners get no notification at all
            // for that update.
            if (Manager<TeamManager>.Instance.UserInTeam && obj.IsInBattle)
            {
                _contexts.meta.flagMatchStatusChangedIsInBattle = true;
            }
            else if (Manager<TeamManager>.Instance.UserInTeam)
            {
                _contexts.meta.flagMatchStatusChangedNotInBattle = true;
            }

        }

        public CurrentMatchResult Current
        {
            get { return Manager<MatchManager>.Instance.LastMatchResultsUpdate; }
        }

        public TeamScore MyTeamScore
        {
            get
            {
                // Without a result carrying a server time, this returns null instead of looking up
                // a team.
                if (!HasResult) return null;

                return Current?.GetTeamScore(Manager<TeamManager>.Instance.UserTeam.TeamId);
            }
        }

        public TeamScore OpponentTeamScore
        {
            get
            {
                if (!HasResult) return null;

                // The same team id with asOpponent set asks the result for the other side's score.
                return Current?.GetTeamScore(Manager<TeamManager>.Instance.UserTeam.TeamId, asOpponent:true);
            }
        }

        public bool HasResult
        {
            // A result counts only when it exists and carries a server time. Every other property
            // here is guarded by this check.
            get { return Manager<MatchManager>.Instance.LastMatchResultsUpdate != null && Manager<MatchManager>.Instance.LastMatchResultsUpdate.ServerTime != null; }
        }

        public int GemsAward
        {
           get
           {
              if (HasResult)
              {
                  // Awards are fetched with true and the user's league. The first GemsAward in the
                  // list supplies the amount. With no result or no GemsAward in the list, the
                  // property falls through to 0.
                  List<Award> awards = MatchAwardManager.DetermineMatchAward(true, Manager<TeamManager>.Instance.UserTeam.LeagueId);
                  for (int i = 0; i < awards.Count; i++)
                  {
                      Award award = awards[i];
                      if ((award as GemsAward) != null)
                      {
                          return (award as GemsAward).Amount;
                      }
                  }
              }
              return 0;
           }
        }
        public int CoinsAward
        {
            get
            {
                if (HasResult)
                {
                    // This is the same lookup as GemsAward, but the first CoinsAward found
                    // supplies the value.
                    List<Award> awards = MatchAwardManager.DetermineMatchAward(true, Manager<TeamManager>.Instance.UserTeam.LeagueId);                   
                    for (int i = 0; i < awards.Count; i++)
                    {
                        Award award = awards[i];
                        if ((award as CoinsAward) != null)
                        {
                            return (award as CoinsAward).amount;
                        }
                    }
                }
                return 0;             
            }
        }
    }
}
