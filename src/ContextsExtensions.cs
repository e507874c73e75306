/*
 * Gives typed lookups over the entity indices registered in Contexts. Each method fetches an index
 * by its name constant, casts it to the type used at registration, and queries it by key.
 */
using Entitas;
using System.Collections.Generic;

public static class ContextsExtensions {

    public static MetaEntity GetEntityWithCurrentTrickTimingsListener(this MetaContext context, Zalvevex.ICurrentTrickTimingsListener listener) {
        // Returns null when no entity holds this listener. The cast throws if the named index was
        // registered with other type parameters.
        return ((PrimaryEntityIndex<MetaEntity, Zalvevex.ICurrentTrickTimingsListener>)context.GetEntityIndex(Contexts.CurrentTrickTimingsListener)).GetEntity(listener);
    }

    public static MetaEntity GetEntityWithGameStateListener(this MetaContext context, Zalvevex.IGameStateListener listener) {
        return ((PrimaryEntityIndex<MetaEntity, Zalvevex.IGameStateListener>)context.GetEntityIndex(Contexts.GameStateListener)).GetEntity(listener);
    }

    public static MetaEntity GetEntityWithShowTrickTimingsIndicatorListener(this MetaContext context, Zalvevex.IShowTrickTimingsIndicatorListener listener) {
        return ((PrimaryEntityIndex<MetaEntity, Zalvevex.IShowTrickTimingsIndicatorListener>)context.GetEntityIndex(Contexts.ShowTrickTimingsIndicatorListener)).GetEntity(listener);
    }

    public static HashSet<UiEntity> GetEntitiesWithTrickView(this UiContext context, System.Int32 trickHash) {
        // Returns the set of every UI entity whose TrickView has this trickHash. When there are
        // none, the set is empty rather than null.
        return ((EntityIndex<UiEntity, System.Int32>)context.GetEntityIndex(Contexts.TrickView)).GetEntities(trickHash);
    }

    public static MetaEntity GetEntityWithUnlockedTrick(this MetaContext context, System.String trickId) {
        return ((PrimaryEntityIndex<MetaEntity, System.String>)context.GetEntityIndex(Contexts.UnlockedTrick)).GetEntity(trickId);
    }

    public static MetaEntity GetEntityWithUnlockedTrickListener(this MetaContext context, Zalvevex.IUnlockedTrickListener listener) {
        return ((PrimaryEntityIndex<MetaEntity, Zalvevex.IUnlockedTrickListener>)context.GetEntityIndex(Contexts.UnlockedTrickListener)).GetEntity(listener);
    }
}
