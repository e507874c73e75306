/*
 * Quest that counts tricks made while CheckConditions holds, which by default means being in the
 * Endless state, and completes when the count reaches _tricksRequired. The requirement is taken
 * from the param when it is a positive integer, otherwise it stays at 1. On every game state
 * change the trick handler is removed, then added back only if the conditions hold, so tricks made
 * in other states are not counted.
 */
using Zenject;
using Zalvevex;
using Zalvevex.Common;

[System.Serializable]
public class QuestEndless : QuestWithAwardImplementation, IGameStateListener
{
	[Inject]
	GameStateService _gameStateService;

    [UnityEngine.SerializeField][ReadOnly]
	protected int _tricksRequired = 1;

    [UnityEngine.SerializeField][ReadOnly]
	protected int _tricksCounter;

    public override void Init(QuestSpecification specification)
	{
		base.Init (specification);
		int parsedTricksRequired =_tricksRequired;
		if (specification.param != null && int.TryParse(specification.param, out parsedTricksRequired) && parsedTricksRequired>0) 
		{
			_tricksRequired = parsedTricksRequired;
		}
		_gameStateService.AddGameStateListener (this);
	}

	protected virtual bool CheckConditions()
	{
		return _gameStateService.CurrentState == GameState.Endless;
	}

	void RoundManager_TrickMade (RoundManager.TrickMadeData data)
	{
		_tricksCounter += 1;
		// The equality test completes the quest exactly once; with 5 required, that happens on the
		// fifth counted trick.
		if (_tricksCounter == _tricksRequired) {
			Completed ();
		}
	}

	public override void RemoveHandlers ()
	{	
		_gameStateService.RemoveGameStateListener (this);
		RoundManager.TrickMade.Remove(RoundManager_TrickMade);
	}

	public override int CurrentProgress
	{
		get{
			return _tricksCounter;
		}
	}

	public override int GoalProgress
	{
		get{
			return _tricksRequired;
		}
	}

	public override string ToString()
	{
		return string.Format (base.ToString (), _tricksRequired);
	}

	#region IGameStateListener implementation

	public void StateChanged (GameState prev, GameState current)
	{
		// Removing before adding keeps the handler from being subscribed twice across state
		// changes.
		RoundManager.TrickMade.Remove(RoundManager_TrickMade);
		if (CheckConditions ())
			RoundManager.TrickMade.Add (RoundManager_TrickMade);
	}

	#endregion
}
