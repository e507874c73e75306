/*
 * Meta context component that carries one quest award info value.
 */
using Entitas;

namespace Zalvevex
{
    [Meta]
    public class QuestAwardComponent : IComponent
    {
        public QuestAwardInfo info;
    }
}
