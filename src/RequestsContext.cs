/*
 * Exposes each single-instance request as a property on the context itself. Each accessor finds
 * its entity through the cached matcher's group and GetSingleEntity, which gives null when no
 * entity matches and throws if more than one does. Flag setters create or destroy a whole entity,
 * while the GameStateChangeRequest methods set, replace or remove the one entity carrying that
 * data. The factory passed to the base constructor gives each entity a SafeAERC.
 */
using System; using System.Collections.Generic; using Entitas; using Entitas.CodeGeneration.Attributes; public sealed class RequestsContext : Entitas.Context<RequestsEntity> {public RequestsContext() : base(RequestsComponentsLookup.TotalComponents,0,new ContextInfo("Requests",RequestsComponentsLookup.componentNames,RequestsComponentsLookup.componentTypes),(entity) => new SafeAERC(entity)){}



public RequestsEntity checkVersionEntity { get { return GetGroup(RequestsMatcher.CheckVersion).GetSingleEntity(); } }
/// <summary>
/// Acts only on a change: true creates a flagged entity, and false destroys the existing one along
/// with any other components on it.
/// </summary>
public bool flagCheckVersion { get { return checkVersionEntity != null; } set { var entity = checkVersionEntity; if (value != (entity != null)) { if (value) { CreateEntity().flagCheckVersion = true; } else { entity.Destroy(); } } } }

public RequestsEntity gameStateChangeRequestEntity { get { return GetGroup(RequestsMatcher.GameStateChangeRequest).GetSingleEntity(); } }
/// <summary>
/// Reads the entity without a null check, so this throws when no request is present.
/// </summary>
public Zalvevex.GameStateChangeRequest gameStateChangeRequest { get { return gameStateChangeRequestEntity.gameStateChangeRequest; } }
public bool hasGameStateChangeRequest { get { return gameStateChangeRequestEntity != null; } }

public RequestsEntity SetGameStateChangeRequest(Zalvevex.GameState newDesiredState) {
    if (hasGameStateChangeRequest) {
        throw new Entitas.EntitasException("Could not set GameStateChangeRequest!\n" + this + " already has an entity with Zalvevex.GameStateChangeRequest!",
            "You should check if the context already has a gameStateChangeRequestEntity before setting it or use context.ReplaceGameStateChangeRequest().");
    }
    var entity = CreateEntity();
    entity.AddGameStateChangeRequest(newDesiredState);
    return entity;
}

/// <summary>
/// With no entity this goes through SetGameStateChangeRequest; otherwise it swaps the component on
/// the existing entity, so repeated calls never reach the duplicate check.
/// </summary>
public void ReplaceGameStateChangeRequest(Zalvevex.GameState newDesiredState) {
    var entity = gameStateChangeRequestEntity;
    if (entity == null) {
        entity = SetGameStateChangeRequest(newDesiredState);
    } else {
        entity.ReplaceGameStateChangeRequest(newDesiredState);
    }
}

/// <summary>
/// Destroys the entity rather than only removing the component, and fails if no request exists.
/// </summary>
public void RemoveGameStateChangeRequest() {
    gameStateChangeRequestEntity.Destroy();
}

public RequestsEntity roundStartRequestEntity { get { return GetGroup(RequestsMatcher.RoundStartRequest).GetSingleEntity(); } }
public bool isRoundStartRequest { get { return roundStartRequestEntity != null; } set { var entity = roundStartRequestEntity; if (value != (entity != null)) { if (value) { CreateEntity().isRoundStartRequest = true; } else { entity.Destroy(); } } } }

public RequestsEntity showOutdatedVersionPopupEntity { get { return GetGroup(RequestsMatcher.ShowOutdatedVersionPopup).GetSingleEntity(); } }
public bool flagShowOutdatedVersionPopup { get { return showOutdatedVersionPopupEntity != null; } set { var entity = showOutdatedVersionPopupEntity; if (value != (entity != null)) { if (value) { CreateEntity().flagShowOutdatedVersionPopup = true; } else { entity.Destroy(); } } } }

}
