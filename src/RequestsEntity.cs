/*
 * Stores a request entity's components by lookup index and gives typed access to them. Flag
 * components carry no data, so each one uses a single shared static instance. Each flag's bool
 * property adds or removes that instance only when the requested state differs from the current
 * one. GameStateChangeRequest carries a desired state and is built through CreateComponent before
 * it is added or replaced.
 */
using System; using System.Collections.Generic; using System.Text; using Entitas; public sealed class RequestsEntity : Entitas.Entity, ICheckVersion, IDestroy, IShowOutdatedVersionPopup {
static readonly Zalvevex.CheckVersionComponent checkVersionComponent = new Zalvevex.CheckVersionComponent();

/// <summary>
/// Comparing first makes repeated sets harmless, since Entitas throws when adding a component that
/// is already present or removing one that is absent.
/// </summary>
public bool flagCheckVersion { get { return HasComponent(RequestsComponentsLookup.CheckVersion); } set { if (value != flagCheckVersion) { if (value) { AddComponent(RequestsComponentsLookup.CheckVersion, checkVersionComponent); } else { RemoveComponent(RequestsComponentsLookup.CheckVersion); } } } }

static readonly Zalvevex.DestroyComponent destroyComponent = new Zalvevex.DestroyComponent();

public bool flagDestroy { get { return HasComponent(RequestsComponentsLookup.Destroy); } set { if (value != flagDestroy) { if (value) { AddComponent(RequestsComponentsLookup.Destroy, destroyComponent); } else { RemoveComponent(RequestsComponentsLookup.Destroy); } } } }

public Zalvevex.GameStateChangeRequest gameStateChangeRequest { get { return (Zalvevex.GameStateChangeRequest)GetComponent(RequestsComponentsLookup.GameStateChangeRequest); } }
public bool hasGameStateChangeRequest { get { return HasComponent(RequestsComponentsLookup.GameStateChangeRequest); } }

/// <summary>
/// Throws if the entity already has this component; ReplaceGameStateChangeRequest handles that
/// case.
/// </summary>
public void AddGameStateChangeRequest(Zalvevex.GameState newDesiredState) {
    var index = RequestsComponentsLookup.GameStateChangeRequest;
    // CreateComponent may hand back a pooled instance for this index, so desiredState is assigned
    // before the component is attached.
    var component = CreateComponent<Zalvevex.GameStateChangeRequest>(index);
    component.desiredState = newDesiredState;
    AddComponent(index, component);
}

public void ReplaceGameStateChangeRequest(Zalvevex.GameState newDesiredState) {
    var index = RequestsComponentsLookup.GameStateChangeRequest;
    var component = CreateComponent<Zalvevex.GameStateChangeRequest>(index);
    component.desiredState = newDesiredState;
    // Adds the component if it is absent and otherwise swaps it in, for example to change
    // desiredState on an entity that already requests a state.
    ReplaceComponent(index, component);
}

public void RemoveGameStateChangeRequest() {
    // Throws when the component is not present.
    RemoveComponent(RequestsComponentsLookup.GameStateChangeRequest);
}

static readonly Zalvevex.RoundStartRequestComponent roundStartRequestComponent = new Zalvevex.RoundStartRequestComponent();

public bool isRoundStartRequest { get { return HasComponent(RequestsComponentsLookup.RoundStartRequest); } set { if (value != isRoundStartRequest) { if (value) { AddComponent(RequestsComponentsLookup.RoundStartRequest, roundStartRequestComponent); } else { RemoveComponent(RequestsComponentsLookup.RoundStartRequest); } } } }

static readonly Zalvevex.ShowOutdatedVersionPopupComponent showOutdatedVersionPopupComponent = new Zalvevex.ShowOutdatedVersionPopupComponent();

public bool flagShowOutdatedVersionPopup { get { return HasComponent(RequestsComponentsLookup.ShowOutdatedVersionPopup); } set { if (value != flagShowOutdatedVersionPopup) { if (value) { AddComponent(RequestsComponentsLookup.ShowOutdatedVersionPopup, showOutdatedVersionPopupComponent); } else { RemoveComponent(RequestsComponentsLookup.ShowOutdatedVersionPopup); } } } }

}
