// Stand-in for the Opencoding console (not served by any registry): the [CommandHandler]
// attribute, and markers for the console's namespaces that src names only in using lines.
using System;

namespace Opencoding.CommandHandlerSystem
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandHandlerAttribute : Attribute
    {
    }
}

namespace Opencoding.CommandHandlerSystem.CommandComponents { internal static class Marker { } }
namespace Opencoding.CommandHandlerSystem.CommandHandlers { internal static class Marker { } }
namespace Opencoding.Shared.CommandHandlerSystem.CommandAttributes { internal static class Marker { } }
namespace Opencoding.Shared.CommandHandlerSystem.CommandComponents { internal static class Marker { } }
namespace Opencoding.Shared.CommandHandlerSystem.Constants { internal static class Marker { } }
namespace Opencoding.Console { internal static class Marker { } }
namespace Opencoding.Commandline.Attributes { internal static class Marker { } }
