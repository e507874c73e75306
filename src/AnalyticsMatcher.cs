/*
 * Provides the matchers used to build groups and collectors in the Analytics context. Each
 * single-component matcher is created on first access and cached in a static field, so repeated
 * GetGroup calls receive the same instance. The AllOf and AnyOf helpers forward to the generic
 * Matcher.
 */
using Entitas;

public sealed class AnalyticsMatcher {

    static IMatcher<AnalyticsEntity> _matcherCheckVersion;

    public static IMatcher<AnalyticsEntity> CheckVersion
    {
        get
        {
            if(_matcherCheckVersion == null)
            {
                // AllOf with one index matches any entity holding that component. The cast to the
                // concrete Matcher is needed to assign componentNames, which lets the matcher
                // print names instead of bare indices.
                var matcher = (Matcher<AnalyticsEntity>)Matcher<AnalyticsEntity>.AllOf(AnalyticsComponentsLookup.CheckVersion);
                matcher.componentNames = AnalyticsComponentsLookup.componentNames;
                _matcherCheckVersion = matcher;
            }

            return _matcherCheckVersion;
        }
    }
	
	static IMatcher<AnalyticsEntity> _matcherDestroy;

    public static IMatcher<AnalyticsEntity> Destroy
    {
        get
        {
            if(_matcherDestroy == null)
            {
                var matcher = (Matcher<AnalyticsEntity>)Matcher<AnalyticsEntity>.AllOf(AnalyticsComponentsLookup.Destroy);
                matcher.componentNames = AnalyticsComponentsLookup.componentNames;
                _matcherDestroy = matcher;
            }

            return _matcherDestroy;
        }
    }
	
	static IMatcher<AnalyticsEntity> _matcherPurchaseEvent;

    public static IMatcher<AnalyticsEntity> PurchaseEvent
    {
        get
        {
            if(_matcherPurchaseEvent == null)
            {
                var matcher = (Matcher<AnalyticsEntity>)Matcher<AnalyticsEntity>.AllOf(AnalyticsComponentsLookup.PurchaseEvent);
                matcher.componentNames = AnalyticsComponentsLookup.componentNames;
                _matcherPurchaseEvent = matcher;
            }

            return _matcherPurchaseEvent;
        }
    }
	
	static IMatcher<AnalyticsEntity> _matcherShowOutdatedVersionPopup;

    public static IMatcher<AnalyticsEntity> ShowOutdatedVersionPopup
    {
        get
        {
            if(_matcherShowOutdatedVersionPopup == null)
            {
                var matcher = (Matcher<AnalyticsEntity>)Matcher<AnalyticsEntity>.AllOf(AnalyticsComponentsLookup.ShowOutdatedVersionPopup);
                matcher.componentNames = AnalyticsComponentsLookup.componentNames;
                _matcherShowOutdatedVersionPopup = matcher;
            }

            return _matcherShowOutdatedVersionPopup;
        }
    }

    /// <summary>
    /// Compound matchers built here are not cached, so each call returns a new matcher. Entitas
    /// still treats matchers with equal indices as the same group key.
    /// </summary>
    public static IAllOfMatcher<AnalyticsEntity> AllOf(params int[] indices)
    {
        return Matcher<AnalyticsEntity>.AllOf(indices);
    }

    public static IAllOfMatcher<AnalyticsEntity> AllOf(params IMatcher<AnalyticsEntity>[] matchers)
    {
        return Matcher<AnalyticsEntity>.AllOf(matchers);
    }

    /// <summary>
    /// AnyOf matches entities holding at least one of the listed components, whereas AllOf requires
    /// every one.
    /// </summary>
    public static IAnyOfMatcher<AnalyticsEntity> AnyOf(params int[] indices)
    {
        return Matcher<AnalyticsEntity>.AnyOf(indices);
  	}

    public static IAnyOfMatcher<AnalyticsEntity> AnyOf(params IMatcher<AnalyticsEntity>[] matchers)
    {
        return Matcher<AnalyticsEntity>.AnyOf(matchers);
  	}
}
