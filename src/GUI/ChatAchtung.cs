/*
 * Shows an indicator image when the chat manager reports newly downloaded messages and hides it
 * when chat messages are shown. Subscriptions are made once, on first enable, and dropped on game
 * restart.
 */
using System.Collections.Generic;
using Zalvevex.Common;
using Zalvevex.Endless.Chat;
using Zalvevex.Http;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	public class ChatAchtung : MonoBehaviour, IGameRestart
	{
		public Image _achtungImage;

		private bool _initialized;

		protected void Init()
		{
			// The flag stops repeated OnEnable calls from adding the handlers twice; OnGameRestart
			// does not reset it.
			if (_initialized) return;

			HideAchtung();
			Manager<ChatManager>.Instance.NewMessagesDownloaded.Add(Instance_NewMessagesDownloaded);
			Manager<ChatManager>.Instance.ChatMessagesShown.Add(Instance_ChatMessagesShown);

			_initialized = true;
		}

		public void OnGameRestart()
		{
			Manager<ChatManager>.Instance.NewMessagesDownloaded.Remove(Instance_NewMessagesDownloaded);
			Manager<ChatManager>.Instance.ChatMessagesShown.Remove(Instance_ChatMessagesShown);
		}

		private void Instance_ChatMessagesShown()
		{
			HideAchtung();
		}

		private void Instance_NewMessagesDownloaded(List<ChatMessage> msgs)
		{
			ShowAchtung();
		}

		void OnEnable()
		{
			Init();
		}

		void ShowAchtung()
		{
			_achtungImage.Show();
		}

		void HideAchtung()
		{
			_achtungImage.Hide();
		}
	}
}
