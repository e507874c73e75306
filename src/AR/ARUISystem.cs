/*
 * Feature holding the system that opens and closes the reposition panel.
 */
namespace Zalvevex.AR {
    public class ARUISystem : InjectableFeature
    {

        public ARUISystem(Contexts contexts) {
            Add(new HandleArRepositionPanelSystem(contexts));
        }
        
    }
}
