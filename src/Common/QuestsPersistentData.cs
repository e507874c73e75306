using System;
using System.Collections.Generic;

namespace Zalvevex.Common
{
    /// <summary>
    /// The saved quest state: the active quests with their progress and when the last random
    /// quest was given (ticks of UnbiasedTime, 0 before the first).
    /// </summary>
    public class QuestsPersistentData
    {
        const string SaveKey = "tbs.quests";

        [Serializable]
        public class Data
        {
            public long lastRandomQuestTime;
            public List<QuestImplementation> activeQuests = new List<QuestImplementation>();
        }

        Data _data;

        public long LastRandomQuestTime
        {
            get { return Current.lastRandomQuestTime; }
            set { Current.lastRandomQuestTime = value; }
        }

        public List<QuestImplementation> ActiveQuests
        {
            get { return Current.activeQuests; }
        }

        /// <summary>
        /// Takes the quest state from the save again (a new one if there is none).
        /// </summary>
        public void Load()
        {
            _data = PersistentStorage.GetObject<Data>(SaveKey);
            if (_data == null)
            {
                _data = new Data();
                PersistentStorage.SetObject(SaveKey, _data);
            }
            if (_data.activeQuests == null)
                _data.activeQuests = new List<QuestImplementation>();
            _data.activeQuests.RemoveAll(q => q == null || q.Specification == null);
        }

        Data Current
        {
            get
            {
                if (_data == null)
                    Load();
                return _data;
            }
        }
    }
}
