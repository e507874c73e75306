/*
 * Shows the coins and gems award for the user's team. It registers as a meta match-status listener
 * on injection. Only on an in-battle notification does it read both amounts from
 * CurrentMatchStatusService, which gives 0 without a result.
 */
using TMPro;
using UnityEngine;
using Zenject;

namespace Zalvevex.Matches.Ui
{
   public class MatchAwardFrame : MonoBehaviour, IMatchStatusListener
   {
      public TextMeshProUGUI _coinsText;
      public TextMeshProUGUI _gemsText;

      [Inject]
      CurrentMatchStatusService _matchesService;

      [Inject]
      void Inject(Contexts contexts)
      {
         MetaEntity contentState = contexts.meta.CreateEntity();
         contentState.AddMatchStatusListener(this);
      }
      public void MatchStatusChanged(bool isInBattle)
      {
         if (isInBattle)
         {
            SetLabels();
         }
      }

      private void SetLabels()
      {
         _coinsText.SetText("{0}", _matchesService.CoinsAward);
         _gemsText.SetText("{0}", _matchesService.GemsAward);
      }
   }
}
