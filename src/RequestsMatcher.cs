/*
 * Builds the matchers that select request entities for context groups. The AllOf and AnyOf methods
 * forward to the generic Entitas matcher to combine indices or other matchers. Each component
 * property lazily builds a single-index AllOf matcher and caches it. Attaching the lookup's names
 * lets a matcher print component names instead of bare indices.
 */
using Entitas;

public sealed class RequestsMatcher {

    /// <summary>
    /// Takes indices from RequestsComponentsLookup, so AllOf(RequestsComponentsLookup.CheckVersion,
    /// RequestsComponentsLookup.Destroy) matches only entities that hold both.
    /// </summary>
    public static Entitas.IAllOfMatcher<RequestsEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<RequestsEntity>.AllOf(indices);
    }

    public static Entitas.IAllOfMatcher<RequestsEntity> AllOf(params Entitas.IMatcher<RequestsEntity>[] matchers) {
        return Entitas.Matcher<RequestsEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Matches entities that hold at least one of the given components.
    /// </summary>
    public static Entitas.IAnyOfMatcher<RequestsEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<RequestsEntity>.AnyOf(indices);
    }

    public static Entitas.IAnyOfMatcher<RequestsEntity> AnyOf(params Entitas.IMatcher<RequestsEntity>[] matchers) {
        return Entitas.Matcher<RequestsEntity>.AnyOf(matchers);
    }

    /// <summary>
    /// Stays null until the first read of CheckVersion, and later reads get that same instance.
    /// </summary>
    static Entitas.IMatcher<RequestsEntity> _matcherCheckVersion;

    public static Entitas.IMatcher<RequestsEntity> CheckVersion {
        get {
            if (_matcherCheckVersion == null) {
                // The cast is needed because AllOf returns an interface, while componentNames is
                // set on the concrete matcher.
                var matcher = (Entitas.Matcher<RequestsEntity>)Entitas.Matcher<RequestsEntity>.AllOf(RequestsComponentsLookup.CheckVersion);
                matcher.componentNames = RequestsComponentsLookup.componentNames;
                _matcherCheckVersion = matcher;
            }

            return _matcherCheckVersion;
        }
    }

    static Entitas.IMatcher<RequestsEntity> _matcherDestroy;

    /// <summary>
    /// Built the same way as CheckVersion, but with index 1.
    /// </summary>
    public static Entitas.IMatcher<RequestsEntity> Destroy {
        get {
            if (_matcherDestroy == null) {
                var matcher = (Entitas.Matcher<RequestsEntity>)Entitas.Matcher<RequestsEntity>.AllOf(RequestsComponentsLookup.Destroy);
                matcher.componentNames = RequestsComponentsLookup.componentNames;
                _matcherDestroy = matcher;
            }

            return _matcherDestroy;
        }
    }

    static Entitas.IMatcher<RequestsEntity> _matcherGameStateChangeRequest;

    /// <summary>
    /// The context's gameStateChangeRequestEntity reads this on every access, so caching avoids
    /// building a new matcher on each read.
    /// </summary>
    public static Entitas.IMatcher<RequestsEntity> GameStateChangeRequest {
        get {
            if (_matcherGameStateChangeRequest == null) {
                var matcher = (Entitas.Matcher<RequestsEntity>)Entitas.Matcher<RequestsEntity>.AllOf(RequestsComponentsLookup.GameStateChangeRequest);
                matcher.componentNames = RequestsComponentsLookup.componentNames;
                _matcherGameStateChangeRequest = matcher;
            }

            return _matcherGameStateChangeRequest;
        }
    }

    static Entitas.IMatcher<RequestsEntity> _matcherRoundStartRequest;

    public static Entitas.IMatcher<RequestsEntity> RoundStartRequest {
        get {
            if (_matcherRoundStartRequest == null) {
                // Same pattern with index 3, read through roundStartRequestEntity each time the
                // context's isRoundStartRequest is read or set.
                var matcher = (Entitas.Matcher<RequestsEntity>)Entitas.Matcher<RequestsEntity>.AllOf(RequestsComponentsLookup.RoundStartRequest);
                matcher.componentNames = RequestsComponentsLookup.componentNames;
                _matcherRoundStartRequest = matcher;
            }

            return _matcherRoundStartRequest;
        }
    }

    static Entitas.IMatcher<RequestsEntity> _matcherShowOutdatedVersionPopup;

    public static Entitas.IMatcher<RequestsEntity> ShowOutdatedVersionPopup {
        get {
            if (_matcherShowOutdatedVersionPopup == null) {
                // Index 4 is the last slot below TotalComponents.
                var matcher = (Entitas.Matcher<RequestsEntity>)Entitas.Matcher<RequestsEntity>.AllOf(RequestsComponentsLookup.ShowOutdatedVersionPopup);
                matcher.componentNames = RequestsComponentsLookup.componentNames;
                _matcherShowOutdatedVersionPopup = matcher;
            }

            return _matcherShowOutdatedVersionPopup;
        }
    }
}
