/*
 * Gameplay panel that reopens itself when a round returns to idle in endless mode. Opening raises
 * the static GameplayOpened event first and then notifies every handler queued in OpenedQueue. The
 * queue is only created in Initialize, so Initialize must run before the panel opens.
 */
using System;
using Entitas;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using UnityEngine;
using Zenject;

namespace Zalvevex.GUI
{
	public class GamePlayPanel : Panel, IRoundStateListener
	{
		private EventChainQueue _openedQueue;
		private RoundStateService _roundStateService;
		private GameStateService _gameStateService;

		/// <summary>
		/// The empty default handler lets the event be raised without a null check.
		/// </summary>
		public static event Action<GamePlayPanel> GameplayOpened = a => {};

		public GamePlayPanel()
		{
		}

		public override void Initialize(PanelManager manager)
		{
			base.Initialize(manager);
			_openedQueue = new EventChainQueue();
		}

		[Inject]
		protected void Inject(RoundStateService roundStateService, GameStateService gameStateService)
		{
			_roundStateService = roundStateService;
			_roundStateService.AddRoundStateListener(this);
			_gameStateService = gameStateService;
		}

		public EventChainQueue OpenedQueue
		{
			get { return _openedQueue; }
		}

		public override void OnOpen()
		{
			base.OnOpen();
			RaiseOpened();
			_openedQueue.NotifyAll(null);
		}

		protected void RaiseOpened()
		{
			GameplayOpened(this);
		}

		public void RoundStateChanged(RoundState newState)
		{
			if (!Manager.isActiveAndEnabled)
				return;
			if (newState == RoundState.Idle && _gameStateService.CurrentState == GameState.Endless)
				Open();
		}
	}
}
