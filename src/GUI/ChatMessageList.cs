/*
 * Shows chat messages in a pooled scroll list and filters them through three toggles: match-result
 * system messages, other system messages and user messages. LoadView stores the incoming list so
 * Reload can refilter it later, and LoadData does the reversing, filtering and scrolling. Each
 * toggle's state is remembered between loads, so switching a filter off makes the list scroll back
 * near its end.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Zalvevex.Common;
using Zalvevex.Http;
using System.Linq;

namespace Zalvevex.GUI
{
	public class ChatMessageList : Common.GUI.ScrollListPooled<ChatMessage>
	{
		[SerializeField]
		protected Toggle _toggleSystemMessages;
		[SerializeField]
		protected Toggle _toggleMatchResultMessages;
		[SerializeField]
		protected Toggle _toggleUserMessages;

		/// <summary>
		/// The last list given to LoadView, refiltered by Reload when a toggle changes.
		/// </summary>
		private IEnumerable<ChatMessage> _baseElementsList;
		/// <summary>
		/// Toggle states from the previous LoadData call; a flag that was true while its toggle is
		/// now off forces a scroll to the end.
		/// </summary>
		private bool _disableSystemMessages = false;
		private bool _disableMatchResultMessages = false;
		private bool _disableUserMessages = false;

		public override void LoadView(IEnumerable<ChatMessage> elements = null)
		{
			_baseElementsList = elements;
			if (Manager<TeamManager>.Instance.UserInTeam)
			{
				LoadData(elements, true);
				// Scrolls to the second-to-last index, e.g. 5 messages scroll to index 3.
				if (elements.Count() > 1) ScrollTo(elements.Count() - 2, 0f);
			}
			else
			{
				// Users outside a team get no LoadData call, so the list is not refilled.
				elements = new List<ChatMessage>();
			}
		}

		private void LoadData(IEnumerable<ChatMessage> elements, bool scrollToEnd=false)
		{
			// A null list reuses the base class's current elements as they are; a new list is
			// reversed before filtering.
			if (elements == null)
				elements = _elements;
			else
				elements = elements.Reverse();

			// With this toggle on, system messages whose body is Match_MatchWon or Match_MatchLost
			// are removed; all other messages pass.
			if (_toggleMatchResultMessages.isOn)
				elements = elements.Where(a => a.Type != MessageType.SystemMessage || (!a.Body.Equals("Match_MatchWon") && !a.Body.Equals("Match_MatchLost")));
			else if (_disableMatchResultMessages)
				scrollToEnd = true;

			// With this toggle on, every system message except match won and match lost is
			// removed.
			if (_toggleSystemMessages.isOn)
				elements = elements.Where(a => a.Type != MessageType.SystemMessage || (a.Body.Equals("Match_MatchWon") || a.Body.Equals("Match_MatchLost")));
			else if (_disableSystemMessages)
				scrollToEnd = true;


			if (_toggleUserMessages.isOn)
				elements = elements.Where(a => a.Type != MessageType.UserMessage);
			else if (_disableUserMessages)
				scrollToEnd = true;

			// The flags are written only after all three checks, so each check compares against
			// the previous call's state.
			_disableMatchResultMessages = _toggleMatchResultMessages.isOn;
			_disableSystemMessages = _toggleSystemMessages.isOn;
			_disableUserMessages = _toggleUserMessages.isOn;

			base.LoadView(elements);
			if (scrollToEnd && elements.Count() > 1) ScrollTo(elements.Count() - 2, 0f);
		}

		public virtual void Reload()
		{
			if (Manager<TeamManager>.Instance.UserInTeam)
			{
				LoadData(_baseElementsList);
			}
		}
	}
	
}
