/*
 * Unique meta component holding the trick history list, plus the serializable element type. Each
 * element stores one trick's side, ids, timing and score, and has a ToString that prints all five
 * fields.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalvevex.Common;

namespace Zalvevex.Stats {
    [Unique, Meta]
    public class TrickHistoryComponent : IComponent {
        public List<TrickHistoryElement> detail;
    }

    [System.Serializable]
    public class TrickHistoryElement {
        public string side;
        public string trickId;
        public int variantId;
        public float timing;
        public string score;

        public override string ToString(){
            return string.Format("[HistoryElement] side :{0}, tickId: {1}, variantId: {2}, timing: {3}, score: {4}",
                    side, trickId, variantId, timing, score);
        }
    }
}
