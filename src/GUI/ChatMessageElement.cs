/*
 * Renders one chat entry in a pooled scrolling list by turning on exactly one of several prefab
 * templates and filling its fields from a ChatMessage. SetData first hides the reusable templates,
 * then picks a path by message type and, for user messages, by whether the sender is the current
 * user. Own messages also show sending and failed-send indicators; system messages use their body
 * as both a localization key and a sprite id. Every path shares SetSentAt to print the elapsed
 * time since the message was sent.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System;
using Zalvevex.Common;
using Zalvevex.Http;

namespace Zalvevex.GUI
{
	public class ChatMessageElement : Common.GUI.ScrolledListElement<ChatMessage>
	{
		protected const string SENT_AT_CODE = "ago";
		protected const string ME_CODE = "me";

		[HeaderAttribute("Message templates")]
		[SerializeField]
		protected Transform _myMsgTemplate;
		[SerializeField]
		protected Transform _otherMsgTemplate;
		[SerializeField]
		protected Transform _systemMsgTemplate;

		[SerializeField]
		protected Transform _matchResultMsgTemplate;

		[HeaderAttribute("Others message vars")]
		[SerializeField]
		protected MemberTitleIcon _titleIco;
		[SerializeField]
		protected UserAvatar _avatar;
		[SerializeField]
		protected Text _author;
		[SerializeField]
		protected Text _message;
		[SerializeField]
		protected TextMeshProUGUI _sentAt;


		[HeaderAttribute("My message vars")]
		[SerializeField]
		protected MemberTitleIcon _myTitleIco;
		[SerializeField]
		protected Text _myMessage;
		[SerializeField]
		protected TextMeshProUGUI _mySentAt;
		[SerializeField]
		protected Text _myAuthor;

		[SerializeField]
		protected Common.GUI.LoadingIndicator _loadingIndicator;
		[SerializeField]
		protected Image _messageNotSentIndicator;


		[HeaderAttribute("System message vars")]
		[SerializeField]
		protected Text _systemMessage;
		[SerializeField]
		protected TextMeshProUGUI _systemSentAt;
		[SerializeField]
		protected Image _icon;

		/// <summary>
		/// The base call runs first, then HideAll, so a recycled element never keeps the template
		/// of the message it showed before.
		/// </summary>
		public override void SetData(ChatMessage msg, Transform parentTransform)
		{
			base.SetData(msg, parentTransform);
			HideAll();

			switch (msg.Type)
			{
				case MessageType.SystemMessage:
					SetSystemMessage(msg);
					break;
				// Match result messages run no setter, so none of the three templates hidden by
				// HideAll is shown again for them.
				case MessageType.MatchResultMessage:
					break;
				case MessageType.UserMessage:
				default:
					// Unknown types fall through with user messages, and the sender's id decides
					// between the own-message and other-author layouts.
					if (msg.UserId == Manager<UserManager>.Instance.UserId)
						SetMyMessage(msg);
					else
						SetOtherMessage(msg);
					break;
			}
		}

		private void SetMyMessage(ChatMessage msg)
		{
			_myMessage.text = msg.StrippedBody;
			SetSentAt(_mySentAt, msg);
			// As in the other-author path, the title icon is set only when the current user is
			// found as a team member.
			UserPersonalScore myScore = Manager<TeamManager>.Instance.GetTeamMember(msg.UserId);
			if (myScore != null)
				_myTitleIco.SetIcon(myScore.Role);
			_myAuthor.text = Common.LocalizationManager.GetLocalizedText(ME_CODE);
			_myMsgTemplate.Show();

			// Both indicators are reset before being turned on from the flags, because a pooled
			// element may still show them from a previous message.
			_loadingIndicator.Hide();
			_messageNotSentIndicator.Hide();
			if (msg.IsSending)
				_loadingIndicator.On();

			if (msg.SendingFailed)
				_messageNotSentIndicator.Show();
		}

		private void SetOtherMessage(ChatMessage msg)
		{
			UserPersonalScore score = Manager<TeamManager>.Instance.GetTeamMember(msg.UserId);
			if (score != null)
			{
				_titleIco.SetIcon(score.Role);
				_avatar.SetData(score, _avatar.transform.parent);
			}

			_author.text = msg.UserName;
			_message.text = msg.StrippedBody;
			SetSentAt(_sentAt, msg);

			_otherMsgTemplate.Show();
		}

		private void SetSystemMessage(ChatMessage msg)
		{
			// The body is a localization key; when a user name is present, the localized text is
			// used as a format string with the upper-cased name as its {0} argument.
			if (string.IsNullOrEmpty(msg.UserName))
				_systemMessage.text = Common.LocalizationManager.GetLocalizedText(msg.Body);
			else
				_systemMessage.text = string.Format(Common.LocalizationManager.GetLocalizedText(msg.Body), msg.UserName.ToUpper());

			SetSentAt(_systemSentAt, msg);
			// The same body key selects the icon sprite, so each system message key also needs a
			// matching sprite id.
			_icon.sprite = Common.SpriteDictionary.GetById(msg.Body);
			_systemMsgTemplate.Show();
		}

		private void SetSentAt(TextMeshProUGUI sentAt, ChatMessage msg)
		{
			// The localized template receives the span between the unbiased current time and the
			// parsed send time, formatted by ToFormattedString, as its {0}.
			sentAt.text = string.Format(Common.LocalizationManager.GetLocalizedText(SENT_AT_CODE), (UnbiasedTime.Instance.Now() - msg.SentAtParsed).ToFormattedString());
		}

		private void HideAll()
		{
			_myMsgTemplate.Hide();
			_otherMsgTemplate.Hide();
			_systemMsgTemplate.Hide();
		}
	}

}
