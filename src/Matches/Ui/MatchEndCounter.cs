/*
 * Drives a sibling Counter from the current match's end time, including its safety seconds. It
 * registers as a meta match-status listener. It sets the counter once on injection and again on
 * every status change, in battle or not. Without a result the counter is left unchanged.
 */
using Zalvevex.Common.GUI;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.Matches.Ui
{
   [RequireComponent(typeof(Counter))]
   public class MatchEndCounter : MonoBehaviour, IMatchStatusListener
   {
      private  Counter _timeText;
      
      [Inject]
      CurrentMatchStatusService _matchesService;
      
      [Inject]
      void Inject(Contexts contexts)
      {
         MetaEntity contentState = contexts.meta.CreateEntity();
         contentState.AddMatchStatusListener(this);
         _timeText = GetComponent<Counter>();
         SetCounter();
      }

      public void MatchStatusChanged(bool isInBattle)
      {
            SetCounter();
      }

      private void SetCounter()
      {
         if (_matchesService.HasResult)
         {
            _timeText.Set(_matchesService.Current.MatchEndParsedWithSafetySec, true);
         }
      }
   }
}
