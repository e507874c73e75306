/*
 * Top-level feature that runs the AR logic feature, then the AR UI feature.
 */
using Zalvevex.AR;

namespace Zalvevex
{
    public class ARSystems : Feature
    {
        public ARSystems(Contexts contexts)
        {
            Add(new ARSystem(contexts));
            Add(new ARUISystem(contexts));
        }
    }
}
