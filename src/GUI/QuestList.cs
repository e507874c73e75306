using Zalvevex.Common;
using Zalvevex.Common.GUI;

namespace Zalvevex.GUI
{
    /// <summary>
    /// Rows of the active quests.
    /// </summary>
    public class QuestList : ScrolledList<QuestImplementation, QuestUIElement>
    {
    }
}
