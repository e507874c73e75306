/*
 * A Feature that passes itself and every system it contains to a Zenject container, so systems
 * created with new still receive their Inject fields and methods. IncjectSelfAndChildren injects
 * the feature, then walks the four system lists inherited from Entitas Systems. It recurses into
 * nested InjectableFeatures and injects plain systems directly.
 */
using Zenject;

namespace Zalvevex
{
    public class InjectableFeature : Feature
    {
        public InjectableFeature() { }

        public InjectableFeature(string name) : base(name)
        {
        }

        public void IncjectSelfAndChildren(DiContainer container)
        {
            //Ourselves
            container.Inject(this);

            //Our children
            InjectInChilndren(_cleanupSystems, container);
            // A child stored in more than one of these lists is visited once per list.
            InjectInChilndren(_executeSystems, container);
            InjectInChilndren(_initializeSystems, container);
            InjectInChilndren(_tearDownSystems, container);
        }

        void InjectInChilndren(System.Collections.IEnumerable collection, DiContainer container)
        {
            foreach (object cleanupSystem in collection)
            {
                if (cleanupSystem is InjectableFeature injectableFeature)
                {
                    injectableFeature.IncjectSelfAndChildren(container);
                }
                else
                {
                    container.Inject(cleanupSystem);
                }
            }
        }
    }
}
