/*
 * Keeps per-round stats in meta components. On construction it creates the trick history entity
 * with an empty list. It later appends to or clears that same list and replaces the component
 * again so change observers fire. It also records the current fail reason.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Stats;

namespace Zalvevex.Stats {
    public class RoundInfoService {
        private Contexts _contexts;

        protected RoundInfoService(Contexts contexts) {
            _contexts = contexts;
            InitHistory();
        }

        public void InitHistory() {
            // 20 is only the initial capacity; the list grows past it.
            List<TrickHistoryElement> list = new List<TrickHistoryElement>(20);
            _contexts.meta.CreateEntity().ReplaceTrickHistory(list);
        }

        public void ResetHistory() {
            var list = _contexts.meta.trickHistory.detail;
            list.Clear();
            _contexts.meta.trickHistoryEntity.ReplaceTrickHistory(list);
        }

        public void AddHistoryElement(RoundManager.TrickMadeData data) {
            var list = _contexts.meta.trickHistory.detail;
            // side and score are stored as their ToString text, while the other fields are copied
            // as values.
            var element = new TrickHistoryElement {
                side = data.state.Parameters.side.ToString(),
                trickId = data.state.Definition.Id,
                timing = data.timing,
                variantId = data.state.Variant.Id,
                score = data.score.ToString()
            };

            list.Add(element);
            _contexts.meta.trickHistoryEntity.ReplaceTrickHistory(list);
        }

        public void SetCurrentFailReason(FailReason failReason) {
            _contexts.meta.ReplaceCurrentFailReason(failReason);
        }
    }
}
