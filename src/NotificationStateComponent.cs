/*
 * Unique meta component holding whether notifications are enabled.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Meta, Unique]
    public class NotificationStateComponent : IComponent
    {
        public bool notificationsEnabled;
    }
}
