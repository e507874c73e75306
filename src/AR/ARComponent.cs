/*
 * Meta-context components for AR: a unique flag for the AR state, holders for AR and reposition
 * listeners, and a reposition request carrying a target position.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

namespace Zalvevex.AR
{
    [Meta, Unique, CustomPrefix("flag")]
    public class ARComponent : IComponent { }

    [Meta]
    public class ARListenerComponent : IComponent
    {
        public IARListener listener;
    }

    [Meta]
    public class ARRepositionListenerComponent : IComponent
    {
        public IRepositionListener listener;
    }

    [Meta]
    public class RequestARRepositionComponent : IComponent
    {
        public Vector3 newPos;
    }
}
