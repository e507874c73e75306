/*
 * UI component pointing at a view that HideIfNoInternetSystem shows or hides.
 */
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Ui]
    public class InternetDependentViewComponent : Entitas.IComponent
    {
        public IInternetDependentView view;
    }
}
