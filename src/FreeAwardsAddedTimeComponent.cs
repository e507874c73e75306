/*
 * Unique meta timestamp from which progress toward the next award counts.
 */
using System;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Meta]
    [Unique]
    public class FreeAwardsAddedTimeComponent : Entitas.IComponent
    {
        public DateTime value;
    }
}
