// Namespaces that the game's files name only in `using` lines; each needs one type to exist.
namespace Zalvevex.Common.UI { internal class NamespaceMarker { } }
namespace Zalvevex.Common.Data { internal class NamespaceMarker { } }
namespace Zalvevex.Common.Account { internal class NamespaceMarker { } }
namespace Zalvevex.Common.Audio { internal class NamespaceMarker { } }
namespace Zalvevex.Common.GUI.Panels { internal class NamespaceMarker { } }
namespace Zalvevex.Common.Tutorial.Presentations { internal class NamespaceMarker { } }
namespace Zalvevex.FacebookSDK.Login { internal class NamespaceMarker { } }
namespace Zalvevex.Profiles { internal class NamespaceMarker { } }
namespace Zalvevex.GUI.Orthello { internal class NamespaceMarker { } }
namespace Zalvevex.Node { internal class NamespaceMarker { } }
namespace Zalvevex.Gameplay { internal class NamespaceMarker { } }
namespace Zalvevex.Endless.Chat { internal class NamespaceMarker { } }
namespace Messages.Commands { internal class NamespaceMarker { } }
namespace Generated { internal class NamespaceMarker { } }
namespace UI { internal class NamespaceMarker { } }
namespace Assets.Source.Utils { internal class NamespaceMarker { } }
