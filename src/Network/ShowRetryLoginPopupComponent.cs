/*
 * Fieldless flag component for the ui context; ShowRetryLoginSystem reacts when it is added.
 */
using Entitas;

namespace Zalvevex.Network
{
    [Ui]
    public class ShowRetryLoginPopupComponent : IComponent
    {
    }
}
