/*
 * The top-level matches feature. It adds the UI systems first and the core systems second, so
 * within each execute the UI systems run before round scoring and status notifications.
 */
using Messages.Commands;
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Common.Account;
using Zalvevex.Common.Audio;
using Zalvevex.Common.Data;
using Zalvevex.Common.GUI;
using Zalvevex.Common.UI;
using Zalvevex.FacebookSDK.Login;
using Zalvevex.Http;
using Zalvevex.Matches;
using Zalvevex.Matches.Ui;
using Entitas;
using Zenject;

namespace Zalvevex
{
    public class MatchesSystem: InjectableFeature
    {
        public MatchesSystem(Contexts contexts, GameConfig config) : base("Matches")
        {

            Add(new MatchesUiSystem(contexts, config));
            Add(new MatchesCoreSystem(contexts));

        }
    }
}
