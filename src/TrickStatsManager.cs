/*
 * Counts, per trick definition, how often a trick is left and how often it passes straight into
 * another trick, then logs the success ratio to analytics after each fixed number of counts. It
 * listens to TrickManager.StateChanged from Awake until a game restart.
 */
#region

using UnityEngine;
using System.Collections.Generic;
using Zalvevex.Common;

#endregion

namespace Zalvevex {
  public class TrickStatsManager : Manager<TrickStatsManager>, IGameRestart {
    [SerializeField] protected int _bufferSize;
    private Dictionary<string, TrickInfo> _tricksDrawn;

    protected override void Awake() {
      base.Awake();

      _tricksDrawn = new Dictionary<string, TrickInfo>();

      TrickManager.StateChanged.Add(HandleTrickStateChange);
    }

    public void OnGameRestart() {
      TrickManager.StateChanged.Remove(HandleTrickStateChange);
    }

    private void HandleTrickStateChange(TrickManager.StateChangeData data) {
      TrickState prev = data.prev;
      TrickState next = data.next;

      if (prev != null) {
        TrickInfo trickInfo;
        if (!_tricksDrawn.TryGetValue(prev.Definition.Id, out trickInfo)) {
          trickInfo = new TrickInfo();
          _tricksDrawn[prev.Definition.Id] = trickInfo;
        }

        // A move from one active trick to another counts as a success, and a move into idle counts
        // as an attempt only. Leaving idle counts nothing, though an entry is still created for
        // the idle state's id.
        if (prev is IdleTrickState == false && next is IdleTrickState == false ||
            (next is IdleTrickState && !(prev is IdleTrickState) && prev != null)) {
          trickInfo = _tricksDrawn[prev.Definition.Id];
          trickInfo.count++;
          if (prev is IdleTrickState == false && next is IdleTrickState == false) {
            trickInfo.successes++;
          }
          _tricksDrawn[prev.Definition.Id] = trickInfo;
        }

        // Once the count reaches the buffer size, the ratio is logged and both tallies reset; 7
        // successes in 10 logs 0.7.
        if (trickInfo.count == _bufferSize) {
          Manager<AnalyticsManager>.Instance.LogEvent(
              SpecificEvents.TRICK_EFFECTIVENESS,
              prev.Definition.Id,
              ((float) trickInfo.successes) / ((float) _bufferSize)
          );
          trickInfo.count = 0;
          trickInfo.successes = 0;
          _tricksDrawn[prev.Definition.Id] = trickInfo;
        }
      }

    }
  }
}
