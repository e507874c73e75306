/*
 * Owns one instance of each of the five contexts, plus a lazily created shared instance used by
 * game code. After building the contexts, the constructor finds every public method marked
 * PostConstructor by reflection and runs it. This registers the entity indices that the lookup
 * extensions query by name. Reset clears the contexts in the order they are listed.
 */
using Entitas.CodeGeneration.Attributes;

using Entitas;
using System.Linq;
using System;
using System.Reflection;

public class Contexts : IContexts {

    static Contexts _sharedInstance;

    public static Contexts sharedInstance {
        get {
            if (_sharedInstance == null) {
                _sharedInstance = new Contexts();
            }

            return _sharedInstance;
        }
        // Assigning replaces the shared instance, but any code that kept the old reference keeps
        // using it.
        set { _sharedInstance = value; }
    }

    public AnalyticsContext analytics { get; set; }
    public CoreContext core { get; set; }
    public MetaContext meta { get; set; }
    public RequestsContext requests { get; set; }
    public UiContext ui { get; set; }

	public IContext[] allContexts {
		// A new array is built on every read.
		get { return new IContext [] { analytics, core, meta, requests, ui }; }
	}

    public void Reset() {
        var contexts = allContexts;
        for (int i = 0; i < contexts.Length; i++) {
            contexts[i].Reset();
        }
    }

    public Contexts() {
        
		analytics = new AnalyticsContext();
		core = new CoreContext();
		meta = new MetaContext();
		requests = new RequestsContext();
		ui = new UiContext();
		

        // Runs after all five contexts are assigned, because the marked methods read them. The
        // order in which GetMethods returns methods is not guaranteed.
        var methods = this.GetType().GetMethods().Where(method => Attribute.IsDefined(method, typeof(PostConstructorAttribute)));
        foreach(var m in methods) {
            m.Invoke(this, null);
        }
    }

    /// <summary>
    /// Names under which the indices below are registered and later looked up by
    /// ContextsExtensions.
    /// </summary>
    public const string CurrentTrickTimingsListener = "CurrentTrickTimingsListener";
    public const string GameStateListener = "GameStateListener";
    public const string ShowTrickTimingsIndicatorListener = "ShowTrickTimingsIndicatorListener";
    public const string TrickView = "TrickView";
    public const string UnlockedTrick = "UnlockedTrick";
    public const string UnlockedTrickListener = "UnlockedTrickListener";

    [PostConstructor]
    public void InitializeEntityIndices() {
        // A PrimaryEntityIndex maps each key to exactly one entity and throws when a second entity
        // with the same key is added. As a result, each listener object can be registered only
        // once.
        meta.AddEntityIndex((IEntityIndex)new PrimaryEntityIndex<MetaEntity, Zalvevex.ICurrentTrickTimingsListener>(CurrentTrickTimingsListener, meta.GetGroup(MetaMatcher.CurrentTrickTimingsListener), (e, c) => ((Zalvevex.CurrentTrickTimingsListenerComponent)c).listener));
        meta.AddEntityIndex((IEntityIndex)new PrimaryEntityIndex<MetaEntity, Zalvevex.IGameStateListener>(GameStateListener, meta.GetGroup(MetaMatcher.GameStateListener), (e, c) => ((Zalvevex.GameStateListenerComponent)c).listener));
        meta.AddEntityIndex((IEntityIndex)new PrimaryEntityIndex<MetaEntity, Zalvevex.IShowTrickTimingsIndicatorListener>(ShowTrickTimingsIndicatorListener, meta.GetGroup(MetaMatcher.ShowTrickTimingsIndicatorListener), (e, c) => ((Zalvevex.ShowTrickTimingsIndicatorListenerComponent)c).listener));
        // TrickView uses a plain EntityIndex, so many UI entities can share one trickHash.
        ui.AddEntityIndex((IEntityIndex)new EntityIndex<UiEntity, System.Int32>(TrickView, ui.GetGroup(UiMatcher.TrickView), (e, c) => ((Zalvevex.TrickViewComponent)c).trickHash));
        meta.AddEntityIndex((IEntityIndex)new PrimaryEntityIndex<MetaEntity, System.String>(UnlockedTrick, meta.GetGroup(MetaMatcher.UnlockedTrick), (e, c) => ((Zalvevex.UnlockedTrickComponent)c).trickId));
        meta.AddEntityIndex((IEntityIndex)new PrimaryEntityIndex<MetaEntity, Zalvevex.IUnlockedTrickListener>(UnlockedTrickListener, meta.GetGroup(MetaMatcher.UnlockedTrickListener), (e, c) => ((Zalvevex.UnlockedTrickListenerComponent)c).listener));
    }
}
