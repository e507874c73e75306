/*
 * Chat tab that shows the team chat when the device is online and the user is in a team. It
 * subscribes to ChatManager events while enabled and reloads the message list when messages are
 * sent or downloaded. Network status changes arrive through a listener entity and show or hide the
 * whole view. LoadView rebuilds the visible state from scratch: chat window, loading indicator
 * until old messages are in, or a localized empty or no-team text.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.Http;
using Zalvevex.Network;
using Zalvevex.Analytics;

namespace Zalvevex.GUI
{
	public class ChatPanel : Tab, INetworkStatusListener
	{
		public const string NO_RECENT_MESSAGES_CODE = "chat_bait";
		public const string NO_TEAM = "NonTeam";

		[SerializeField]
		protected Button _sendButton;
		[SerializeField]
		protected ChatMessageList _messagesList;
		[SerializeField]
		protected InputField _inputField;
		[SerializeField]
		protected LoadingIndicator _loadingIndicator;
		[SerializeField]
		protected TextMeshProUGUI _noMessages;
		[SerializeField]
		protected Transform _chatWindow;

		protected bool _opened;

		[Inject]
		CurrentNetworkStatusService _networkStatus;

		/// <summary>
		/// Registers this panel as a network-status listener on a new meta entity and applies the
		/// current status at once when one is already known.
		/// </summary>
		[Inject]
		public void Inject(Contexts contexts)
		{
			var networkEntity = contexts.meta.CreateEntity();
			networkEntity.AddNetworkStatusListener(this);

			if (_networkStatus.HasNetworkStatus())
				NetworkStatusChanged(_networkStatus.GetCurrent());
		}

		public void NetworkStatusChanged(NetworkStatus status)
		{
			if (status.IsOnline)
				ShowAll();
			else
				HideAll();
		}

		/// <summary>
		/// Marking messages as shown each time the panel is enabled; the handlers added here are
		/// removed in OnDisable, so events only update the panel while it is enabled.
		/// </summary>
		protected void OnEnable()
		{
			Common.Manager<ChatManager>.Instance.NewMessagesDownloaded.Add(Instance_NewMessagesDownloaded);
			Common.Manager<ChatManager>.Instance.MessageSent.Add(Instance_MessageSent);
			Common.Manager<ChatManager>.Instance.MessagesDownloadedSuccessfully.Add(Instance_MessagesDownloadedSuccessfully);

			Common.Manager<ChatManager>.Instance.SendChatMessagesShown();
		}

		private void OnDisable()
		{
			Common.Manager<ChatManager>.Instance.NewMessagesDownloaded.Remove(Instance_NewMessagesDownloaded);
			Common.Manager<ChatManager>.Instance.MessageSent.Remove(Instance_MessageSent);
			Common.Manager<ChatManager>.Instance.MessagesDownloadedSuccessfully.Remove(Instance_MessagesDownloadedSuccessfully);
		}

		/// <summary>
		/// The view is loaded before the object is activated, so OnEnable runs against an already
		/// populated list.
		/// </summary>
		public override void Open()
		{
			LoadView();
			gameObjectCached.SetActive(true);
		}

		public override void Close()
		{
			gameObjectCached.SetActive(false);
		}

		/// <summary>
		/// Reloads only while the loading indicator is on, which LoadView turns on while old
		/// messages are still being downloaded.
		/// </summary>
		private void Instance_MessagesDownloadedSuccessfully()
		{
			if (_loadingIndicator.IsOn)
			{
				LoadView();
				_loadingIndicator.Hide();
			}
		}

		private void HideAll()
		{
			_chatWindow.Hide();
			_noMessages.Hide();
			_loadingIndicator.Hide();
			_messagesList.Hide();
		}

		private void ShowAll()
		{
			_chatWindow.Show();
			_noMessages.Show();
			_loadingIndicator.Show();
			_messagesList.Show();
		}

		private void Instance_MessageSent(List<Http.ChatMessage> obj)
		{
			_messagesList.LoadView(obj);
			_noMessages.Hide();
			_loadingIndicator.Hide();
		}

		private void Instance_NewMessagesDownloaded(List<ChatMessage> obj)
		{
			// Messages count as shown only when the panel is visible; otherwise the list is
			// refreshed without reporting it.
			_messagesList.LoadView(obj);

			if (isActiveAndEnabled)
				Common.Manager<ChatManager>.Instance.SendChatMessagesShown();
		}

		public void LoadView()
		{
			// Everything starts hidden, so going offline leaves the whole panel blank.
			HideAll();
			if (!_networkStatus.IsOnline)
				return;

			if (Common.Manager<TeamManager>.Instance.UserInTeam)
			{
				// Clearing listeners before adding one keeps repeated LoadView calls from sending
				// one message several times.
				_sendButton.onClick.RemoveAllListeners();
				_sendButton.onClick.AddListener(() => {Send();});

				_messagesList.LoadView(Common.Manager<ChatManager>.Instance.Messages);
				_messagesList.Show();


				// The empty-state text appears only after old messages have downloaded and the
				// list is still empty; before that the loading indicator is shown instead.
				if (!Common.Manager<ChatManager>.Instance.OldMessagesDownloaded)
				{
					_loadingIndicator.Show();
				}
				else if (Common.Manager<ChatManager>.Instance.Messages.Count == 0)
				{
					_noMessages.text = LocalizationManager.GetLocalizedText(NO_RECENT_MESSAGES_CODE);
					_noMessages.Show();
				}
				_chatWindow.Show();
			}
			else
			{
				_noMessages.text = LocalizationManager.GetLocalizedText(NO_TEAM);
				_noMessages.Show();
			}
		}

		/// <summary>
		/// Logs the analytics event, hands the input text to ChatManager and clears the field.
		/// </summary>
		private void Send()
		{
			Common.Manager<NewUnityAnalyticsManager>.Instance.ChatMessageSent();
			Common.Manager<ChatManager>.Instance.Send(_inputField.text);
			_inputField.text = string.Empty;
		}
	}
}
