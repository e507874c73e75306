using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    //Endless Result Screen marker
    [Ui]
    public class EndlessResultFrameComponent : Entitas.IComponent
    {
    }
}
