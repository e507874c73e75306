/*
 * Unique meta flag component, exposed on the context as a boolean through the flag prefix.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex {
    [Meta, Unique, CustomPrefix("flag")]
    public class BlockInterstitialAdComponent : IComponent {}
}
