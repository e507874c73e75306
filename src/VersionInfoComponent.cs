/*
 * Unique meta version record; CheckVersionSystem reads only isCurrentVersionSupported from it.
 */
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Meta, Unique]
    public class VersionInfoComponent : Entitas.IComponent
    {
        public string currentVersion;
        public string lastSupportedVersion;
        public bool isCurrentVersionSupported;
    }
}
