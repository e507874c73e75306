/*
 * Meta component carrying one whole-number experience delta. It is created after an Endless round
 * and scaled by buffs.
 */
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Meta]
    public class ExperienceChangeComponent : Entitas.IComponent
    {
        public int value;
    }
}
