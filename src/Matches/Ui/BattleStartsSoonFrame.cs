/*
 * A panel that opens when the match status reports not in battle and is otherwise left as it is.
 * On injection it registers a meta listener entity and a UI MatchStatusFrame entity.
 * HideMatchStatusFrameSystem therefore closes it on every matches UI update, along with
 * MatchStatusFrame, which opens on the in-battle state instead.
 */
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Common.Account;
using Zalvevex.Common.UI;
using Zalvevex.Http;
using Zalvevex.Matches.Ui;
using Zalvevex.Profiles;
using UnityEngine.UI;
using Messages.Commands;
using TMPro;
using UnityEngine;
using Zenject;

namespace Zalvevex.Matches.Ui
{
   public class BattleStartsSoonFrame : Base, IMatchStatusListener, IView, IPanelView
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
         if (!isInBattle)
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
