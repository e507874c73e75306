/*
 * Quest won by making _tricksRequired tricks in a row. Each made trick extends the streak, a miss
 * resets it, and the best streak is kept as the displayed progress.
 */
using UnityEngine;
using System.Collections.Generic;
using Zalvevex;
using Zalvevex.Common;

[System.Serializable]
internal class QuestCombo : QuestWithAwardImplementation
{
	[SerializeField][ReadOnly]
	protected int _tricksRequired;
	protected int _tricksMade;
	[SerializeField][ReadOnly]
	protected int _record;

	public override void Init(QuestSpecification specification)
	{
		base.Init (specification);
		int parsedTricksRequired;
		if (specification.param != null && int.TryParse(specification.param, out parsedTricksRequired) && parsedTricksRequired>0) 
		{
			// A null, non-numeric or non-positive param leaves _tricksRequired at its existing
			// value.
			_tricksRequired = parsedTricksRequired;
		}

		RoundManager.TrickMade.Add(RoundManager_TrickMade);
		RoundManager.TrickMissed.Add (RoundManager_TrickMissed);
	}

	public override void RemoveHandlers ()
	{
		base.RemoveHandlers ();
		RoundManager.TrickMade.Remove(RoundManager_TrickMade);
		RoundManager.TrickMissed.Remove(RoundManager_TrickMissed);
	}

	void RoundManager_TrickMissed (FailReason obj)
	{
		_tricksMade = 0;
	}

	void RoundManager_TrickMade (RoundManager.TrickMadeData data)
	{
		++_tricksMade;
		if ( _tricksMade> _record)
			_record = _tricksMade;

		// Example with 3 required: made, made, missed (streak reset), then three made calls
		// Completed on the third; later tricks call it again until the handlers are removed.
		if (_tricksMade >= _tricksRequired) {
			Completed ();
		}
	}

	public override int GoalProgress => _tricksRequired;

	public override int CurrentProgress => _record;

	public override string ToString()
	{
		// The base string acts as a format whose {0} is filled with the required count.
		return string.Format(base.ToString(), _tricksRequired);
	}
}
