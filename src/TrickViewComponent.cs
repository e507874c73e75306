using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    /// <summary>
    /// A view showing one trick, indexed by the trick hash so it can be refreshed when the trick changes.
    /// </summary>
    [Ui]
    public class TrickViewComponent : IComponent
    {
        [EntityIndex]
        public int trickHash;
        public IFrameView instance;
    }
}
