using System;

namespace Zalvevex.Common
{
    /// <summary>
    /// One quest the manager can give: the QuestImplementation class to run, the localization key
    /// of its description (with {0} for the goal), the goal parameter and the reward (a number
    /// of coins, or empty for an award pack).
    /// </summary>
    [Serializable]
    public class QuestSpecification
    {
        public string implementation;
        public string descriptionCode;
        public string param;
        public string reward;
    }
}
