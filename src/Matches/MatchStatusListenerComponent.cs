/*
 * A meta component holding an IMatchStatusListener, which the notify systems in MatchesCoreSystem
 * call on every status change.
 */
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Http;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex.Matches
{
    [Meta]
    public class MatchStatusListenerComponent : IComponent { public IMatchStatusListener listener; }
}
