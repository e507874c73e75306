/*
 * Unique UI flag, raised by SetOpenPanelsFlagSystem and lowered by ConsumeSetOpenPanelsFlagSystem.
 */
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Unique]
    [CustomPrefix("flag")]
    [Ui]
    public class RefreshResultPanelsComponent : Entitas.IComponent
    {
    }
}
