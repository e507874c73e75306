/*
 * At start, loads the last rate-us popup time from persistent storage into the meta context; when
 * none is stored, it uses DateTime.MinValue and stores that instead.
 */
using Entitas;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex {
    public class InitLastRateUsShowDateTimeSystem : IInitializeSystem {
        private Contexts _contexts;
        public InitLastRateUsShowDateTimeSystem(Contexts contexts) {
            _contexts = contexts;
        }

        public void Initialize() {
            if (PersistentStorage.HasKey("tbs.rateUs.lastRateUsShowDateTime")) {
                var lastTriedDateTime = PersistentStorage.GetDate("tbs.rateUs.lastRateUsShowDateTime");
                _contexts.meta.ReplaceLastRateUsShowDateTime(lastTriedDateTime);
            } else {
                // MinValue makes the time since the last show very large, so the delay check
                // passes for the first popup.
                var date = System.DateTime.MinValue;
                _contexts.meta.ReplaceLastRateUsShowDateTime(date);
                PersistentStorage.SetDate("tbs.rateUs.lastRateUsShowDateTime", date);
            }
        }
    }
}
