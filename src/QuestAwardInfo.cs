/*
 * Quest award record: quest id and name, amount, type string and award id.
 */
namespace Zalvevex
{
    public struct QuestAwardInfo
    {
        public string questId;
        public string questName;
        public int amount;
        public string type;
        public string awardId;
    }
}
