/*
 * Meta component recording the outcome of a purchase; ConvertCurrencySystem adds it to conversion
 * requests.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Meta]
    public class PurchaseStatusComponent : IComponent
    {
        public PurchaseStatus value;
    }
}
