/*
 * Unique marker the version check sets to request the outdated-version popup.
 */
namespace Zalvevex
{
    [Entitas.CodeGeneration.Attributes.Unique]
    public class ShowOutdatedVersionPopupComponent : DestroyComponent { }
}
