/*
 * A panel that opens on an in-battle match status and is otherwise left alone. Injection registers
 * it as a meta listener and as a UI MatchStatusFrame entity. HideMatchStatusFrameSystem therefore
 * closes it on each matches UI update, together with BattleStartsSoonFrame, which opens on the
 * opposite status.
 */
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Common.Account;
using Zalvevex.Common.UI;
using Zalvevex.Http;
using Zalvevex.Matches.Ui;
using UnityEngine.UI;
using Messages.Commands;
using TMPro;
using UnityEngine;
using Zenject;

namespace Zalvevex.Matches.Ui
{
   public class MatchStatusFrame : Base, IMatchStatusListener, IView, IPanelView
   {
      [Inject]
      CurrentMatchStatusService _matchesService;
      
      [Inject]
      void Inject(Contexts contexts)
      {
         MetaEntity contentState = contexts.meta.CreateEntity();
         contentState.AddMatchStatusListener(this);
         UiEntity entity = contexts.ui.CreateEntity();
        entity.AddMatchStatusFrame(this);
      }

      public void MatchStatusChanged(bool isInBattle)
      {
         if (isInBattle)
         {
            Open();
         }
      }
      
      public void Open()
      {
         gameObjectCached.SetActive(true);
      }

      public void Close()
      {
         gameObjectCached.SetActive(false);
      }
   }
}
