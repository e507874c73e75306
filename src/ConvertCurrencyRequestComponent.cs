/*
 * Meta component asking to convert gems into coins using the ScPack whose id is packId.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Meta] public class ConvertCurrencyRequestComponent : IComponent
    {
        public int packId;
    }
}
