/*
 * Holds the Meta context's one-of-a-kind state. Each block of members manages one component that
 * is meant to live on a single entity of its own, found through a cached group for that
 * component's matcher. Marker components carry no data and appear as bool properties: setting one
 * true creates a fresh entity, and setting it false destroys that entity. Data components go
 * through three calls. Set creates the entity and throws if one exists, Replace creates or updates
 * in place, and Remove destroys the owning entity. The component accessors dereference a possibly
 * null entity, so callers must check the matching has or flag property first.
 */
using System;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalvevex;
using Zalvevex.Ads;
using Zalvevex.Common;
using Zalvevex.Endless.UI.ResultScreen.PlayerScore;
using Zalvevex.InitialOffer;
using Zalvevex.Network;
using Zalvevex.Onboarding.PowerupTutorial;
using Zalvevex.SocialSystems.Facebook;
using Zalvevex.Stats;
using System.Collections.Generic;
using Zalvevex.Onboarding;

/// <summary>
/// Adds only a constructor and singleton helpers to the Entitas Context for MetaEntity. Each helper
/// assumes that at most one entity in this context carries its component. Only these helpers keep
/// that assumption true. If some other code adds the same component to a second entity,
/// GetSingleEntity throws on every read of that member for as long as both entities exist.
/// </summary>
public sealed class MetaContext : Context<MetaEntity> {
    /// <summary>
    /// The first argument is the number of component slots each MetaEntity gets. It must equal the
    /// number of entries in MetaComponentsLookup.componentNames, and the Entitas base constructor
    /// checks this. The second argument is the creation index given to the first entity. The
    /// ContextInfo name and lookup arrays are used by Entitas in error text and debugging. The
    /// lambda gives each entity a SafeAERC, a reference counter that records its owners. A second
    /// Retain by the same owner, or a Release by an owner that never retained, throws instead of
    /// passing silently.
    /// </summary>
    public MetaContext() : base(
        97,
        0,
        new ContextInfo(
            "Meta",
            MetaComponentsLookup.componentNames,
            MetaComponentsLookup.componentTypes
        ),
        entity => new SafeAERC(entity)
    ) {
    }

    /// <summary>
    /// GetGroup builds the group for a matcher on the first call and returns the cached group
    /// afterwards, so repeated lookups stay cheap. GetSingleEntity returns null when no entity
    /// carries AR and throws when two or more do. For that reason flagAR below should be the only
    /// code that creates this entity.
    /// </summary>
    public MetaEntity aREntity { get { return GetGroup(MetaMatcher.AR).GetSingleEntity(); } }

    /// <summary>
    /// AR is a marker: the entity's presence means true. The setter acts only when the requested
    /// value differs from the current one. Trace: with no entity, setting true compares true with
    /// false, so an entity is created. Setting true again compares true with true and does nothing.
    /// Setting false then compares false with true and destroys the entity. Writing the same value
    /// repeatedly is therefore harmless and never creates a duplicate.
    /// </summary>
    public bool flagAR {
        get { return aREntity != null; }
        set {
            var entity = aREntity;
            // The entity is read once into a local, so the presence test and the later Destroy act
            // on the same entity without a second group lookup.
            if (value != (entity != null)) {
                if (value) {
                    // The marker gets a fresh entity of its own. The entity-level flagAR setter
                    // adds the component, which moves the new entity into the AR group, so
                    // aREntity finds it immediately afterwards.
                    CreateEntity().flagAR = true;
                } else {
                    // Destroy removes every component on the entity and retires it, not only the
                    // AR marker. Nothing else should be attached to an entity created by this
                    // setter.
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Uses the same cached group lookup as aREntity. A null result means no AdDisplaying component
    /// is present in this context.
    /// </summary>
    public MetaEntity adDisplayingEntity { get { return GetGroup(MetaMatcher.AdDisplaying).GetSingleEntity(); } }
    /// <summary>
    /// Reads the entity without a null check. If hasAdDisplaying is false, reading this throws a
    /// NullReferenceException, so test hasAdDisplaying first. The two properties each run their own
    /// group lookup.
    /// </summary>
    public AdDisplayingComponent adDisplaying { get { return adDisplayingEntity.adDisplaying; } }
    public bool hasAdDisplaying { get { return adDisplayingEntity != null; } }

    /// <summary>
    /// Creates the singleton only when none exists. If one already exists, it throws an
    /// EntitasException whose message names this context, instead of adding a duplicate that would
    /// make GetSingleEntity throw later. Callers that do not know the current state should use
    /// ReplaceAdDisplaying.
    /// </summary>
    public MetaEntity SetAdDisplaying(AdCloseAction newCloseAction) {
        if (hasAdDisplaying) {
            throw new EntitasException("Could not set AdDisplaying!\n" + this + " already has an entity with Zalvevex.Ads.AdDisplayingComponent!",
                "You should check if the context already has a adDisplayingEntity before setting it or use context.ReplaceAdDisplaying().");
        }
        // Each data component gets its own new entity, so the ad state never shares an entity with
        // another singleton and Remove can destroy it without side effects on the others.
        var entity = CreateEntity();
        entity.AddAdDisplaying(newCloseAction);
        return entity;
    }

    /// <summary>
    /// Works whether or not the entity exists. If it is absent, the call goes to SetAdDisplaying,
    /// which does not throw here because the null check has just passed. If it is present, the
    /// existing entity is updated. Example: two calls with different close actions leave one entity
    /// holding the second close action.
    /// </summary>
    public void ReplaceAdDisplaying(AdCloseAction newCloseAction) {
        var entity = adDisplayingEntity;
        if (entity == null) {
            entity = SetAdDisplaying(newCloseAction);
        } else {
            // Replacing in place keeps the same entity, so a reference a caller kept from
            // SetAdDisplaying stays valid. Entitas raises its replace notification, so groups and
            // collectors watching AdDisplaying see the update.
            entity.ReplaceAdDisplaying(newCloseAction);
        }
    }

    public void RemoveAdDisplaying() {
        // Destroys the whole entity that holds the component. There is no null check, so calling
        // this while hasAdDisplaying is false throws a NullReferenceException. A later Set or
        // Replace creates a new entity and does not revive this one.
        adDisplayingEntity.Destroy();
    }

    /// <summary>
    /// A data-free marker; the entity carries only the AlertQueueDirty flag.
    /// </summary>
    public MetaEntity alertQueueDirtyEntity { get { return GetGroup(MetaMatcher.AlertQueueDirty).GetSingleEntity(); } }

    /// <summary>
    /// Several producers can set this true in the same frame and still leave one entity, so
    /// GetSingleEntity never sees a duplicate. Clearing it when it is already clear does nothing.
    /// </summary>
    public bool flagAlertQueueDirty {
        get { return alertQueueDirtyEntity != null; }
        set {
            var entity = alertQueueDirtyEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagAlertQueueDirty = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Another presence-only marker, looked up through its own cached group.
    /// </summary>
    public MetaEntity blockInterstitialAdEntity { get { return GetGroup(MetaMatcher.BlockInterstitialAd).GetSingleEntity(); } }

    /// <summary>
    /// The marker does not count how many times it was set. Example: if two places each set it true
    /// and then one place sets it false, it ends up cleared, because the second true changed
    /// nothing and the false destroyed the single entity.
    /// </summary>
    public bool flagBlockInterstitialAd {
        get { return blockInterstitialAdEntity != null; }
        set {
            var entity = blockInterstitialAdEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagBlockInterstitialAd = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The lookup runs fresh on each read. Destroying this entity removes it from its group at
    /// once, so the property reads null straight after a clear.
    /// </summary>
    public MetaEntity checkNetworkStatusEntity { get { return GetGroup(MetaMatcher.CheckNetworkStatus).GetSingleEntity(); } }

    /// <summary>
    /// The usual toggle. The getter reports only presence; it does not say when or by whom the
    /// marker was raised.
    /// </summary>
    public bool flagCheckNetworkStatus {
        get { return checkNetworkStatusEntity != null; }
        set {
            var entity = checkNetworkStatusEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagCheckNetworkStatus = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// A marker with no payload. The version data itself lives in the VersionInfo singleton near
    /// the end of the class, which is a separate entity.
    /// </summary>
    public MetaEntity checkVersionEntity { get { return GetGroup(MetaMatcher.CheckVersion).GetSingleEntity(); } }

    /// <summary>
    /// Setting this true while it is already true keeps the existing entity. A consumer that clears
    /// it and a producer that sets it again create a new entity each cycle.
    /// </summary>
    public bool flagCheckVersion {
        get { return checkVersionEntity != null; }
        set {
            var entity = checkVersionEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagCheckVersion = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The cached group lookup for CoinsGainedInRound; null means no round amount is stored.
    /// </summary>
    public MetaEntity coinsGainedInRoundEntity { get { return GetGroup(MetaMatcher.CoinsGainedInRound).GetSingleEntity(); } }
    /// <summary>
    /// Returns the component instance held by the singleton entity. Reading it without checking
    /// hasCoinsGainedInRound throws when no entity exists.
    /// </summary>
    public CoinsGainedInRoundComponent coinsGainedInRound { get { return coinsGainedInRoundEntity.coinsGainedInRound; } }
    public bool hasCoinsGainedInRound { get { return coinsGainedInRoundEntity != null; } }

    /// <summary>
    /// The int is stored exactly as passed. Zero or negative amounts are not rejected here, and
    /// even a zero creates the entity, so hasCoinsGainedInRound becomes true.
    /// </summary>
    public MetaEntity SetCoinsGainedInRound(int newValue) {
        if (hasCoinsGainedInRound) {
            throw new EntitasException("Could not set CoinsGainedInRound!\n" + this + " already has an entity with Zalvevex.Endless.UI.ResultScreen.PlayerScore.CoinsGainedInRoundComponent!",
                "You should check if the context already has a coinsGainedInRoundEntity before setting it or use context.ReplaceCoinsGainedInRound().");
        }
        var entity = CreateEntity();
        entity.AddCoinsGainedInRound(newValue);
        return entity;
    }

    /// <summary>
    /// Overwrites the value; it does not add to it. Example: ReplaceCoinsGainedInRound(50) with no
    /// entity creates one holding 50. A following ReplaceCoinsGainedInRound(80) updates that same
    /// entity to 80, not 130. To accumulate, read the stored value first and pass the sum.
    /// </summary>
    public void ReplaceCoinsGainedInRound(int newValue) {
        var entity = coinsGainedInRoundEntity;
        if (entity == null) {
            entity = SetCoinsGainedInRound(newValue);
        } else {
            entity.ReplaceCoinsGainedInRound(newValue);
        }
    }

    /// <summary>
    /// After this call SetCoinsGainedInRound succeeds again, because Set checks only whether an
    /// entity exists.
    /// </summary>
    public void RemoveCoinsGainedInRound() {
        coinsGainedInRoundEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the rate-us round counter.
    /// </summary>
    public MetaEntity consecutiveSuccessfulRoundsForRateUsEntity { get { return GetGroup(MetaMatcher.ConsecutiveSuccessfulRoundsForRateUs).GetSingleEntity(); } }
    public ConsecutiveSuccessfulRoundsForRateUsComponent consecutiveSuccessfulRoundsForRateUs { get { return consecutiveSuccessfulRoundsForRateUsEntity.consecutiveSuccessfulRoundsForRateUs; } }
    public bool hasConsecutiveSuccessfulRoundsForRateUs { get { return consecutiveSuccessfulRoundsForRateUsEntity != null; } }

    /// <summary>
    /// Stores the count as given. Nothing in this context increments or resets it.
    /// </summary>
    public MetaEntity SetConsecutiveSuccessfulRoundsForRateUs(int newValue) {
        if (hasConsecutiveSuccessfulRoundsForRateUs) {
            throw new EntitasException("Could not set ConsecutiveSuccessfulRoundsForRateUs!\n" + this + " already has an entity with Zalvevex.ConsecutiveSuccessfulRoundsForRateUsComponent!",
                "You should check if the context already has a consecutiveSuccessfulRoundsForRateUsEntity before setting it or use context.ReplaceConsecutiveSuccessfulRoundsForRateUs().");
        }
        var entity = CreateEntity();
        entity.AddConsecutiveSuccessfulRoundsForRateUs(newValue);
        return entity;
    }

    /// <summary>
    /// Counter updates are read-modify-write by the caller. Example: with 2 stored, read
    /// consecutiveSuccessfulRoundsForRateUs, add one, and pass 3 here. Passing 0 resets the count
    /// but keeps the entity alive.
    /// </summary>
    public void ReplaceConsecutiveSuccessfulRoundsForRateUs(int newValue) {
        var entity = consecutiveSuccessfulRoundsForRateUsEntity;
        if (entity == null) {
            entity = SetConsecutiveSuccessfulRoundsForRateUs(newValue);
        } else {
            entity.ReplaceConsecutiveSuccessfulRoundsForRateUs(newValue);
        }
    }

    /// <summary>
    /// Destroying the entity differs from storing 0: afterwards
    /// hasConsecutiveSuccessfulRoundsForRateUs is false and the accessor throws.
    /// </summary>
    public void RemoveConsecutiveSuccessfulRoundsForRateUs() {
        consecutiveSuccessfulRoundsForRateUsEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the consumed revive count.
    /// </summary>
    public MetaEntity consumedRevivesEntity { get { return GetGroup(MetaMatcher.ConsumedRevives).GetSingleEntity(); } }
    public ConsumedRevivesComponent consumedRevives { get { return consumedRevivesEntity.consumedRevives; } }
    public bool hasConsumedRevives { get { return consumedRevivesEntity != null; } }

    /// <summary>
    /// A count of 0 still creates the entity. A true hasConsumedRevives therefore means a count has
    /// been recorded, not that any revive was used; check the stored count for that.
    /// </summary>
    public MetaEntity SetConsumedRevives(int newCount) {
        if (hasConsumedRevives) {
            throw new EntitasException("Could not set ConsumedRevives!\n" + this + " already has an entity with Zalvevex.ConsumedRevivesComponent!",
                "You should check if the context already has a consumedRevivesEntity before setting it or use context.ReplaceConsumedRevives().");
        }
        var entity = CreateEntity();
        entity.AddConsumedRevives(newCount);
        return entity;
    }

    /// <summary>
    /// Replaces the count wholesale. Going from 1 to 2 means reading the stored count and passing
    /// 2.
    /// </summary>
    public void ReplaceConsumedRevives(int newCount) {
        var entity = consumedRevivesEntity;
        if (entity == null) {
            entity = SetConsumedRevives(newCount);
        } else {
            entity.ReplaceConsumedRevives(newCount);
        }
    }

    /// <summary>
    /// Throws a NullReferenceException if no count is stored, because the lookup result is
    /// dereferenced directly.
    /// </summary>
    public void RemoveConsumedRevives() {
        consumedRevivesEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the current fail reason.
    /// </summary>
    public MetaEntity currentFailReasonEntity { get { return GetGroup(MetaMatcher.CurrentFailReason).GetSingleEntity(); } }
    /// <summary>
    /// Check hasCurrentFailReason before reading. The presence test is what separates "no reason
    /// recorded" from any FailReason value, including the enum's default.
    /// </summary>
    public CurrentFailReasonComponent currentFailReason { get { return currentFailReasonEntity.currentFailReason; } }
    public bool hasCurrentFailReason { get { return currentFailReasonEntity != null; } }

    /// <summary>
    /// Accepts any FailReason value, including the default. The context only enforces that a single
    /// entity holds it.
    /// </summary>
    public MetaEntity SetCurrentFailReason(FailReason newCurrentFailReason) {
        if (hasCurrentFailReason) {
            throw new EntitasException("Could not set CurrentFailReason!\n" + this + " already has an entity with Zalvevex.CurrentFailReasonComponent!",
                "You should check if the context already has a currentFailReasonEntity before setting it or use context.ReplaceCurrentFailReason().");
        }
        var entity = CreateEntity();
        entity.AddCurrentFailReason(newCurrentFailReason);
        return entity;
    }

    /// <summary>
    /// Safe to call every time a round fails. The first call creates the entity and later calls
    /// overwrite the reason in place.
    /// </summary>
    public void ReplaceCurrentFailReason(FailReason newCurrentFailReason) {
        var entity = currentFailReasonEntity;
        if (entity == null) {
            entity = SetCurrentFailReason(newCurrentFailReason);
        } else {
            entity.ReplaceCurrentFailReason(newCurrentFailReason);
        }
    }

    /// <summary>
    /// Clearing the reason destroys its entity; hasCurrentFailReason reads false right after.
    /// </summary>
    public void RemoveCurrentFailReason() {
        currentFailReasonEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the current location.
    /// </summary>
    public MetaEntity currentLocationEntity { get { return GetGroup(MetaMatcher.CurrentLocation).GetSingleEntity(); } }
    public CurrentLocationComponent currentLocation { get { return currentLocationEntity.currentLocation; } }
    public bool hasCurrentLocation { get { return currentLocationEntity != null; } }

    /// <summary>
    /// Throws if a location is already stored. Code that switches locations repeatedly should use
    /// ReplaceCurrentLocation.
    /// </summary>
    public MetaEntity SetCurrentLocation(Location newValue) {
        if (hasCurrentLocation) {
            throw new EntitasException("Could not set CurrentLocation!\n" + this + " already has an entity with Zalvevex.CurrentLocationComponent!",
                "You should check if the context already has a currentLocationEntity before setting it or use context.ReplaceCurrentLocation().");
        }
        var entity = CreateEntity();
        entity.AddCurrentLocation(newValue);
        return entity;
    }

    /// <summary>
    /// Example: starting empty, ReplaceCurrentLocation(a) creates the entity, and
    /// ReplaceCurrentLocation(b) then updates it. Only b is kept; no history of earlier locations
    /// is stored here.
    /// </summary>
    public void ReplaceCurrentLocation(Location newValue) {
        var entity = currentLocationEntity;
        if (entity == null) {
            entity = SetCurrentLocation(newValue);
        } else {
            entity.ReplaceCurrentLocation(newValue);
        }
    }

    /// <summary>
    /// Destroys the location entity outright; it does not reset it to any default Location value.
    /// </summary>
    public void RemoveCurrentLocation() {
        currentLocationEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the current network status.
    /// </summary>
    public MetaEntity currentNetworkStatusEntity { get { return GetGroup(MetaMatcher.CurrentNetworkStatus).GetSingleEntity(); } }
    public CurrentNetworkStatusComponent currentNetworkStatus { get { return currentNetworkStatusEntity.currentNetworkStatus; } }
    public bool hasCurrentNetworkStatus { get { return currentNetworkStatusEntity != null; } }

    /// <summary>
    /// Stores the NetworkStatus exactly as passed. This block is independent of the PoorNetwork
    /// singleton further down, so nothing keeps the two consistent.
    /// </summary>
    public MetaEntity SetCurrentNetworkStatus(NetworkStatus newStatus) {
        if (hasCurrentNetworkStatus) {
            throw new EntitasException("Could not set CurrentNetworkStatus!\n" + this + " already has an entity with Zalvevex.Network.CurrentNetworkStatusComponent!",
                "You should check if the context already has a currentNetworkStatusEntity before setting it or use context.ReplaceCurrentNetworkStatus().");
        }
        var entity = CreateEntity();
        entity.AddCurrentNetworkStatus(newStatus);
        return entity;
    }

    /// <summary>
    /// Each call with a status raises a replace notification, even when the new status equals the
    /// stored one.
    /// </summary>
    public void ReplaceCurrentNetworkStatus(NetworkStatus newStatus) {
        var entity = currentNetworkStatusEntity;
        if (entity == null) {
            entity = SetCurrentNetworkStatus(newStatus);
        } else {
            entity.ReplaceCurrentNetworkStatus(newStatus);
        }
    }

    /// <summary>
    /// A later status report after this call goes through the Set branch of
    /// ReplaceCurrentNetworkStatus and creates a new entity.
    /// </summary>
    public void RemoveCurrentNetworkStatus() {
        currentNetworkStatusEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the four-value trick timing component.
    /// </summary>
    public MetaEntity currentTrickTimingsEntity { get { return GetGroup(MetaMatcher.CurrentTrickTimings).GetSingleEntity(); } }
    public CurrentTrickTimingsComponent currentTrickTimings { get { return currentTrickTimingsEntity.currentTrickTimings; } }
    public bool hasCurrentTrickTimings { get { return currentTrickTimingsEntity != null; } }

    /// <summary>
    /// The four floats are forwarded in the order minSuccess, minPerfect, maxPerfect, maxSuccess.
    /// Nothing here compares them, so the values are stored as given. Example:
    /// SetCurrentTrickTimings(0.1f, 0.3f, 0.5f, 0.7f) stores those four numbers unchanged.
    /// </summary>
    public MetaEntity SetCurrentTrickTimings(float newMinSuccess, float newMinPerfect, float newMaxPerfect, float newMaxSuccess) {
        if (hasCurrentTrickTimings) {
            throw new EntitasException("Could not set CurrentTrickTimings!\n" + this + " already has an entity with Zalvevex.CurrentTrickTimingsComponent!",
                "You should check if the context already has a currentTrickTimingsEntity before setting it or use context.ReplaceCurrentTrickTimings().");
        }
        var entity = CreateEntity();
        entity.AddCurrentTrickTimings(newMinSuccess, newMinPerfect, newMaxPerfect, newMaxSuccess);
        return entity;
    }

    /// <summary>
    /// All four values are replaced together. To change one of them, read currentTrickTimings and
    /// pass the other three back unchanged.
    /// </summary>
    public void ReplaceCurrentTrickTimings(float newMinSuccess, float newMinPerfect, float newMaxPerfect, float newMaxSuccess) {
        var entity = currentTrickTimingsEntity;
        if (entity == null) {
            entity = SetCurrentTrickTimings(newMinSuccess, newMinPerfect, newMaxPerfect, newMaxSuccess);
        } else {
            entity.ReplaceCurrentTrickTimings(newMinSuccess, newMinPerfect, newMaxPerfect, newMaxSuccess);
        }
    }

    /// <summary>
    /// Removes every timing value at once, because all four live on this one entity.
    /// </summary>
    public void RemoveCurrentTrickTimings() {
        currentTrickTimingsEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the double-coins ad request marker.
    /// </summary>
    public MetaEntity doubleCoinsAdRequestEntity { get { return GetGroup(MetaMatcher.DoubleCoinsAdRequest).GetSingleEntity(); } }

    /// <summary>
    /// The request marker and the DoubleCoinsSuccess marker below are separate entities. Setting
    /// one does not touch the other, and both can be true at the same time.
    /// </summary>
    public bool flagDoubleCoinsAdRequest {
        get { return doubleCoinsAdRequestEntity != null; }
        set {
            var entity = doubleCoinsAdRequestEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagDoubleCoinsAdRequest = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The cached group lookup for the double-coins success marker.
    /// </summary>
    public MetaEntity doubleCoinsSuccessEntity { get { return GetGroup(MetaMatcher.DoubleCoinsSuccess).GetSingleEntity(); } }

    /// <summary>
    /// A presence-only toggle. Clearing the request marker above does not clear this one, so each
    /// must be set false on its own.
    /// </summary>
    public bool flagDoubleCoinsSuccess {
        get { return doubleCoinsSuccessEntity != null; }
        set {
            var entity = doubleCoinsSuccessEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagDoubleCoinsSuccess = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The cached group lookup for the first-session marker.
    /// </summary>
    public MetaEntity firstSessionEntity { get { return GetGroup(MetaMatcher.FirstSession).GetSingleEntity(); } }

    /// <summary>
    /// Uses the "is" prefix but follows the same toggle rule as the flag properties. Setting it
    /// false destroys the entity, so the session state can only be known again by setting it true.
    /// </summary>
    public bool isFirstSession {
        get { return firstSessionEntity != null; }
        set {
            var entity = firstSessionEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isFirstSession = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The cached group lookup for the free-awards time.
    /// </summary>
    public MetaEntity freeAwardsAddedTimeEntity { get { return GetGroup(MetaMatcher.FreeAwardsAddedTime).GetSingleEntity(); } }
    public FreeAwardsAddedTimeComponent freeAwardsAddedTime { get { return freeAwardsAddedTimeEntity.freeAwardsAddedTime; } }
    public bool hasFreeAwardsAddedTime { get { return freeAwardsAddedTimeEntity != null; } }

    /// <summary>
    /// DateTime is a value type, so the stored time does not follow later changes to the caller's
    /// variable. Its Kind, local or UTC, is kept exactly as passed; nothing here converts it.
    /// </summary>
    public MetaEntity SetFreeAwardsAddedTime(DateTime newValue) {
        if (hasFreeAwardsAddedTime) {
            throw new EntitasException("Could not set FreeAwardsAddedTime!\n" + this + " already has an entity with Zalvevex.FreeAwardsAddedTimeComponent!",
                "You should check if the context already has a freeAwardsAddedTimeEntity before setting it or use context.ReplaceFreeAwardsAddedTime().");
        }
        var entity = CreateEntity();
        entity.AddFreeAwardsAddedTime(newValue);
        return entity;
    }

    /// <summary>
    /// Overwrites the stored time. Any comparison against now, and any choice between UTC and local
    /// time, is left to callers.
    /// </summary>
    public void ReplaceFreeAwardsAddedTime(DateTime newValue) {
        var entity = freeAwardsAddedTimeEntity;
        if (entity == null) {
            entity = SetFreeAwardsAddedTime(newValue);
        } else {
            entity.ReplaceFreeAwardsAddedTime(newValue);
        }
    }

    /// <summary>
    /// Dereferences the lookup directly, so this throws when no time is stored.
    /// </summary>
    public void RemoveFreeAwardsAddedTime() {
        freeAwardsAddedTimeEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the free-awards counter.
    /// </summary>
    public MetaEntity freeAwardsCounterEntity { get { return GetGroup(MetaMatcher.FreeAwardsCounter).GetSingleEntity(); } }
    public FreeAwardsCounterComponent freeAwardsCounter { get { return freeAwardsCounterEntity.freeAwardsCounter; } }
    public bool hasFreeAwardsCounter { get { return freeAwardsCounterEntity != null; } }

    /// <summary>
    /// Zero or negative counts are not rejected here, and any count, zero included, creates the
    /// entity.
    /// </summary>
    public MetaEntity SetFreeAwardsCounter(int newValue) {
        if (hasFreeAwardsCounter) {
            throw new EntitasException("Could not set FreeAwardsCounter!\n" + this + " already has an entity with Zalvevex.FreeAwardsCounterComponent!",
                "You should check if the context already has a freeAwardsCounterEntity before setting it or use context.ReplaceFreeAwardsCounter().");
        }
        var entity = CreateEntity();
        entity.AddFreeAwardsCounter(newValue);
        return entity;
    }

    /// <summary>
    /// Stores the new count; it does not add to the old one. Example: with 3 stored, a caller that
    /// wants 4 reads the 3, adds one, and passes 4.
    /// </summary>
    public void ReplaceFreeAwardsCounter(int newValue) {
        var entity = freeAwardsCounterEntity;
        if (entity == null) {
            entity = SetFreeAwardsCounter(newValue);
        } else {
            entity.ReplaceFreeAwardsCounter(newValue);
        }
    }

    /// <summary>
    /// Destroying the counter entity is not the same as storing 0: hasFreeAwardsCounter turns
    /// false.
    /// </summary>
    public void RemoveFreeAwardsCounter() {
        freeAwardsCounterEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the previous and current game state pair.
    /// </summary>
    public MetaEntity gameStateEntity { get { return GetGroup(MetaMatcher.GameState).GetSingleEntity(); } }
    public GameStateComponent gameState { get { return gameStateEntity.gameState; } }
    public bool hasGameState { get { return gameStateEntity != null; } }

    /// <summary>
    /// Both states come from the caller, and Set does not derive one from the other.
    /// </summary>
    public MetaEntity SetGameState(GameState newPrevious, GameState newCurrent) {
        if (hasGameState) {
            throw new EntitasException("Could not set GameState!\n" + this + " already has an entity with Zalvevex.GameStateComponent!",
                "You should check if the context already has a gameStateEntity before setting it or use context.ReplaceGameState().");
        }
        var entity = CreateEntity();
        entity.AddGameState(newPrevious, newCurrent);
        return entity;
    }

    /// <summary>
    /// Replace does not shift the stored current state into previous; the caller supplies both.
    /// Example: to move from state A to state B, read the stored pair and call ReplaceGameState(A,
    /// B). Calling ReplaceGameState(B, B) records no change of state.
    /// </summary>
    public void ReplaceGameState(GameState newPrevious, GameState newCurrent) {
        var entity = gameStateEntity;
        if (entity == null) {
            entity = SetGameState(newPrevious, newCurrent);
        } else {
            entity.ReplaceGameState(newPrevious, newCurrent);
        }
    }

    /// <summary>
    /// Destroying this entity drops both the previous and the current state together.
    /// </summary>
    public void RemoveGameState() {
        gameStateEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the gameplay tutorial event chain.
    /// </summary>
    public MetaEntity gameplayTutorialEventChainEntity { get { return GetGroup(MetaMatcher.GameplayTutorialEventChain).GetSingleEntity(); } }
    public GameplayTutorialEventChainComponent gameplayTutorialEventChain { get { return gameplayTutorialEventChainEntity.gameplayTutorialEventChain; } }
    public bool hasGameplayTutorialEventChain { get { return gameplayTutorialEventChainEntity != null; } }

    /// <summary>
    /// Attaches the queue object to a new entity. The same EventChainQueue type is also used by
    /// RoundFinishedEventQueue and RoundStartEventChain, but each lives on its own entity.
    /// </summary>
    public MetaEntity SetGameplayTutorialEventChain(EventChainQueue newQueue) {
        if (hasGameplayTutorialEventChain) {
            throw new EntitasException("Could not set GameplayTutorialEventChain!\n" + this + " already has an entity with Zalvevex.GameplayTutorialEventChainComponent!",
                "You should check if the context already has a gameplayTutorialEventChainEntity before setting it or use context.ReplaceGameplayTutorialEventChain().");
        }
        var entity = CreateEntity();
        entity.AddGameplayTutorialEventChain(newQueue);
        return entity;
    }

    /// <summary>
    /// Swaps in a queue object. Changing the contents of the stored queue without calling this
    /// raises no replace notification.
    /// </summary>
    public void ReplaceGameplayTutorialEventChain(EventChainQueue newQueue) {
        var entity = gameplayTutorialEventChainEntity;
        if (entity == null) {
            entity = SetGameplayTutorialEventChain(newQueue);
        } else {
            entity.ReplaceGameplayTutorialEventChain(newQueue);
        }
    }

    /// <summary>
    /// Destroys the entity that holds the queue; the queue object itself is not touched here.
    /// </summary>
    public void RemoveGameplayTutorialEventChain() {
        gameplayTutorialEventChainEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the gameplay tutorial step id.
    /// </summary>
    public MetaEntity gameplayTutorialStepEntity { get { return GetGroup(MetaMatcher.GameplayTutorialStep).GetSingleEntity(); } }
    public GameplayTutorialStepComponent gameplayTutorialStep { get { return gameplayTutorialStepEntity.gameplayTutorialStep; } }
    public bool hasGameplayTutorialStep { get { return gameplayTutorialStepEntity != null; } }

    /// <summary>
    /// The id is not checked. A null id still creates the entity, so hasGameplayTutorialStep can be
    /// true while the stored step id is null.
    /// </summary>
    public MetaEntity SetGameplayTutorialStep(string newStepId) {
        if (hasGameplayTutorialStep) {
            throw new EntitasException("Could not set GameplayTutorialStep!\n" + this + " already has an entity with Zalvevex.GameplayTutorialStepComponent!",
                "You should check if the context already has a gameplayTutorialStepEntity before setting it or use context.ReplaceGameplayTutorialStep().");
        }
        var entity = CreateEntity();
        entity.AddGameplayTutorialStep(newStepId);
        return entity;
    }

    /// <summary>
    /// Moving to the next step is a single call here; the first call creates the entity.
    /// </summary>
    public void ReplaceGameplayTutorialStep(string newStepId) {
        var entity = gameplayTutorialStepEntity;
        if (entity == null) {
            entity = SetGameplayTutorialStep(newStepId);
        } else {
            entity.ReplaceGameplayTutorialStep(newStepId);
        }
    }

    /// <summary>
    /// Throws when no step is stored, since the lookup result is not null-checked.
    /// </summary>
    public void RemoveGameplayTutorialStep() {
        gameplayTutorialStepEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the initial offer reminder marker.
    /// </summary>
    public MetaEntity initialOfferReminderEntity { get { return GetGroup(MetaMatcher.InitialOfferReminder).GetSingleEntity(); } }

    /// <summary>
    /// This marker and InitialOfferReminderEndTime below are separate entities. Clearing the marker
    /// leaves any stored end time in place, and the reverse is also true.
    /// </summary>
    public bool isInitialOfferReminder {
        get { return initialOfferReminderEntity != null; }
        set {
            var entity = initialOfferReminderEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isInitialOfferReminder = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The cached group lookup for the reminder end time.
    /// </summary>
    public MetaEntity initialOfferReminderEndTimeEntity { get { return GetGroup(MetaMatcher.InitialOfferReminderEndTime).GetSingleEntity(); } }
    public InitialOfferReminderEndTimeComponent initialOfferReminderEndTime { get { return initialOfferReminderEndTimeEntity.initialOfferReminderEndTime; } }
    public bool hasInitialOfferReminderEndTime { get { return initialOfferReminderEndTimeEntity != null; } }

    /// <summary>
    /// Stores the DateTime as given, with its Kind unchanged. Nothing here checks that it lies in
    /// the future.
    /// </summary>
    public MetaEntity SetInitialOfferReminderEndTime(DateTime newValue) {
        if (hasInitialOfferReminderEndTime) {
            throw new EntitasException("Could not set InitialOfferReminderEndTime!\n" + this + " already has an entity with Zalvevex.InitialOffer.InitialOfferReminderEndTimeComponent!",
                "You should check if the context already has a initialOfferReminderEndTimeEntity before setting it or use context.ReplaceInitialOfferReminderEndTime().");
        }
        var entity = CreateEntity();
        entity.AddInitialOfferReminderEndTime(newValue);
        return entity;
    }

    /// <summary>
    /// Moving the end time later or earlier is the same call; the old time is simply overwritten.
    /// </summary>
    public void ReplaceInitialOfferReminderEndTime(DateTime newValue) {
        var entity = initialOfferReminderEndTimeEntity;
        if (entity == null) {
            entity = SetInitialOfferReminderEndTime(newValue);
        } else {
            entity.ReplaceInitialOfferReminderEndTime(newValue);
        }
    }

    /// <summary>
    /// Removing the end time does not clear isInitialOfferReminder.
    /// </summary>
    public void RemoveInitialOfferReminderEndTime() {
        initialOfferReminderEndTimeEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the initial offer popup marker.
    /// </summary>
    public MetaEntity initialOfferShowPopupEntity { get { return GetGroup(MetaMatcher.InitialOfferShowPopup).GetSingleEntity(); } }

    /// <summary>
    /// A toggle read fresh on each access. Setting it true while it is already true keeps the
    /// existing entity, so only one popup request is held at a time.
    /// </summary>
    public bool isInitialOfferShowPopup {
        get { return initialOfferShowPopupEntity != null; }
        set {
            var entity = initialOfferShowPopupEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isInitialOfferShowPopup = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The cached group lookup for the last rate-us show time; its component type is
    /// LastRateUsShowDateTime.
    /// </summary>
    public MetaEntity lastRateUsShowDateTimeEntity { get { return GetGroup(MetaMatcher.LastRateUsShowDateTime).GetSingleEntity(); } }
    /// <summary>
    /// Returns the LastRateUsShowDateTime component of the singleton entity; it throws when none is
    /// stored.
    /// </summary>
    public LastRateUsShowDateTime lastRateUsShowDateTime { get { return lastRateUsShowDateTimeEntity.lastRateUsShowDateTime; } }
    public bool hasLastRateUsShowDateTime { get { return lastRateUsShowDateTimeEntity != null; } }

    /// <summary>
    /// Stores the time as given, with its Kind unchanged.
    /// </summary>
    public MetaEntity SetLastRateUsShowDateTime(DateTime newValue) {
        if (hasLastRateUsShowDateTime) {
            throw new EntitasException("Could not set LastRateUsShowDateTime!\n" + this + " already has an entity with Zalvevex.LastRateUsShowDateTime!",
                "You should check if the context already has a lastRateUsShowDateTimeEntity before setting it or use context.ReplaceLastRateUsShowDateTime().");
        }
        var entity = CreateEntity();
        entity.AddLastRateUsShowDateTime(newValue);
        return entity;
    }

    /// <summary>
    /// Overwrites the stored time in place. A caller measuring the time since the last show
    /// compares against this value on its own.
    /// </summary>
    public void ReplaceLastRateUsShowDateTime(DateTime newValue) {
        var entity = lastRateUsShowDateTimeEntity;
        if (entity == null) {
            entity = SetLastRateUsShowDateTime(newValue);
        } else {
            entity.ReplaceLastRateUsShowDateTime(newValue);
        }
    }

    /// <summary>
    /// Once removed, hasLastRateUsShowDateTime is false. Callers must treat that case separately
    /// from any stored time.
    /// </summary>
    public void RemoveLastRateUsShowDateTime() {
        lastRateUsShowDateTimeEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the "is in battle" change marker.
    /// </summary>
    public MetaEntity matchStatusChangedIsInBattleEntity { get { return GetGroup(MetaMatcher.MatchStatusChangedIsInBattle).GetSingleEntity(); } }

    /// <summary>
    /// This marker and the "not in battle" marker below are separate entities. Nothing here makes
    /// them exclusive, so both can be true at once unless callers clear one when setting the other.
    /// </summary>
    public bool flagMatchStatusChangedIsInBattle {
        get { return matchStatusChangedIsInBattleEntity != null; }
        set {
            var entity = matchStatusChangedIsInBattleEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagMatchStatusChangedIsInBattle = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The cached group lookup for the "not in battle" change marker.
    /// </summary>
    public MetaEntity matchStatusChangedNotInBattleEntity { get { return GetGroup(MetaMatcher.MatchStatusChangedNotInBattle).GetSingleEntity(); } }

    /// <summary>
    /// A presence-only toggle. Setting it does not clear flagMatchStatusChangedIsInBattle.
    /// </summary>
    public bool flagMatchStatusChangedNotInBattle {
        get { return matchStatusChangedNotInBattleEntity != null; }
        set {
            var entity = matchStatusChangedNotInBattleEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagMatchStatusChangedNotInBattle = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The cached group lookup for the new trick tutorial id.
    /// </summary>
    public MetaEntity newTrickTutorialEntity { get { return GetGroup(MetaMatcher.NewTrickTutorial).GetSingleEntity(); } }
    public NewTrickTutorialComponent newTrickTutorial { get { return newTrickTutorialEntity.newTrickTutorial; } }
    public bool hasNewTrickTutorial { get { return newTrickTutorialEntity != null; } }

    /// <summary>
    /// Any int is accepted as the trick id. An id of 0 still creates the entity, so check
    /// hasNewTrickTutorial, not the id value.
    /// </summary>
    public MetaEntity SetNewTrickTutorial(int newTrickId) {
        if (hasNewTrickTutorial) {
            throw new EntitasException("Could not set NewTrickTutorial!\n" + this + " already has an entity with Zalvevex.NewTrickTutorialComponent!",
                "You should check if the context already has a newTrickTutorialEntity before setting it or use context.ReplaceNewTrickTutorial().");
        }
        var entity = CreateEntity();
        entity.AddNewTrickTutorial(newTrickId);
        return entity;
    }

    /// <summary>
    /// Replaces the trick id in place. The related readiness marker, isNewTrickTutorialReady, is a
    /// separate entity and is not touched.
    /// </summary>
    public void ReplaceNewTrickTutorial(int newTrickId) {
        var entity = newTrickTutorialEntity;
        if (entity == null) {
            entity = SetNewTrickTutorial(newTrickId);
        } else {
            entity.ReplaceNewTrickTutorial(newTrickId);
        }
    }

    /// <summary>
    /// Removing the id leaves isNewTrickTutorialReady as it was.
    /// </summary>
    public void RemoveNewTrickTutorial() {
        newTrickTutorialEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the new trick tutorial readiness marker.
    /// </summary>
    public MetaEntity newTrickTutorialReadyEntity { get { return GetGroup(MetaMatcher.NewTrickTutorialReady).GetSingleEntity(); } }

    /// <summary>
    /// A presence-only toggle. Setting it false destroys its own entity and does not affect the
    /// stored trick id.
    /// </summary>
    public bool isNewTrickTutorialReady {
        get { return newTrickTutorialReadyEntity != null; }
        set {
            var entity = newTrickTutorialReadyEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isNewTrickTutorialReady = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The cached group lookup for the notification registration marker.
    /// </summary>
    public MetaEntity notificationRegisterEntity { get { return GetGroup(MetaMatcher.NotificationRegister).GetSingleEntity(); } }

    /// <summary>
    /// Raised and cleared like the other markers. It is independent of NotificationState below.
    /// </summary>
    public bool flagNotificationRegister {
        get { return notificationRegisterEntity != null; }
        set {
            var entity = notificationRegisterEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagNotificationRegister = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The cached group lookup for the notification setting.
    /// </summary>
    public MetaEntity notificationStateEntity { get { return GetGroup(MetaMatcher.NotificationState).GetSingleEntity(); } }
    public NotificationStateComponent notificationState { get { return notificationStateEntity.notificationState; } }
    public bool hasNotificationState { get { return notificationStateEntity != null; } }

    /// <summary>
    /// Set(false) still creates the entity. hasNotificationState therefore means the setting is
    /// known, while the stored bool says whether notifications are enabled.
    /// </summary>
    public MetaEntity SetNotificationState(bool newNotificationsEnabled) {
        if (hasNotificationState) {
            throw new EntitasException("Could not set NotificationState!\n" + this + " already has an entity with Zalvevex.NotificationStateComponent!",
                "You should check if the context already has a notificationStateEntity before setting it or use context.ReplaceNotificationState().");
        }
        var entity = CreateEntity();
        entity.AddNotificationState(newNotificationsEnabled);
        return entity;
    }

    /// <summary>
    /// Toggling the setting from true to false goes through the replace path and keeps the same
    /// entity.
    /// </summary>
    public void ReplaceNotificationState(bool newNotificationsEnabled) {
        var entity = notificationStateEntity;
        if (entity == null) {
            entity = SetNotificationState(newNotificationsEnabled);
        } else {
            entity.ReplaceNotificationState(newNotificationsEnabled);
        }
    }

    /// <summary>
    /// After removal the setting reads as unknown, not as disabled, because the accessor throws
    /// instead of returning false.
    /// </summary>
    public void RemoveNotificationState() {
        notificationStateEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the onboarding state.
    /// </summary>
    public MetaEntity onboardingStateEntity { get { return GetGroup(MetaMatcher.OnboardingState).GetSingleEntity(); } }
    public OnboardingStateComponent onboardingState { get { return onboardingStateEntity.onboardingState; } }
    public bool hasOnboardingState { get { return onboardingStateEntity != null; } }

    /// <summary>
    /// Throws if an onboarding state already exists. Progressing through onboarding should go
    /// through ReplaceOnboardingState.
    /// </summary>
    public MetaEntity SetOnboardingState(OnboardingState newValue) {
        if (hasOnboardingState) {
            throw new EntitasException("Could not set OnboardingState!\n" + this + " already has an entity with Zalvevex.OnboardingStateComponent!",
                "You should check if the context already has a onboardingStateEntity before setting it or use context.ReplaceOnboardingState().");
        }
        var entity = CreateEntity();
        entity.AddOnboardingState(newValue);
        return entity;
    }

    /// <summary>
    /// Overwrites the stored OnboardingState with whatever value is passed, with no check that the
    /// state moves forward.
    /// </summary>
    public void ReplaceOnboardingState(OnboardingState newValue) {
        var entity = onboardingStateEntity;
        if (entity == null) {
            entity = SetOnboardingState(newValue);
        } else {
            entity.ReplaceOnboardingState(newValue);
        }
    }

    /// <summary>
    /// Destroys the onboarding state entity; it does not reset it to a starting value.
    /// </summary>
    public void RemoveOnboardingState() {
        onboardingStateEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the step name, fail count and time spent triple.
    /// </summary>
    public MetaEntity onboardingStatsEntity { get { return GetGroup(MetaMatcher.OnboardingStats).GetSingleEntity(); } }
    public OnboardingStatsComponent onboardingStats { get { return onboardingStatsEntity.onboardingStats; } }
    public bool hasOnboardingStats { get { return onboardingStatsEntity != null; } }

    /// <summary>
    /// Stores all three values as given. A null step name, a zero count or a zero time still
    /// creates the entity.
    /// </summary>
    public MetaEntity SetOnboardingStats(string newStepName, int newFailCount, float newTimeSpent) {
        if (hasOnboardingStats) {
            throw new EntitasException("Could not set OnboardingStats!\n" + this + " already has an entity with Zalvevex.OnboardingStatsComponent!",
                "You should check if the context already has a onboardingStatsEntity before setting it or use context.ReplaceOnboardingStats().");
        }
        var entity = CreateEntity();
        entity.AddOnboardingStats(newStepName, newFailCount, newTimeSpent);
        return entity;
    }

    /// <summary>
    /// All three values are replaced together. Example: to record one more failure on the same
    /// step, read onboardingStats, then pass the same step name, the fail count plus one, and the
    /// same time spent. Omitting that read would reset the other two values to whatever the caller
    /// passes.
    /// </summary>
    public void ReplaceOnboardingStats(string newStepName, int newFailCount, float newTimeSpent) {
        var entity = onboardingStatsEntity;
        if (entity == null) {
            entity = SetOnboardingStats(newStepName, newFailCount, newTimeSpent);
        } else {
            entity.ReplaceOnboardingStats(newStepName, newFailCount, newTimeSpent);
        }
    }

    /// <summary>
    /// Drops the name, count and time together, since all three live on this one entity.
    /// </summary>
    public void RemoveOnboardingStats() {
        onboardingStatsEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the player experience value.
    /// </summary>
    public MetaEntity playerExperienceEntity { get { return GetGroup(MetaMatcher.PlayerExperience).GetSingleEntity(); } }
    public PlayerExperienceComponent playerExperience { get { return playerExperienceEntity.playerExperience; } }
    public bool hasPlayerExperience { get { return playerExperienceEntity != null; } }

    /// <summary>
    /// Takes a SecureInt rather than a plain int. The value is passed through to the entity without
    /// being read here.
    /// </summary>
    public MetaEntity SetPlayerExperience(SecureInt newValue) {
        if (hasPlayerExperience) {
            throw new EntitasException("Could not set PlayerExperience!\n" + this + " already has an entity with Zalvevex.PlayerExperienceComponent!",
                "You should check if the context already has a playerExperienceEntity before setting it or use context.ReplacePlayerExperience().");
        }
        var entity = CreateEntity();
        entity.AddPlayerExperience(newValue);
        return entity;
    }

    /// <summary>
    /// Experience and PlayerLevel are separate singletons. Replacing one never updates the other,
    /// so callers keep the two consistent themselves.
    /// </summary>
    public void ReplacePlayerExperience(SecureInt newValue) {
        var entity = playerExperienceEntity;
        if (entity == null) {
            entity = SetPlayerExperience(newValue);
        } else {
            entity.ReplacePlayerExperience(newValue);
        }
    }

    /// <summary>
    /// Throws a NullReferenceException when no experience value is stored.
    /// </summary>
    public void RemovePlayerExperience() {
        playerExperienceEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the player level.
    /// </summary>
    public MetaEntity playerLevelEntity { get { return GetGroup(MetaMatcher.PlayerLevel).GetSingleEntity(); } }
    public PlayerLevelComponent playerLevel { get { return playerLevelEntity.playerLevel; } }
    public bool hasPlayerLevel { get { return playerLevelEntity != null; } }

    /// <summary>
    /// Any int is accepted as the level. Nothing here checks it against the stored experience.
    /// </summary>
    public MetaEntity SetPlayerLevel(int newValue) {
        if (hasPlayerLevel) {
            throw new EntitasException("Could not set PlayerLevel!\n" + this + " already has an entity with Zalvevex.PlayerLevelComponent!",
                "You should check if the context already has a playerLevelEntity before setting it or use context.ReplacePlayerLevel().");
        }
        var entity = CreateEntity();
        entity.AddPlayerLevel(newValue);
        return entity;
    }

    /// <summary>
    /// Example: with level 4 stored, ReplacePlayerLevel(5) updates the same entity and raises one
    /// replace notification.
    /// </summary>
    public void ReplacePlayerLevel(int newValue) {
        var entity = playerLevelEntity;
        if (entity == null) {
            entity = SetPlayerLevel(newValue);
        } else {
            entity.ReplacePlayerLevel(newValue);
        }
    }

    /// <summary>
    /// Destroys the level entity; the accessor throws until a level is set again.
    /// </summary>
    public void RemovePlayerLevel() {
        playerLevelEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the total rounds counter.
    /// </summary>
    public MetaEntity playerTotalRoundsCounterEntity { get { return GetGroup(MetaMatcher.PlayerTotalRoundsCounter).GetSingleEntity(); } }
    public PlayerTotalRoundsCounterComponent playerTotalRoundsCounter { get { return playerTotalRoundsCounterEntity.playerTotalRoundsCounter; } }
    public bool hasPlayerTotalRoundsCounter { get { return playerTotalRoundsCounterEntity != null; } }

    /// <summary>
    /// Stores the count as given, with no range check.
    /// </summary>
    public MetaEntity SetPlayerTotalRoundsCounter(int newValue) {
        if (hasPlayerTotalRoundsCounter) {
            throw new EntitasException("Could not set PlayerTotalRoundsCounter!\n" + this + " already has an entity with Zalvevex.PlayerTotalRoundsCounterComponent!",
                "You should check if the context already has a playerTotalRoundsCounterEntity before setting it or use context.ReplacePlayerTotalRoundsCounter().");
        }
        var entity = CreateEntity();
        entity.AddPlayerTotalRoundsCounter(newValue);
        return entity;
    }

    /// <summary>
    /// Overwrites the stored count. Incrementing it is a read of playerTotalRoundsCounter followed
    /// by a call here with the new total.
    /// </summary>
    public void ReplacePlayerTotalRoundsCounter(int newValue) {
        var entity = playerTotalRoundsCounterEntity;
        if (entity == null) {
            entity = SetPlayerTotalRoundsCounter(newValue);
        } else {
            entity.ReplacePlayerTotalRoundsCounter(newValue);
        }
    }

    /// <summary>
    /// Removal is not a reset to zero: hasPlayerTotalRoundsCounter becomes false.
    /// </summary>
    public void RemovePlayerTotalRoundsCounter() {
        playerTotalRoundsCounterEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the poor network reading.
    /// </summary>
    public MetaEntity poorNetworkEntity { get { return GetGroup(MetaMatcher.PoorNetwork).GetSingleEntity(); } }
    public PoorNetworkComponent poorNetwork { get { return poorNetworkEntity.poorNetwork; } }
    public bool hasPoorNetwork { get { return poorNetworkEntity != null; } }

    /// <summary>
    /// Set(false) still creates the entity. Presence means a reading exists, and the stored bool
    /// gives the reading itself.
    /// </summary>
    public MetaEntity SetPoorNetwork(bool newIsPoor) {
        if (hasPoorNetwork) {
            throw new EntitasException("Could not set PoorNetwork!\n" + this + " already has an entity with Zalvevex.PoorNetworkComponent!",
                "You should check if the context already has a poorNetworkEntity before setting it or use context.ReplacePoorNetwork().");
        }
        var entity = CreateEntity();
        entity.AddPoorNetwork(newIsPoor);
        return entity;
    }

    /// <summary>
    /// Independent of CurrentNetworkStatus. Updating one does not update the other.
    /// </summary>
    public void ReplacePoorNetwork(bool newIsPoor) {
        var entity = poorNetworkEntity;
        if (entity == null) {
            entity = SetPoorNetwork(newIsPoor);
        } else {
            entity.ReplacePoorNetwork(newIsPoor);
        }
    }

    /// <summary>
    /// Throws when no reading is stored, because the lookup result is dereferenced directly.
    /// </summary>
    public void RemovePoorNetwork() {
        poorNetworkEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for PowerupTutorialCash.
    /// </summary>
    public MetaEntity powerupTutorialCashEntity { get { return GetGroup(MetaMatcher.PowerupTutorialCash).GetSingleEntity(); } }

    /// <summary>
    /// Despite the "has" prefix, this is a settable presence toggle. There is no data accessor for
    /// PowerupTutorialCash, and setting it false destroys the entity just as the flag properties
    /// do.
    /// </summary>
    public bool hasPowerupTutorialCash {
        get { return powerupTutorialCashEntity != null; }
        set {
            var entity = powerupTutorialCashEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().hasPowerupTutorialCash = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The cached group lookup for the powerup tutorial step.
    /// </summary>
    public MetaEntity powerupTutorialStepEntity { get { return GetGroup(MetaMatcher.PowerupTutorialStep).GetSingleEntity(); } }
    public PowerupTutorialStepComponent powerupTutorialStep { get { return powerupTutorialStepEntity.powerupTutorialStep; } }
    public bool hasPowerupTutorialStep { get { return powerupTutorialStepEntity != null; } }

    /// <summary>
    /// Stores the PowerupTutorialStep as given and throws if a step is already stored.
    /// </summary>
    public MetaEntity SetPowerupTutorialStep(PowerupTutorialStep newStep) {
        if (hasPowerupTutorialStep) {
            throw new EntitasException("Could not set PowerupTutorialStep!\n" + this + " already has an entity with Zalvevex.Onboarding.PowerupTutorial.PowerupTutorialStepComponent!",
                "You should check if the context already has a powerupTutorialStepEntity before setting it or use context.ReplacePowerupTutorialStep().");
        }
        var entity = CreateEntity();
        entity.AddPowerupTutorialStep(newStep);
        return entity;
    }

    /// <summary>
    /// Advancing the tutorial is one call here, whether or not a step was stored before.
    /// </summary>
    public void ReplacePowerupTutorialStep(PowerupTutorialStep newStep) {
        var entity = powerupTutorialStepEntity;
        if (entity == null) {
            entity = SetPowerupTutorialStep(newStep);
        } else {
            entity.ReplacePowerupTutorialStep(newStep);
        }
    }

    /// <summary>
    /// Destroys the step entity outright.
    /// </summary>
    public void RemovePowerupTutorialStep() {
        powerupTutorialStepEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the free award request marker.
    /// </summary>
    public MetaEntity requestFreeAwardEntity { get { return GetGroup(MetaMatcher.RequestFreeAward).GetSingleEntity(); } }

    /// <summary>
    /// A request that stays raised until something sets it false. Raising it again while it is
    /// pending does not queue a second request.
    /// </summary>
    public bool flagRequestFreeAward {
        get { return requestFreeAwardEntity != null; }
        set {
            var entity = requestFreeAwardEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagRequestFreeAward = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The cached group lookup for the friends list update request.
    /// </summary>
    public MetaEntity requestFriendsListUpdateEntity { get { return GetGroup(MetaMatcher.RequestFriendsListUpdate).GetSingleEntity(); } }
    public RequestFriendsListUpdateComponent requestFriendsListUpdate { get { return requestFriendsListUpdateEntity.requestFriendsListUpdate; } }
    public bool hasRequestFriendsListUpdate { get { return requestFriendsListUpdateEntity != null; } }

    /// <summary>
    /// Records the request with the RequestState passed; the context does not drive any state
    /// changes itself.
    /// </summary>
    public MetaEntity SetRequestFriendsListUpdate(RequestState newState) {
        if (hasRequestFriendsListUpdate) {
            throw new EntitasException("Could not set RequestFriendsListUpdate!\n" + this + " already has an entity with Zalvevex.SocialSystems.Facebook.RequestFriendsListUpdateComponent!",
                "You should check if the context already has a requestFriendsListUpdateEntity before setting it or use context.ReplaceRequestFriendsListUpdate().");
        }
        var entity = CreateEntity();
        entity.AddRequestFriendsListUpdate(newState);
        return entity;
    }

    /// <summary>
    /// Moving the request from one RequestState to another goes through here and keeps the same
    /// entity.
    /// </summary>
    public void ReplaceRequestFriendsListUpdate(RequestState newState) {
        var entity = requestFriendsListUpdateEntity;
        if (entity == null) {
            entity = SetRequestFriendsListUpdate(newState);
        } else {
            entity.ReplaceRequestFriendsListUpdate(newState);
        }
    }

    /// <summary>
    /// Destroys the request entity; afterwards hasRequestFriendsListUpdate reads false.
    /// </summary>
    public void RemoveRequestFriendsListUpdate() {
        requestFriendsListUpdateEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the revive ad request marker.
    /// </summary>
    public MetaEntity reviveAdRequestEntity { get { return GetGroup(MetaMatcher.ReviveAdRequest).GetSingleEntity(); } }

    /// <summary>
    /// A pending-request toggle. It is independent of flagReviveHCPurchaseRequest, so both can be
    /// raised together.
    /// </summary>
    public bool flagReviveAdRequest {
        get { return reviveAdRequestEntity != null; }
        set {
            var entity = reviveAdRequestEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagReviveAdRequest = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The cached group lookup for the revive countdown.
    /// </summary>
    public MetaEntity reviveCountdownEntity { get { return GetGroup(MetaMatcher.ReviveCountdown).GetSingleEntity(); } }
    public ReviveCountdownComponent reviveCountdown { get { return reviveCountdownEntity.reviveCountdown; } }
    public bool hasReviveCountdown { get { return reviveCountdownEntity != null; } }

    /// <summary>
    /// Stores the time left as given. A zero or negative value is not rejected.
    /// </summary>
    public MetaEntity SetReviveCountdown(float newTimeLeft) {
        if (hasReviveCountdown) {
            throw new EntitasException("Could not set ReviveCountdown!\n" + this + " already has an entity with Zalvevex.ReviveCountdownComponent!",
                "You should check if the context already has a reviveCountdownEntity before setting it or use context.ReplaceReviveCountdown().");
        }
        var entity = CreateEntity();
        entity.AddReviveCountdown(newTimeLeft);
        return entity;
    }

    /// <summary>
    /// Nothing here counts down, so a ticking countdown needs a Replace call each time. Example:
    /// 5.0 stored, a 0.02-second frame, then ReplaceReviveCountdown(4.98f). Each call raises a
    /// replace notification.
    /// </summary>
    public void ReplaceReviveCountdown(float newTimeLeft) {
        var entity = reviveCountdownEntity;
        if (entity == null) {
            entity = SetReviveCountdown(newTimeLeft);
        } else {
            entity.ReplaceReviveCountdown(newTimeLeft);
        }
    }

    /// <summary>
    /// Removing the countdown destroys its entity; it does not set the time to zero.
    /// </summary>
    public void RemoveReviveCountdown() {
        reviveCountdownEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the revive purchase count.
    /// </summary>
    public MetaEntity reviveHCPurchaseCountEntity { get { return GetGroup(MetaMatcher.ReviveHCPurchaseCount).GetSingleEntity(); } }
    public ReviveHCPurchaseCountComponent reviveHCPurchaseCount { get { return reviveHCPurchaseCountEntity.reviveHCPurchaseCount; } }
    public bool hasReviveHCPurchaseCount { get { return reviveHCPurchaseCountEntity != null; } }

    /// <summary>
    /// Any int is stored, zero included, and a zero still creates the entity.
    /// </summary>
    public MetaEntity SetReviveHCPurchaseCount(int newValue) {
        if (hasReviveHCPurchaseCount) {
            throw new EntitasException("Could not set ReviveHCPurchaseCount!\n" + this + " already has an entity with Zalvevex.ReviveHCPurchaseCountComponent!",
                "You should check if the context already has a reviveHCPurchaseCountEntity before setting it or use context.ReplaceReviveHCPurchaseCount().");
        }
        var entity = CreateEntity();
        entity.AddReviveHCPurchaseCount(newValue);
        return entity;
    }

    /// <summary>
    /// Overwrites the stored count. Recording one more purchase means reading the count and passing
    /// it plus one.
    /// </summary>
    public void ReplaceReviveHCPurchaseCount(int newValue) {
        var entity = reviveHCPurchaseCountEntity;
        if (entity == null) {
            entity = SetReviveHCPurchaseCount(newValue);
        } else {
            entity.ReplaceReviveHCPurchaseCount(newValue);
        }
    }

    /// <summary>
    /// Throws when no count is stored.
    /// </summary>
    public void RemoveReviveHCPurchaseCount() {
        reviveHCPurchaseCountEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the revive purchase request marker.
    /// </summary>
    public MetaEntity reviveHCPurchaseRequestEntity { get { return GetGroup(MetaMatcher.ReviveHCPurchaseRequest).GetSingleEntity(); } }

    /// <summary>
    /// Raised and cleared like the other request markers. It is separate from
    /// ReviveHCPurchaseCount, which it does not change.
    /// </summary>
    public bool flagReviveHCPurchaseRequest {
        get { return reviveHCPurchaseRequestEntity != null; }
        set {
            var entity = reviveHCPurchaseRequestEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagReviveHCPurchaseRequest = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The cached group lookup for the revive state.
    /// </summary>
    public MetaEntity reviveStateEntity { get { return GetGroup(MetaMatcher.ReviveState).GetSingleEntity(); } }
    public ReviveStateComponent reviveState { get { return reviveStateEntity.reviveState; } }
    public bool hasReviveState { get { return reviveStateEntity != null; } }

    /// <summary>
    /// Stores only the current ReviveState. No previous state is kept, unlike GameState.
    /// </summary>
    public MetaEntity SetReviveState(ReviveState newCurrent) {
        if (hasReviveState) {
            throw new EntitasException("Could not set ReviveState!\n" + this + " already has an entity with Zalvevex.ReviveStateComponent!",
                "You should check if the context already has a reviveStateEntity before setting it or use context.ReplaceReviveState().");
        }
        var entity = CreateEntity();
        entity.AddReviveState(newCurrent);
        return entity;
    }

    /// <summary>
    /// Replacing keeps one entity, so any earlier state is lost once it is overwritten.
    /// </summary>
    public void ReplaceReviveState(ReviveState newCurrent) {
        var entity = reviveStateEntity;
        if (entity == null) {
            entity = SetReviveState(newCurrent);
        } else {
            entity.ReplaceReviveState(newCurrent);
        }
    }

    /// <summary>
    /// Destroys the revive state entity.
    /// </summary>
    public void RemoveReviveState() {
        reviveStateEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the round duration.
    /// </summary>
    public MetaEntity roundDurationEntity { get { return GetGroup(MetaMatcher.RoundDuration).GetSingleEntity(); } }
    public RoundDurationComponent roundDuration { get { return roundDurationEntity.roundDuration; } }
    public bool hasRoundDuration { get { return roundDurationEntity != null; } }

    /// <summary>
    /// Stores the float as given, with no check for negative or zero durations.
    /// </summary>
    public MetaEntity SetRoundDuration(float newDuration) {
        if (hasRoundDuration) {
            throw new EntitasException("Could not set RoundDuration!\n" + this + " already has an entity with Zalvevex.RoundDurationComponent!",
                "You should check if the context already has a roundDurationEntity before setting it or use context.ReplaceRoundDuration().");
        }
        var entity = CreateEntity();
        entity.AddRoundDuration(newDuration);
        return entity;
    }

    /// <summary>
    /// Updating the duration each frame is allowed. Each call raises a replace notification, so
    /// reactive systems watching RoundDuration run again.
    /// </summary>
    public void ReplaceRoundDuration(float newDuration) {
        var entity = roundDurationEntity;
        if (entity == null) {
            entity = SetRoundDuration(newDuration);
        } else {
            entity.ReplaceRoundDuration(newDuration);
        }
    }

    /// <summary>
    /// Throws when no duration is stored.
    /// </summary>
    public void RemoveRoundDuration() {
        roundDurationEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the round finished queue.
    /// </summary>
    public MetaEntity roundFinishedEventQueueEntity { get { return GetGroup(MetaMatcher.RoundFinishedEventQueue).GetSingleEntity(); } }
    public RoundFinishedEventQueueComponent roundFinishedEventQueue { get { return roundFinishedEventQueueEntity.roundFinishedEventQueue; } }
    public bool hasRoundFinishedEventQueue { get { return roundFinishedEventQueueEntity != null; } }

    /// <summary>
    /// Attaches the queue to a new entity of its own, apart from RoundStartEventChain and
    /// GameplayTutorialEventChain.
    /// </summary>
    public MetaEntity SetRoundFinishedEventQueue(EventChainQueue newQueue) {
        if (hasRoundFinishedEventQueue) {
            throw new EntitasException("Could not set RoundFinishedEventQueue!\n" + this + " already has an entity with Zalvevex.RoundFinishedEventQueueComponent!",
                "You should check if the context already has a roundFinishedEventQueueEntity before setting it or use context.ReplaceRoundFinishedEventQueue().");
        }
        var entity = CreateEntity();
        entity.AddRoundFinishedEventQueue(newQueue);
        return entity;
    }

    /// <summary>
    /// Swaps the queue object in place. Changing the stored queue's contents directly does not
    /// raise a notification.
    /// </summary>
    public void ReplaceRoundFinishedEventQueue(EventChainQueue newQueue) {
        var entity = roundFinishedEventQueueEntity;
        if (entity == null) {
            entity = SetRoundFinishedEventQueue(newQueue);
        } else {
            entity.ReplaceRoundFinishedEventQueue(newQueue);
        }
    }

    /// <summary>
    /// Destroys the entity holding this queue without touching the other two queues.
    /// </summary>
    public void RemoveRoundFinishedEventQueue() {
        roundFinishedEventQueueEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the round start event chain.
    /// </summary>
    public MetaEntity roundStartEventChainEntity { get { return GetGroup(MetaMatcher.RoundStartEventChain).GetSingleEntity(); } }
    public RoundStartEventChainComponent roundStartEventChain { get { return roundStartEventChainEntity.roundStartEventChain; } }
    public bool hasRoundStartEventChain { get { return roundStartEventChainEntity != null; } }

    /// <summary>
    /// Throws if a start chain is already stored, even if it holds the same queue object.
    /// </summary>
    public MetaEntity SetRoundStartEventChain(EventChainQueue newQueue) {
        if (hasRoundStartEventChain) {
            throw new EntitasException("Could not set RoundStartEventChain!\n" + this + " already has an entity with Zalvevex.RoundStartEventChainComponent!",
                "You should check if the context already has a roundStartEventChainEntity before setting it or use context.ReplaceRoundStartEventChain().");
        }
        var entity = CreateEntity();
        entity.AddRoundStartEventChain(newQueue);
        return entity;
    }

    /// <summary>
    /// Swaps in the given queue, creating the entity if none exists.
    /// </summary>
    public void ReplaceRoundStartEventChain(EventChainQueue newQueue) {
        var entity = roundStartEventChainEntity;
        if (entity == null) {
            entity = SetRoundStartEventChain(newQueue);
        } else {
            entity.ReplaceRoundStartEventChain(newQueue);
        }
    }

    /// <summary>
    /// Destroys the entity; the queue object passed earlier is not touched here.
    /// </summary>
    public void RemoveRoundStartEventChain() {
        roundStartEventChainEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the round state.
    /// </summary>
    public MetaEntity roundStateEntity { get { return GetGroup(MetaMatcher.RoundState).GetSingleEntity(); } }
    public RoundStateComponent roundState { get { return roundStateEntity.roundState; } }
    public bool hasRoundState { get { return roundStateEntity != null; } }

    /// <summary>
    /// Stores the RoundState as given. No transition rules are enforced here.
    /// </summary>
    public MetaEntity SetRoundState(RoundState newValue) {
        if (hasRoundState) {
            throw new EntitasException("Could not set RoundState!\n" + this + " already has an entity with Zalvevex.RoundStateComponent!",
                "You should check if the context already has a roundStateEntity before setting it or use context.ReplaceRoundState().");
        }
        var entity = CreateEntity();
        entity.AddRoundState(newValue);
        return entity;
    }

    /// <summary>
    /// Overwrites the round state in place. Any ordering between states is up to callers.
    /// </summary>
    public void ReplaceRoundState(RoundState newValue) {
        var entity = roundStateEntity;
        if (entity == null) {
            entity = SetRoundState(newValue);
        } else {
            entity.ReplaceRoundState(newValue);
        }
    }

    /// <summary>
    /// Destroys the round state entity; it does not reset it to a starting value.
    /// </summary>
    public void RemoveRoundState() {
        roundStateEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the save request marker.
    /// </summary>
    public MetaEntity saveRequestEntity { get { return GetGroup(MetaMatcher.SaveRequest).GetSingleEntity(); } }

    /// <summary>
    /// Several save requests raised before one is handled collapse into a single entity. Example:
    /// three sets to true followed by one set to false leave no pending save.
    /// </summary>
    public bool flagSaveRequest {
        get { return saveRequestEntity != null; }
        set {
            var entity = saveRequestEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagSaveRequest = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The cached group lookup for the shop scroll request.
    /// </summary>
    public MetaEntity scrollShopPanelEntity { get { return GetGroup(MetaMatcher.ScrollShopPanel).GetSingleEntity(); } }
    public ScrollShopPanelComponent scrollShopPanel { get { return scrollShopPanelEntity.scrollShopPanel; } }
    public bool hasScrollShopPanel { get { return scrollShopPanelEntity != null; } }

    /// <summary>
    /// Stores the ShopSections value as given.
    /// </summary>
    public MetaEntity SetScrollShopPanel(ShopSections newSection) {
        if (hasScrollShopPanel) {
            throw new EntitasException("Could not set ScrollShopPanel!\n" + this + " already has an entity with Zalvevex.ScrollShopPanelComponent!",
                "You should check if the context already has a scrollShopPanelEntity before setting it or use context.ReplaceScrollShopPanel().");
        }
        var entity = CreateEntity();
        entity.AddScrollShopPanel(newSection);
        return entity;
    }

    /// <summary>
    /// A second scroll request before the first is consumed overwrites the section, so only the
    /// latest section is kept.
    /// </summary>
    public void ReplaceScrollShopPanel(ShopSections newSection) {
        var entity = scrollShopPanelEntity;
        if (entity == null) {
            entity = SetScrollShopPanel(newSection);
        } else {
            entity.ReplaceScrollShopPanel(newSection);
        }
    }

    /// <summary>
    /// Throws when no scroll request is stored.
    /// </summary>
    public void RemoveScrollShopPanel() {
        scrollShopPanelEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the outdated version popup marker.
    /// </summary>
    public MetaEntity showOutdatedVersionPopupEntity { get { return GetGroup(MetaMatcher.ShowOutdatedVersionPopup).GetSingleEntity(); } }

    /// <summary>
    /// A presence-only toggle, separate from CheckVersion and VersionInfo. Setting it does not read
    /// or change either of them.
    /// </summary>
    public bool flagShowOutdatedVersionPopup {
        get { return showOutdatedVersionPopupEntity != null; }
        set {
            var entity = showOutdatedVersionPopupEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagShowOutdatedVersionPopup = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The cached group lookup for the trick timing indicator request.
    /// </summary>
    public MetaEntity showTrickTimingsIndicatorEntity { get { return GetGroup(MetaMatcher.ShowTrickTimingsIndicator).GetSingleEntity(); } }
    public ShowTrickTimingsIndicatorComponent showTrickTimingsIndicator { get { return showTrickTimingsIndicatorEntity.showTrickTimingsIndicator; } }
    public bool hasShowTrickTimingsIndicator { get { return showTrickTimingsIndicatorEntity != null; } }

    /// <summary>
    /// Stores the TrickSide as given.
    /// </summary>
    public MetaEntity SetShowTrickTimingsIndicator(TrickSide newTrickSide) {
        if (hasShowTrickTimingsIndicator) {
            throw new EntitasException("Could not set ShowTrickTimingsIndicator!\n" + this + " already has an entity with Zalvevex.ShowTrickTimingsIndicatorComponent!",
                "You should check if the context already has a showTrickTimingsIndicatorEntity before setting it or use context.ReplaceShowTrickTimingsIndicator().");
        }
        var entity = CreateEntity();
        entity.AddShowTrickTimingsIndicator(newTrickSide);
        return entity;
    }

    /// <summary>
    /// Switching sides goes through here and keeps the same entity.
    /// </summary>
    public void ReplaceShowTrickTimingsIndicator(TrickSide newTrickSide) {
        var entity = showTrickTimingsIndicatorEntity;
        if (entity == null) {
            entity = SetShowTrickTimingsIndicator(newTrickSide);
        } else {
            entity.ReplaceShowTrickTimingsIndicator(newTrickSide);
        }
    }

    /// <summary>
    /// Destroys the indicator request entity.
    /// </summary>
    public void RemoveShowTrickTimingsIndicator() {
        showTrickTimingsIndicatorEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the talking head marker.
    /// </summary>
    public MetaEntity talkingHeadDisplayedEntity { get { return GetGroup(MetaMatcher.TalkingHeadDisplayed).GetSingleEntity(); } }

    /// <summary>
    /// Uses the "is" prefix with the standard toggle behaviour. Setting true while it is already
    /// true keeps the single existing entity.
    /// </summary>
    public bool isTalkingHeadDisplayed {
        get { return talkingHeadDisplayedEntity != null; }
        set {
            var entity = talkingHeadDisplayedEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isTalkingHeadDisplayed = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The cached group lookup for the team joined marker.
    /// </summary>
    public MetaEntity teamJoinedEntity { get { return GetGroup(MetaMatcher.TeamJoined).GetSingleEntity(); } }

    /// <summary>
    /// A presence-only toggle, independent of the reward marker below.
    /// </summary>
    public bool flagTeamJoined {
        get { return teamJoinedEntity != null; }
        set {
            var entity = teamJoinedEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagTeamJoined = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The cached group lookup for the team reward marker.
    /// </summary>
    public MetaEntity teamJoinedRewardAvailableEntity { get { return GetGroup(MetaMatcher.TeamJoinedRewardAvailable).GetSingleEntity(); } }

    /// <summary>
    /// Setting flagTeamJoined does not raise this marker, and clearing this marker leaves
    /// flagTeamJoined as it is.
    /// </summary>
    public bool flagTeamJoinedRewardAvailable {
        get { return teamJoinedRewardAvailableEntity != null; }
        set {
            var entity = teamJoinedRewardAvailableEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagTeamJoinedRewardAvailable = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The cached group lookup for the team state update marker.
    /// </summary>
    public MetaEntity teamStateUpdateEntity { get { return GetGroup(MetaMatcher.TeamStateUpdate).GetSingleEntity(); } }

    /// <summary>
    /// Updates requested while one is already pending collapse into one entity.
    /// </summary>
    public bool flagTeamStateUpdate {
        get { return teamStateUpdateEntity != null; }
        set {
            var entity = teamStateUpdateEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagTeamStateUpdate = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The cached group lookup for the TreasureDataWrapper holder.
    /// </summary>
    public MetaEntity treasureDataWrapperEntity { get { return GetGroup(MetaMatcher.TreasureDataWrapper).GetSingleEntity(); } }
    public TreasureDataWrapperComponent treasureDataWrapper { get { return treasureDataWrapperEntity.treasureDataWrapper; } }
    public bool hasTreasureDataWrapper { get { return treasureDataWrapperEntity != null; } }

    /// <summary>
    /// Attaches the wrapper object passed in to a new entity.
    /// </summary>
    public MetaEntity SetTreasureDataWrapper(TreasureDataWrapper newWrapper) {
        if (hasTreasureDataWrapper) {
            throw new EntitasException("Could not set TreasureDataWrapper!\n" + this + " already has an entity with Zalvevex.TreasureDataWrapperComponent!",
                "You should check if the context already has a treasureDataWrapperEntity before setting it or use context.ReplaceTreasureDataWrapper().");
        }
        var entity = CreateEntity();
        entity.AddTreasureDataWrapper(newWrapper);
        return entity;
    }

    /// <summary>
    /// Swaps the wrapper object, creating the entity if none exists.
    /// </summary>
    public void ReplaceTreasureDataWrapper(TreasureDataWrapper newWrapper) {
        var entity = treasureDataWrapperEntity;
        if (entity == null) {
            entity = SetTreasureDataWrapper(newWrapper);
        } else {
            entity.ReplaceTreasureDataWrapper(newWrapper);
        }
    }

    /// <summary>
    /// Destroys the entity that holds the wrapper; the wrapper object itself is not touched here.
    /// </summary>
    public void RemoveTreasureDataWrapper() {
        treasureDataWrapperEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the trick history list.
    /// </summary>
    public MetaEntity trickHistoryEntity { get { return GetGroup(MetaMatcher.TrickHistory).GetSingleEntity(); } }
    public TrickHistoryComponent trickHistory { get { return trickHistoryEntity.trickHistory; } }
    public bool hasTrickHistory { get { return trickHistoryEntity != null; } }

    /// <summary>
    /// Attaches the given list. An empty list still creates the entity, so hasTrickHistory can be
    /// true with no entries.
    /// </summary>
    public MetaEntity SetTrickHistory(List<TrickHistoryElement> newDetail) {
        if (hasTrickHistory) {
            throw new EntitasException("Could not set TrickHistory!\n" + this + " already has an entity with Zalvevex.Stats.TrickHistoryComponent!",
                "You should check if the context already has a trickHistoryEntity before setting it or use context.ReplaceTrickHistory().");
        }
        var entity = CreateEntity();
        entity.AddTrickHistory(newDetail);
        return entity;
    }

    /// <summary>
    /// Adding entries to the stored list changes its contents but raises no replace notification.
    /// Calling ReplaceTrickHistory does raise one.
    /// </summary>
    public void ReplaceTrickHistory(List<TrickHistoryElement> newDetail) {
        var entity = trickHistoryEntity;
        if (entity == null) {
            entity = SetTrickHistory(newDetail);
        } else {
            entity.ReplaceTrickHistory(newDetail);
        }
    }

    /// <summary>
    /// Destroys the entity that holds the history.
    /// </summary>
    public void RemoveTrickHistory() {
        trickHistoryEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the trick indicator instance.
    /// </summary>
    public MetaEntity trickIndicatorEntity { get { return GetGroup(MetaMatcher.TrickIndicator).GetSingleEntity(); } }
    public TrickIndicatorComponent trickIndicator { get { return trickIndicatorEntity.trickIndicator; } }
    public bool hasTrickIndicator { get { return trickIndicatorEntity != null; } }

    /// <summary>
    /// Holds any ITrickIndicator implementation. A null instance is not rejected here.
    /// </summary>
    public MetaEntity SetTrickIndicator(ITrickIndicator newInstance) {
        if (hasTrickIndicator) {
            throw new EntitasException("Could not set TrickIndicator!\n" + this + " already has an entity with Zalvevex.Onboarding.TrickIndicatorComponent!",
                "You should check if the context already has a trickIndicatorEntity before setting it or use context.ReplaceTrickIndicator().");
        }
        var entity = CreateEntity();
        entity.AddTrickIndicator(newInstance);
        return entity;
    }

    /// <summary>
    /// Swapping to a different implementation keeps the same entity.
    /// </summary>
    public void ReplaceTrickIndicator(ITrickIndicator newInstance) {
        var entity = trickIndicatorEntity;
        if (entity == null) {
            entity = SetTrickIndicator(newInstance);
        } else {
            entity.ReplaceTrickIndicator(newInstance);
        }
    }

    /// <summary>
    /// Destroys the entity; the indicator instance itself is not touched here.
    /// </summary>
    public void RemoveTrickIndicator() {
        trickIndicatorEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the trick strategy override.
    /// </summary>
    public MetaEntity trickStrategyOverrideEntity { get { return GetGroup(MetaMatcher.TrickStrategyOverride).GetSingleEntity(); } }
    public TrickStrategyOverrideComponent trickStrategyOverride { get { return trickStrategyOverrideEntity.trickStrategyOverride; } }
    public bool hasTrickStrategyOverride { get { return trickStrategyOverrideEntity != null; } }

    /// <summary>
    /// Stores the NextStateStrategy as given.
    /// </summary>
    public MetaEntity SetTrickStrategyOverride(NextStateStrategy newInstance) {
        if (hasTrickStrategyOverride) {
            throw new EntitasException("Could not set TrickStrategyOverride!\n" + this + " already has an entity with Zalvevex.TrickStrategyOverrideComponent!",
                "You should check if the context already has a trickStrategyOverrideEntity before setting it or use context.ReplaceTrickStrategyOverride().");
        }
        var entity = CreateEntity();
        entity.AddTrickStrategyOverride(newInstance);
        return entity;
    }

    /// <summary>
    /// Replaces the override strategy in place, creating the entity if none exists.
    /// </summary>
    public void ReplaceTrickStrategyOverride(NextStateStrategy newInstance) {
        var entity = trickStrategyOverrideEntity;
        if (entity == null) {
            entity = SetTrickStrategyOverride(newInstance);
        } else {
            entity.ReplaceTrickStrategyOverride(newInstance);
        }
    }

    /// <summary>
    /// Destroying this entity leaves no override, and hasTrickStrategyOverride reads false
    /// afterwards.
    /// </summary>
    public void RemoveTrickStrategyOverride() {
        trickStrategyOverrideEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the unlocked trick id set.
    /// </summary>
    public MetaEntity unlockedTrickCacheEntity { get { return GetGroup(MetaMatcher.UnlockedTrickCache).GetSingleEntity(); } }
    public UnlockedTrickCacheComponent unlockedTrickCache { get { return unlockedTrickCacheEntity.unlockedTrickCache; } }
    public bool hasUnlockedTrickCache { get { return unlockedTrickCacheEntity != null; } }

    /// <summary>
    /// A HashSet keeps each id only once. Example: adding 7 to a set that holds 3 and 7 leaves its
    /// Count at 2.
    /// </summary>
    public MetaEntity SetUnlockedTrickCache(HashSet<int> newInstance) {
        if (hasUnlockedTrickCache) {
            throw new EntitasException("Could not set UnlockedTrickCache!\n" + this + " already has an entity with Zalvevex.UnlockedTrickCacheComponent!",
                "You should check if the context already has a unlockedTrickCacheEntity before setting it or use context.ReplaceUnlockedTrickCache().");
        }
        var entity = CreateEntity();
        entity.AddUnlockedTrickCache(newInstance);
        return entity;
    }

    /// <summary>
    /// Editing the stored set in place raises no notification. Passing it through this method does
    /// raise one.
    /// </summary>
    public void ReplaceUnlockedTrickCache(HashSet<int> newInstance) {
        var entity = unlockedTrickCacheEntity;
        if (entity == null) {
            entity = SetUnlockedTrickCache(newInstance);
        } else {
            entity.ReplaceUnlockedTrickCache(newInstance);
        }
    }

    /// <summary>
    /// Destroys the entity that holds the set.
    /// </summary>
    public void RemoveUnlockedTrickCache() {
        unlockedTrickCacheEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the matches UI update marker.
    /// </summary>
    public MetaEntity updateMatchesUiEntity { get { return GetGroup(MetaMatcher.UpdateMatchesUi).GetSingleEntity(); } }

    /// <summary>
    /// Update requests collapse into one entity until something sets this false.
    /// </summary>
    public bool flagUpdateMatchesUi {
        get { return updateMatchesUiEntity != null; }
        set {
            var entity = updateMatchesUiEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagUpdateMatchesUi = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The cached group lookup for the three-part version data.
    /// </summary>
    public MetaEntity versionInfoEntity { get { return GetGroup(MetaMatcher.VersionInfo).GetSingleEntity(); } }
    public VersionInfoComponent versionInfo { get { return versionInfoEntity.versionInfo; } }
    public bool hasVersionInfo { get { return versionInfoEntity != null; } }

    /// <summary>
    /// All three values are stored as given. The supported bool is supplied by the caller and is
    /// not computed here by comparing the two version strings.
    /// </summary>
    public MetaEntity SetVersionInfo(string newCurrentVersion, string newLastSupportedVersion, bool newIsCurrentVersionSupported) {
        if (hasVersionInfo) {
            throw new EntitasException("Could not set VersionInfo!\n" + this + " already has an entity with Zalvevex.VersionInfoComponent!",
                "You should check if the context already has a versionInfoEntity before setting it or use context.ReplaceVersionInfo().");
        }
        var entity = CreateEntity();
        entity.AddVersionInfo(newCurrentVersion, newLastSupportedVersion, newIsCurrentVersionSupported);
        return entity;
    }

    /// <summary>
    /// Replaces all three values together. To change only the supported bool, pass the stored
    /// strings back unchanged.
    /// </summary>
    public void ReplaceVersionInfo(string newCurrentVersion, string newLastSupportedVersion, bool newIsCurrentVersionSupported) {
        var entity = versionInfoEntity;
        if (entity == null) {
            entity = SetVersionInfo(newCurrentVersion, newLastSupportedVersion, newIsCurrentVersionSupported);
        } else {
            entity.ReplaceVersionInfo(newCurrentVersion, newLastSupportedVersion, newIsCurrentVersionSupported);
        }
    }

    /// <summary>
    /// Destroys the version data entity; it does not clear flagCheckVersion or
    /// flagShowOutdatedVersionPopup.
    /// </summary>
    public void RemoveVersionInfo() {
        versionInfoEntity.Destroy();
    }

    /// <summary>
    /// The cached group lookup for the last-round onboarding marker.
    /// </summary>
    public MetaEntity wasLastRoundOnboardingEntity { get { return GetGroup(MetaMatcher.WasLastRoundOnboarding).GetSingleEntity(); } }

    /// <summary>
    /// A presence-only toggle. Setting true twice keeps one entity, and setting false when it is
    /// already clear does nothing.
    /// </summary>
    public bool flagWasLastRoundOnboarding {
        get { return wasLastRoundOnboardingEntity != null; }
        set {
            var entity = wasLastRoundOnboardingEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagWasLastRoundOnboarding = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }
}
