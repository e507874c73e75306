/*
 * Match-result splash built from a MatchAlert. Init fills the player's team panel with two
 * TeamScore views of the same record, the opponent panel, a winning-streak line, and localized
 * result and continue labels. It then plays the win or loss sound, while the motion itself comes
 * from the base SplashAnimation.
 */
using System;
using Zalvevex.Common;
using Zalvevex.GUI;
using Zalvevex.Http;
using TMPro;
using UnityEngine;

namespace Zalvevex
{
    public class MatchAlertAnimation : SplashAnimation<MatchAlert>
    {
        const string _matchWonCode = "Match_MatchWon";
        const string _matchLostCode = "Match_MatchLost";
        const string _matchNewCode = "Match_NewMatchStarted";
        const string _leaguePromoCode = "League_Promotion";
        const string _leagueFallCode = "League_Fall";
        const string _leagueHeaderCode = "League_ModalHeader";

        [SerializeField]
        protected TeamSummaryPanel _myTeamPanel;
        [SerializeField]
        protected TeamSummaryPanel _otherTeamPanel;
        [SerializeField]
        protected TextMeshProUGUI _resultLabel;
        [SerializeField]
        protected TextMeshProUGUI _continueLabel;
        [SerializeField]
        protected MatchSounds _sounds;

        [SerializeField]
        protected TextMeshProUGUI _streakText;

        public override void Init(MatchAlert data)
        {
            base.Init(data);

            // Each side is filled only when the match has a record for it; otherwise that panel
            // and the streak line keep whatever they showed before.
            if (data.Match.MyTeamRecord(data.TeamName) is TeamRecord team)
            {
                _myTeamPanel.LoadView(new TeamScore(team, true), new TeamScore(team, false));

                // A streak of 3 or more shows the bonus-star text and 1 or 2 shows progress; for
                // example, a streak of 2 fills the progress text with "2/3". A streak of 0 or less
                // clears the line.
                if (team.WinningStrike >= 3)
                {
                    _streakText.text =
                        LocalizationManager.GetLocalizedText("WINNING_STREAK_BONUS_STAR");
                }
                else if (team.WinningStrike > 0)
                {
                    _streakText.text = string.Format(
                            LocalizationManager.GetLocalizedText("WINNING_STREAK_PROGRESS"), Convert.ToString(team.WinningStrike) + "/3");
                }
                else
                {
                    _streakText.text = string.Empty;
                }
            }

            if (data.Match.OpponentRecord(data.TeamName) is TeamRecord other)
            {
                _otherTeamPanel.LoadView(new TeamScore(other, false));
            }

            // IsWin picks both the result text and the prompt: claim after a win, continue after a
            // loss.
            _resultLabel.text = LocalizationManager.GetLocalizedText(data.IsWin ? _matchWonCode : _matchLostCode);
            _continueLabel.text = LocalizationManager.
                GetLocalizedText(data.IsWin ? "tap_to_claim" : "tap_to_continue");

            _sounds.Play(data.IsWin);
        }
    }
}
