/*
 * Panel that shows one player's stats and the team actions the local user may take on them.
 * ShowUser hides the content, pushes the panel unless it is already open and asks UserService for
 * stats. The callback merges in team data and fills the labels and role-based buttons, or shows
 * the error panel, then makes the content visible. Promote, demote and kick each ask for
 * confirmation, then call TeamManager behind a wait panel. UserSettingsChanged closes the panel on
 * error or when the player left the team, and otherwise reloads that player.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Zalvevex.Common.GUI;
using Zalvevex.Common;
using Zalvevex.Http;
using TMPro;
using Zalvevex.Matches;

namespace Zalvevex.GUI
{
    public class UserDetailsPanel : Panel
    {
        protected const string ME_CODE = "me";

        public const string CONFIRM_PLAYER_KICK = "confirm_player_kick";
        public const string CONFIRM_PLAYER_DEMOTE = "confirm_player_demote";
        public const string CONFIRM_PLAYER_PROMOTE = "confirm_player_promote";

        public const string AGO = "ago";

        public TabPanelsContainer _tabPanels;
        [SerializeField] protected Text _userName;
        [SerializeField] protected TextMeshProUGUI _rankLabel;
        [SerializeField] protected TextMeshProUGUI _loginLabel;
        [SerializeField] protected TextMeshProUGUI _totalPointsLabel;
        [SerializeField] protected TextMeshProUGUI _totalTeamLabel;
        [SerializeField] protected TextMeshProUGUI _matchPointsLabel;
        [SerializeField] protected TextMeshProUGUI _highScoreLabel;
        [SerializeField] protected TextMeshProUGUI _accuracyLabel;
        [SerializeField] protected TextMeshProUGUI _perfectRatioLabel;

        [SerializeField] protected Transform _leaderButtons;
        [SerializeField] protected Transform _elderButtons;
        [SerializeField] protected Transform _ownerButtons;

        [SerializeField] protected Button _promoteButton;
        [SerializeField] protected Button _demoteButton;
        [SerializeField] protected Button _kickButtonLeader;
        [SerializeField] protected Button _kickButtonElder;

        [SerializeField] protected LoadingIndicator _loadingIndicator;
        [SerializeField] protected Transform _labelsPanel;

        [SerializeField] protected MemberTitleIcon _icon;

        [SerializeField] protected Button _closeButton;
        [SerializeField] protected Panel _openAfterClose;

        [SerializeField] protected Transform _errorPanel;

        [SerializeField] protected CanvasGroup _canvasGroup;

        /// <summary>
        /// Set on every ShowUser call. When true, the rank label shows the friend's team name and
        /// no action buttons appear.
        /// </summary>
        private bool _showingFriends;
        /// <summary>
        /// Last successfully loaded stats; the confirm dialogs and UserSettingsChanged read its
        /// Name and UserId.
        /// </summary>
        private UserStats _currentUserStats;

        /// <summary>
        /// Listeners are bound once here; clearing them first keeps a repeated Initialize from
        /// adding duplicate handlers.
        /// </summary>
        public override void Initialize(PanelManager manager)
        {
            base.Initialize(manager);
            SetButtonCallbacks();
        }

        /// <summary>
        /// isOpened is true when the panel is already on screen, as in the reload after a team
        /// change, so it is not pushed a second time.
        /// </summary>
        public void ShowUser(long userId, bool isOpened = false, bool showingFriends = false)
        {
            _showingFriends = showingFriends;
            _loadingIndicator.On();
            // Content stays invisible and unclickable until GetUserStatsCallback restores it,
            // which happens on both success and error.
            _canvasGroup.alpha = 0;
            _canvasGroup.interactable = false;
            _closeButton.interactable = false;

            // Clears the previous player's buttons before the new data arrives.
            HideButtons();

            if (!isOpened)
            {
                Push();
            }

            Manager<UserService>.Instance.GetUserStats(userId, GetUserStatsCallback);
        }

        public override void OnOpen()
        {
            base.OnOpen();
            // Tab scrolling is disabled while this panel is open and re-enabled in OnClose.
            _tabPanels.ScrollDisabled = true;
        }

        public override void OnClose()
        {
            base.OnClose();
            _tabPanels.ScrollDisabled = false;
        }

        private void GetUserStatsCallback(string error, UserStats result)
        {
            if (string.IsNullOrEmpty(error))
            {
                // Adds the team-side info for this user from TeamManager before anything is
                // displayed.
                result.SetInfoFromTeamModel(Manager<TeamManager>.Instance.GetTeamMember(result.UserId));

                _currentUserStats = result;
                LoadData(result);
                _loadingIndicator.Off();
                _labelsPanel.Show();
                _errorPanel.Hide();
            }
            else
            {
                _loadingIndicator.Off();
                _errorPanel.Show();
                _labelsPanel.Hide();
            }

            _canvasGroup.alpha = 1;
            _canvasGroup.interactable = true;
            _closeButton.interactable = true;
        }

        private void LoadData(UserStats us)
        {
            // A null name is shown as the localized "me" text.
            if (us.Name == null)
            {
                _userName.text = LocalizationManager.GetLocalizedText(ME_CODE);
            }
            else
            {
                _userName.text = us.Name.ToUpper();
            }

            // For friends, the label shows the friend's team name from FriendsManager instead of
            // the localized rank.
            _rankLabel.text = _showingFriends ? Manager<FriendsManager>.Instance.GetFriendFbData(us.UserId).TeamName : LocalizationManager.GetLocalizedText(us.Rank.ToString());
            // The AGO text is a format string that takes us.Online as its argument.
            _loginLabel.text = string.Format(LocalizationManager.GetLocalizedText(AGO), us.Online);
            _totalPointsLabel.text = us.TotalScore.ToString();
            _totalTeamLabel.text = us.TeamScore.ToString();
            _matchPointsLabel.text = us.CurrentScore.ToString();
            _highScoreLabel.text = us.HighScore.ToString();
            // Values are printed as they are, with a percent sign appended; for example 87 gives
            // "87%".
            _accuracyLabel.text = us.Accuracy.ToString() + "%";
            _perfectRatioLabel.text = us.PerfectRatio.ToString() + "%";

            _icon.SetIcon(us.Rank);
            SetButtonsVisibility(us.UserId, us.Rank);
        }

        /// <summary>
        /// Chooses the action buttons. Friends get none and viewing yourself shows the owner
        /// buttons. A Leader viewer gets leader buttons, with promote for a Member or None target
        /// and demote for any other rank. An Elder viewer gets elder buttons only when the target
        /// is a Member. Every other combination shows nothing.
        /// </summary>
        private void SetButtonsVisibility(long userId, UserRank rank)
        {
            HideButtons();

            if (!_showingFriends)
            {
                if (Manager<UserManager>.Instance.UserId == userId)
                {
                    _ownerButtons.Show();
                }
                else
                {
                    // The viewer's own role comes from their team membership record, not from the
                    // viewed player's stats.
                    UserRank localLoggedUser = Manager<TeamManager>.Instance.GetTeamMember(Manager<UserManager>.Instance.UserId).Role;
                    if (localLoggedUser == UserRank.Leader)
                    {
                        _leaderButtons.Show();
                        if (rank == UserRank.Member || rank == UserRank.None)
                        {
                            _promoteButton.Show();
                            _demoteButton.Hide();
                        }
                        else
                        {
                            _promoteButton.Hide();
                            _demoteButton.Show();
                        }
                    }
                    else if (localLoggedUser == UserRank.Elder && rank == UserRank.Member)
                    {
                        _elderButtons.Show();
                    }
                }
            }
        }

        private void HideButtons()
        {
            _leaderButtons.Hide();
            _elderButtons.Hide();
            _ownerButtons.Hide();
        }

        private void SetButtonCallbacks()
        {
            _promoteButton.onClick.RemoveAllListeners();
            _demoteButton.onClick.RemoveAllListeners();
            _kickButtonElder.onClick.RemoveAllListeners();
            _kickButtonLeader.onClick.RemoveAllListeners();
            _closeButton.onClick.RemoveAllListeners();

            _promoteButton.onClick.AddListener(PromoteClick);
            _demoteButton.onClick.AddListener(DemoteClick);
            // Both kick buttons share one handler, so leader and elder kicks go through the same
            // confirmation and request.
            _kickButtonElder.onClick.AddListener(KickClick);
            _kickButtonLeader.onClick.AddListener(KickClick);
            _closeButton.onClick.AddListener(CloseWindow);
        }

        private void CloseWindow()
        {
            // Labels and buttons are hidden before Pop, so a reopened panel starts without the
            // previous player's content.
            HideButtons();
            _labelsPanel.Hide();
            this.Pop();
        }

        /// <summary>
        /// Only the YES button closes the modal, shows the wait panel and sends the demotion, with
        /// UserSettingsChanged as the callback.
        /// </summary>
        private void DemoteClick()
        {
            ModalWindow modal = ModalManager.PushWindow();
            modal.Show(new ModalWindowParams()
            {
                Header = LocalizationManager.GetLocalizedText("confirm_header"),
                Content = string.Format(LocalizationManager.GetLocalizedText(CONFIRM_PLAYER_DEMOTE), _currentUserStats.Name),
                Position = TextAnchor.MiddleCenter
            },
            new ButtonSetUp(LocalizationManager.GetLocalizedText("YES"), delegate()
            {
                modal.ClosePanel();
                WaitPanel.Instance.Show(false);
                Manager<TeamManager>.Instance.DemotePlayer(_currentUserStats.UserId, UserSettingsChanged);
            }
            ), new ButtonSetUp(LocalizationManager.GetLocalizedText("NO"), null, SpriteDictionary.GetById("ButtonFlatBlue"), true));
        }

        /// <summary>
        /// Same confirmation flow as DemoteClick, but it sends a promotion.
        /// </summary>
        private void PromoteClick()
        {
            ModalWindow modal = ModalManager.PushWindow();
            modal.Show(new ModalWindowParams()
            {
                Header = LocalizationManager.GetLocalizedText("confirm_header"),
                Content = string.Format(LocalizationManager.GetLocalizedText(CONFIRM_PLAYER_PROMOTE), _currentUserStats.Name),
                Position = TextAnchor.MiddleCenter
            },
            new ButtonSetUp(LocalizationManager.GetLocalizedText("YES"), delegate()
            {
                modal.ClosePanel();
                WaitPanel.Instance.Show(false);
                Manager<TeamManager>.Instance.PromotePlayer(_currentUserStats.UserId, UserSettingsChanged);
            }
            ), new ButtonSetUp(LocalizationManager.GetLocalizedText("NO"), null, SpriteDictionary.GetById("ButtonFlatBlue"), true));
        }

        /// <summary>
        /// Same confirmation flow as DemoteClick, but it removes the player from the team.
        /// </summary>
        private void KickClick()
        {
            ModalWindow modal = ModalManager.PushWindow();
            modal.Show(new ModalWindowParams()
            {
                Header = LocalizationManager.GetLocalizedText("confirm_header"),
                Content = string.Format(LocalizationManager.GetLocalizedText(CONFIRM_PLAYER_KICK), _currentUserStats.Name),
                Position = TextAnchor.MiddleCenter
            },
            new ButtonSetUp(LocalizationManager.GetLocalizedText("YES"), delegate()
            {
                modal.ClosePanel();
                WaitPanel.Instance.Show(false);
                Manager<TeamManager>.Instance.KickPlayer(_currentUserStats.UserId, UserSettingsChanged);
            }
            ), new ButtonSetUp(LocalizationManager.GetLocalizedText("NO"), null, SpriteDictionary.GetById("ButtonFlatBlue"), true));
        }

        /// <summary>
        /// Runs after every promote, demote or kick request, and hides the wait panel first in each
        /// case.
        /// </summary>
        private void UserSettingsChanged(string error, Team result)
        {
            WaitPanel.Instance.Hide();

            if (! string.IsNullOrEmpty(error))
            {
                Pop();
                ModalManager.PushWindow().Show(ModalWindowParams.Default.SetContent(LocalizationManager.GetLocalizedText("server_error.SERVER_ERROR")));
            }
            else
            {
                // If the player no longer appears in the team's Scores, as after a kick, the panel
                // closes. Otherwise the same player is reloaded in place with isOpened true, which
                // also resets _showingFriends to false.
                if (result.Scores.FirstOrDefault(u => u.UserId == _currentUserStats.UserId) == null)
                {
                    Pop();
                }
                else
                {
                    ShowUser(_currentUserStats.UserId, true);
                }

                // The saved message appears in both the close and reload cases.
                ModalManager.PushWindow().Show(ModalWindowParams.Default.SetContent(LocalizationManager.GetLocalizedText("settings_saved")));
            }
        }
    }
}
