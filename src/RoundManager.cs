/*
 * Runs a scoring round driven by TrickManager state changes. Leaving the idle state while no round
 * is running resets the counters, raises Started and marks the round running. ReportTrick scores a
 * successful trick from the current trick's base points, adjusted by the registered add and
 * multiply callbacks, and raises TrickMade. ReportMissedTrick lets an optional handler decide
 * whether the miss stops the round, then raises TrickFailed and TrickMissed. Events and counters
 * are static objects created in Awake.
 */
using System.Collections.Generic;
using Zalvevex.Common;
using Zalvevex.Stats;
using UnityEngine;
using Zenject;

namespace Zalvevex
{
	public class RoundManager : Manager<RoundManager>, IGameRestart
	{
		public static BetterEvent Started;
		public static BetterEvent Finished;
		public static BetterEvent<TrickMadeData> TrickMade;
		public static BetterEvent<TrickMadeData> TrickFailed;
		public static BetterEvent<FailReason> TrickMissed;
		public static BetterEvent<TrickSide> OnStallTrickSnap;
		public static SecureInt Score { get; protected set; }
		public static SecureInt PerfectCount { get; protected set; }
		public static SecureInt TrickStatesDone { get; protected set; }
		public static bool IsRunning { get { return Instance._roundStateService.CurrentState == RoundState.Running; } }
		public static bool IsStopped { get { return Instance._roundStateService.CurrentState == RoundState.Stopped; } }
		/// <summary>
		/// Whether last failed trick can be counted as # of trick (used also to make gui keep displaying miss reason)
		/// Solo play: miss should not count as trick and thus not grow # of trick count
		/// </summary>
		public static bool IsLastTrickMissed { get; protected set; }
		public static FailReason LastFailReason { get; protected set; }
		public static TrickParameters LastFailedTrick { get; protected set; }

		public delegate int AddToScoreCallback();
		public delegate bool MissedTrickHandler(FailReason reason);

		public delegate int MultiplyScoreCallback(TrickScore trickScore);

		/// <summary>
		/// Timing is compared by absolute value, so -0.02 counts as Perfect and 0.03 counts as
		/// Normal.
		/// </summary>
		public const float perfectTiming = 0.025f;

		public struct TrickMadeData
		{
			public TrickScore score;
			public int points;
			public float timing;
			public TrickState state;
		}

		protected MissedTrickHandler _missHandler;
		protected List<AddToScoreCallback> _additions;
		protected List<MultiplyScoreCallback> _multiplications;

		protected RoundStateService _roundStateService;
		protected RoundInfoService _roundInfoService;

		protected override void Awake()
		{
			base.Awake();
			TrickStatesDone = new SecureInt();
			Score = new SecureInt();
			PerfectCount = new SecureInt();

			_additions = new List<AddToScoreCallback>();
			_multiplications = new List<MultiplyScoreCallback>();

			TrickStatesDone.Value = 0;
			Started = new BetterEvent(10);
			Finished = new BetterEvent(10);
			TrickMade = new BetterEvent<TrickMadeData>(10);
			TrickFailed = new BetterEvent<TrickMadeData>(10);
			TrickMissed = new BetterEvent<FailReason>(10);
			OnStallTrickSnap = new BetterEvent<TrickSide>(10);
		}

		[Inject]
		protected void Init(RoundStateService roundStateService)
		{
			_roundStateService = roundStateService;
		}

		/// <summary>
		/// A second injection overload that differs only by parameter type; both services are
		/// needed by the static helpers.
		/// </summary>
		[Inject]
		protected void Init(RoundInfoService roundInfoService)
		{
			_roundInfoService = roundInfoService;
		}

		void Start()
		{
			TrickManager.StateChanged.Add(HandleTrickStateChange);
		}


		public void OnGameRestart()
		{
			TrickManager.StateChanged.Remove(HandleTrickStateChange);
		}

		private void HandleTrickStateChange(TrickManager.StateChangeData data)
		{
			// Each state change counts unless the last trick was a miss. When this change starts a
			// round, MoveToRunState immediately resets the count to 0.
			TrickStatesDone.Value += (IsLastTrickMissed ? 0 : 1);

			if (IsRoundStarted(data))
			{
				MoveToRunState();
			}
		}

		private static bool IsRoundStarted(TrickManager.StateChangeData data)
		{
			// Requiring the round not to be running yet ensures the reset happens once per round,
			// not on every transition out of idle.
			return data.prev is IdleTrickState && !(data.next is IdleTrickState) && !(Instance._roundStateService.CurrentState == RoundState.Running);
		}

		public static void MoveToRunState()
		{
			Score.Value = 0;
			PerfectCount.Value = 0;
			TrickStatesDone.Value = 0;
			// Started is raised before the state becomes Running, so listeners still see the
			// previous state.
			Started.Invoke();

			Instance._roundStateService.SetSate(RoundState.Running);
		}

		public static void ReviveRound()
		{
			// Resumes the round without resetting the score or counters.
			Instance._roundStateService.SetSate(RoundState.Running);
		}

		private static bool IsRoundFinished(TrickManager.StateChangeData data)
		{
			return (data.next is IdleTrickState && !(data.prev is IdleTrickState || data.prev == null));
		}

		public static void FinishRound()
		{
			Instance._roundStateService.SetSate(RoundState.Finished);
			Finished.Invoke();
		}

		public void ReportTrick(float timing)
		{
			IsLastTrickMissed = false;

			TrickScore trickScore = Mathf.Abs(timing) < perfectTiming ? TrickScore.Perfect : TrickScore.Normal;

			int trickPoints = TrickManager.CurrentState.Definition.Points;

			// Additions are applied before multiplications. For example, base 10 plus callbacks
			// returning 2 and 3 gives 15, and a multiplier returning 2 then gives 30; a multiplier
			// returning 0 zeroes the trick.
			for (int i = 0; i < _additions.Count; i++)
			{
				var handler = _additions[i];
				trickPoints += handler();
			}

			for (int i = 0; i < _multiplications.Count; i++)
			{
				var handler = _multiplications[i];
				trickPoints = trickPoints * handler(trickScore);
			}

			Score.Value += trickPoints;

			TrickMade.Invoke(new TrickMadeData()
			{
				score = trickScore,
				points = trickPoints,
				timing = timing,
				state = TrickManager.CurrentState
			});

			// Blocks input for 0.2 seconds after each successful trick.
			KickerinhoInput.BlockForSeconds(0.2f);
			if (trickScore == TrickScore.Perfect)
			{
				PerfectCount.Value += 1;
			}

		}

		public void SetMissedTrickHandler(MissedTrickHandler handler)
		{
			_missHandler = handler;
		}

		public void AddScoreAddCallback(AddToScoreCallback handler)
		{
			_additions.Add(handler);
		}

		public void RemoveAddScoreCallback(AddToScoreCallback handler)
		{
			_additions.Remove(handler);
		}

		public void AddScoreMultiplyCallback(MultiplyScoreCallback handler)
		{
			_multiplications.Add(handler);
		}

		public void RemoveScoreMultiplyCallback(MultiplyScoreCallback handler)
		{
			_multiplications.Remove(handler);
		}

		public bool ReportMissedTrick(FailReason reason, float timing)
		{
			// A handler that returns false forgives the miss and keeps the round running; with no
			// handler, every miss fails the round.
			if (_missHandler != null)
			{
				if (_missHandler(reason)) FailRound(reason);
			}
			else { FailRound(reason); }

			// Raised whether or not the round stopped, and it carries the trick's base points
			// rather than a scored value.
			TrickFailed.Invoke(new TrickMadeData()
			{
				score = TrickScore.Fail,
				points = TrickManager.CurrentState.Definition.Points,
				timing = timing,
				state = TrickManager.CurrentState
			});

			TrickMissed.Invoke(reason);

			// Returns true when the round is no longer running after the miss.
			return !IsRunning;
		}

		protected void FailRound(FailReason reason)
		{
			Instance._roundStateService.SetSate(RoundState.Stopped);
			// Set only on an actual failure; while it stays true, HandleTrickStateChange stops
			// counting trick states.
			IsLastTrickMissed = true;
			LastFailReason = reason;
			LastFailedTrick = TrickManager.CurrentState.Parameters;
			_roundInfoService.SetCurrentFailReason(reason);
		}
	}
}
