/*
 * Meta component holding a free-award listener; several entities may share one.
 */
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Meta]
    public class FreeAwardsListenerComponent : Entitas.IComponent
    {
        public IFreeAwardsListener listener;
    }
}
