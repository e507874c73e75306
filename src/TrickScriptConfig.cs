using System;
using System.Collections.Generic;

namespace Zalvevex
{
    /// <summary>
    /// Tutorial scripts, one per trick that gets a tutorial.
    /// </summary>
    [Serializable]
    public class TrickScriptConfig
    {
        [Serializable]
        public class Entry
        {
            // The trick hash, as in GameplayTutorialStep.trickId.
            public int trickId;
            public TrickScript script;
        }

        public List<Entry> tutorialScripts;

        /// <summary>
        /// Null when the trick has no tutorial script.
        /// </summary>
        public Entry GetTutorialScript(int trickId)
        {
            return tutorialScripts.Find(e => e.trickId == trickId);
        }
    }
}
