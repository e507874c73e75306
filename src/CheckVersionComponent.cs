/*
 * Unique marker whose addition makes CheckVersionSystem test version support.
 */
namespace Zalvevex
{
    [Entitas.CodeGeneration.Attributes.Unique]
    public class CheckVersionComponent : DestroyComponent { }
}
