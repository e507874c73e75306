/*
 * Unique UI flag; raising it makes RegisterForNotificationQuestionSystem show the permission
 * dialog.
 */
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Ui, Unique, CustomPrefix("flag")]
    public class NotificationQuestionComponent : Entitas.IComponent
    {
       
    }
}
