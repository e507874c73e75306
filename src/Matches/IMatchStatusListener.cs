/*
 * Callback for code that reacts to entering or leaving a battle.
 */
using Entitas;

namespace Zalvevex.Matches {

    public interface IMatchStatusListener {
        void MatchStatusChanged(bool isInBattle);
    }
}
