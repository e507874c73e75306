/*
 * Unique meta component holding the coins awarded for the last endless round, doubled after a
 * successful ad.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

namespace Zalvevex.Endless.UI.ResultScreen.PlayerScore
{
    [Meta, Unique]
    public class CoinsGainedInRoundComponent : IComponent
    {
        public int value;
    }
}
