/*
 * Unique meta flag whose addition makes ClearAlertPanelQueueSystem show queued alerts.
 */
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Meta]
    [Unique]
    [CustomPrefix("flag")]
    class AlertQueueDirtyComponent : Entitas.IComponent
    {
    }
}
