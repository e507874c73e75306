/*
 * A loading indicator that registers itself twice on injection. It becomes the UI entity that
 * ShowLoadingIndicatorSystem switches on, and a meta match-status listener that switches itself
 * off on any status change.
 */
using Zalvevex.Common.GUI;
using UnityEngine;
using Zenject;

namespace Zalvevex.Matches
{
   [RequireComponent(typeof(LoadingIndicator))]
   public class MatchStatusLoadingIndicator : LoadingIndicator, IMatchStatusListener
   {
      UiEntity uiEntity;
      MetaEntity listenerEntity;

      [Inject]
      void Inject(Contexts contexts)
      {
         UiEntity entity = contexts.ui.CreateEntity();
         entity.AddMatchStatusLoadingIndicator(this);
         uiEntity = entity;

         MetaEntity metaEntity = contexts.meta.CreateEntity();
         metaEntity.AddMatchStatusListener(this);
         listenerEntity = metaEntity;
      }

      /// <summary>
      /// Destroying both entities removes this object from the groups the systems iterate.
      /// </summary>
      void OnDestroy()
      {
         // The isEnabled check skips an entity that is already destroyed, because destroying an
         // entity twice throws in Entitas.
         if (uiEntity != null && uiEntity.isEnabled)
         {
            uiEntity.Destroy();
            uiEntity = null;
         }

         if (listenerEntity != null && listenerEntity.isEnabled)
         {
            listenerEntity.Destroy();
            listenerEntity = null;
         }
      }

      public void MatchStatusChanged(bool isInBattle)
      {
         Off();
      }
   }
}
