/*
 * Feature that runs AR flag initialization, then the AR-state and reposition notification systems,
 * in that order.
 */
namespace Zalvevex.AR
{
    public class ARSystem : InjectableFeature
    {
        public ARSystem(Contexts contexts)
        {
            Add(new InitARSystem(contexts));

            Add(new NotifyARListenersSystem(contexts));
            Add(new NotifyRepositionListenersSystem(contexts));
        }
    }
}
