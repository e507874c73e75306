/*
 * UI component that links an entity to a view able to play the doubled-coin effect.
 */
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Ui]
    public class DoubleSoftCurrencyViewComponent : Entitas.IComponent
    {
        public IDoubleSoftCurrencyView view;
    }
}
