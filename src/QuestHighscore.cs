/*
 * Quest completed by beating the user's high score during an Endless round. After each made trick,
 * the round score is compared with the current high score. Below it, the best round score so far
 * becomes the progress, while the goal shown is always the live high score.
 */
using UnityEngine;
using System.Collections.Generic;
using Zalvevex;
using Zalvevex.Common;
using Zenject;

/// <summary>
/// beat highscore quest
/// </summary>
/// 
[System.Serializable]
internal class QuestHighscore : QuestWithAwardImplementation
{
    [SerializeField][ReadOnly]
    int _highscore;
    [SerializeField][ReadOnly]
    int _progress;
    [Inject] GameStateService _gameStateService;

    public override void Init(QuestSpecification specification)
    {
        base.Init(specification);
        _highscore = UserManager.Instance.HighScore.Value;
        RoundManager.TrickMade.Add(RoundManager_TrickMade);        
    }

    public override void RemoveHandlers()
    {
        RoundManager.TrickMade.Remove(RoundManager_TrickMade);
    }

    public override int GoalProgress => UserManager.Instance.HighScore.Value;

    public override int CurrentProgress => _progress;

    void RoundManager_TrickMade(RoundManager.TrickMadeData data)
    {
        if (_gameStateService.CurrentState == GameState.Endless)
        {
            if (RoundManager.Score.Value > UserManager.Instance.HighScore.Value)
            {
                // Setting progress to the goal makes the progress appear full at completion.
                _progress = UserManager.Instance.HighScore.Value;
                Completed();
            }
            else if(RoundManager.Score.Value > _progress)
            {
                _progress = RoundManager.Score.Value;
            }
        }
    }
}
