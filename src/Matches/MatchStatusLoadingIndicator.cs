using Zalvevex.Common.GUI;
using UnityEngine;
using Zenject;

namespace Zalvevex.Matches
{
   [RequireComponent(typeof(LoadingIndicator))]
   public class MatchStatusLoadingIndicator : LoadingIndicator, IMatchStatusListener
   {
      [Inject]
      void Inject(Contexts contexts)
      {
         UiEntity entity = contexts.ui.CreateEntity();
         entity.AddMatchStatusLoadingIndicator(this);

         MetaEntity metaEntity = contexts.meta.CreateEntity();
         metaEntity.AddMatchStatusListener(this);
      }

      public void MatchStatusChanged(bool isInBattle)
      {
         // Any status notification, whether in battle or not, means the result has arrived and the
         // spinner can stop.
         Off();
      }
   }
}
