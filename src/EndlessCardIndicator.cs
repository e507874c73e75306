/*
 * Shows the current trick card and the score on a card stack animated by an Animator. When the
 * trick manager moves between two non-idle states, SwitchCard puts the new trick's texture on the
 * hidden next card and fires the "nextCard" trigger. When that animator state exits,
 * CardSwitchedBehaviour calls CardSwitched, which copies the score and the current texture onto
 * the score and main cards. Finishing a round resets the stack to its default texture and a score
 * of zero.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex
{
	public class EndlessCardIndicator : TrickCardController, IGameRestart
	{
		[SerializeField] protected Transform _nextCard;
		[SerializeField] protected Transform _mainCard;
		[SerializeField] protected Transform _scoreCard;
		[SerializeField] protected Texture2D _defaultTrickTexture;

		private int _nextTrigger;
		private int _initTrigger;

		private Animator _animator;

		private Text _mainCardLabel;
		private Text _scoreCardLabel;

		private GameObject _mainCardGo;
		private GameObject _scoreCardGo;
		private GameObject _nextCardGo;

		private Material _nextCardMaterial;
		private Material _mainCardMaterial;

		/// <summary>
		/// Caches trigger hashes, child labels and materials once so the event handlers do no
		/// lookups. Reading MeshRenderer.material gives each card its own material instance, so
		/// changing a texture here affects only that card.
		/// </summary>
		private void Awake()
		{
			_nextTrigger = Animator.StringToHash("nextCard");
			_initTrigger = Animator.StringToHash("init");
			_animator = GetComponent<Animator>();

			_nextCardGo = _nextCard.gameObject;
			_mainCardGo = _mainCard.gameObject;
			_scoreCardGo = _scoreCard.gameObject;

			_mainCardLabel = _mainCardGo.GetComponentInChildren<Text>();
			_scoreCardLabel = _scoreCardGo.GetComponentInChildren<Text>();

			_nextCardMaterial = _nextCardGo.GetComponentInChildren<MeshRenderer>().material;
			_mainCardMaterial = _mainCardGo.GetComponentInChildren<MeshRenderer>().material;
		}

		private void Start()
		{
			// Subscriptions are released in both OnGameRestart and OnDestroy.
			TrickManager.StateChanged.Add(TrickManager_StateChanged);
			RoundManager.Finished.Add(Restart);
		}

		public void OnGameRestart()
		{
			TrickManager.StateChanged.Remove(TrickManager_StateChanged);
			RoundManager.Finished.Remove(Restart);
		}

		private void TrickManager_StateChanged(TrickManager.StateChangeData data)
		{
			// Entering or leaving the idle state does not swap cards. Only a change from one trick
			// to another animates.
			if (data.prev is IdleTrickState ||
			    data.next is IdleTrickState)
				return;

			SwitchCard();
		}

		/// <summary>
		/// Runs when a round finishes: the next card is hidden, the score reads 0, and the animator
		/// returns to its initial state.
		/// </summary>
		private void Restart()
		{
			_nextCardGo.SetActive(false);
			_scoreCardLabel.text = "0";
			_animator.SetTrigger(_initTrigger);
			_mainCardMaterial.mainTexture = _defaultTrickTexture;
		}

		private void OnDestroy()
		{
			TrickManager.StateChanged.Remove(TrickManager_StateChanged);
			RoundManager.Finished.Remove(Restart);
		}

		/// <summary>
		/// Called after the switch animation. The score card is updated even when idle; the texture
		/// only when a trick is active, because the idle state is not used for a texture.
		/// </summary>
		public override void CardSwitched()
		{
			_scoreCardLabel.text = Score;
			if (TrickManager.CurrentState is IdleTrickState)
				return;

			_mainCardMaterial.mainTexture = TrickManager.CurrentState.Definition.CardTexture;
		}

		private void SwitchCard()
		{
			_nextCardMaterial.mainTexture = TrickManager.CurrentState.Definition.CardTexture;
			_nextCardGo.SetActive(true);
			_animator.SetTrigger(_nextTrigger);
			// The main card shows the score at switch time, while the score card catches up only
			// in CardSwitched.
			_mainCardLabel.text = Score;
		}

		protected string Score
		{
			get { return RoundManager.Score.ToString(); }
		}
	}
}
