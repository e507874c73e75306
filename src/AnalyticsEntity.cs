/*
 * Defines the Analytics entity with typed accessors over its four components, plus the context
 * that creates these entities. Flag components are toggled through bool properties that add or
 * remove a shared component instance, while PurchaseEvent carries data and is set through Add or
 * Replace methods. The context treats CheckVersion and ShowOutdatedVersionPopup as context-wide
 * flags. It finds the single entity holding a flag through a group and creates or destroys that
 * entity to change the flag.
 */
using Entitas;

public sealed class AnalyticsEntity : Entity, ICheckVersion, IDestroy, IShowOutdatedVersionPopup {

    /// <summary>
    /// Flag components hold no data, so one static instance is attached to every entity that sets
    /// the flag.
    /// </summary>
    static readonly Zalvevex.CheckVersionComponent checkVersionComponent = new Zalvevex.CheckVersionComponent();

    public bool flagCheckVersion {
        get { return HasComponent(AnalyticsComponentsLookup.CheckVersion); }
        set {
            // Acts only on a real change, so setting the same value twice does nothing. Entitas
            // rejects adding a component index that is already present or removing one that is
            // absent.
            if (value != flagCheckVersion) {
                if (value) {
                    AddComponent(AnalyticsComponentsLookup.CheckVersion, checkVersionComponent);
                } else {
                    RemoveComponent(AnalyticsComponentsLookup.CheckVersion);
                }
            }
        }
    }

    static readonly Zalvevex.DestroyComponent destroyComponent = new Zalvevex.DestroyComponent();

    public bool flagDestroy {
        get { return HasComponent(AnalyticsComponentsLookup.Destroy); }
        set {
            if (value != flagDestroy) {
                if (value) {
                    AddComponent(AnalyticsComponentsLookup.Destroy, destroyComponent);
                } else {
                    RemoveComponent(AnalyticsComponentsLookup.Destroy);
                }
            }
        }
    }

    public Zalvevex.PurchaseEventComponent purchaseEvent { get { return (Zalvevex.PurchaseEventComponent)GetComponent(AnalyticsComponentsLookup.PurchaseEvent); } }
    public bool hasPurchaseEvent { get { return HasComponent(AnalyticsComponentsLookup.PurchaseEvent); } }

    public void AddPurchaseEvent(string newContentType, string newContentId, string newBundle_id, string newPurchasingCurrency, int newQuantityBought, float newCost, Zalvevex.PurchaseStatus newStatus, string newReceipt) {
        var index = AnalyticsComponentsLookup.PurchaseEvent;
        // CreateComponent takes a pooled instance for this index when one is free, so every field
        // is overwritten below rather than left at its defaults.
        var component = CreateComponent<Zalvevex.PurchaseEventComponent>(index);
        component.contentType = newContentType;
        component.contentId = newContentId;
        component.bundle_id = newBundle_id;
        component.purchasingCurrency = newPurchasingCurrency;
        component.quantityBought = newQuantityBought;
        component.cost = newCost;
        component.status = newStatus;
        component.receipt = newReceipt;
        AddComponent(index, component);
    }

    /// <summary>
    /// Works whether or not the entity already has a purchase event: ReplaceComponent adds the
    /// component when it is missing and swaps it otherwise, returning the old instance to the pool.
    /// </summary>
    public void ReplacePurchaseEvent(string newContentType, string newContentId, string newBundle_id, string newPurchasingCurrency, int newQuantityBought, float newCost, Zalvevex.PurchaseStatus newStatus, string newReceipt) {
        var index = AnalyticsComponentsLookup.PurchaseEvent;
        var component = CreateComponent<Zalvevex.PurchaseEventComponent>(index);
        component.contentType = newContentType;
        component.contentId = newContentId;
        component.bundle_id = newBundle_id;
        component.purchasingCurrency = newPurchasingCurrency;
        component.quantityBought = newQuantityBought;
        component.cost = newCost;
        component.status = newStatus;
        component.receipt = newReceipt;
        ReplaceComponent(index, component);
    }

    public void RemovePurchaseEvent() {
        RemoveComponent(AnalyticsComponentsLookup.PurchaseEvent);
    }

    static readonly Zalvevex.ShowOutdatedVersionPopupComponent showOutdatedVersionPopupComponent = new Zalvevex.ShowOutdatedVersionPopupComponent();

    public bool flagShowOutdatedVersionPopup {
        get { return HasComponent(AnalyticsComponentsLookup.ShowOutdatedVersionPopup); }
        set {
            if (value != flagShowOutdatedVersionPopup) {
                if (value) {
                    AddComponent(AnalyticsComponentsLookup.ShowOutdatedVersionPopup, showOutdatedVersionPopupComponent);
                } else {
                    RemoveComponent(AnalyticsComponentsLookup.ShowOutdatedVersionPopup);
                }
            }
        }
    }
}

public sealed class AnalyticsContext : Context<AnalyticsEntity> {

    /// <summary>
    /// Passes the component count, a starting creation index of 0, the component names and types,
    /// and a factory that gives each new entity a SafeAERC.
    /// </summary>
    public AnalyticsContext()
        : base(
            AnalyticsComponentsLookup.TotalComponents,
            0,
            new ContextInfo(
                "Analytics",
                AnalyticsComponentsLookup.componentNames,
                AnalyticsComponentsLookup.componentTypes
            ),
            (entity) => new SafeAERC(entity)
        ) {
    }

    /// <summary>
    /// GetSingleEntity returns null when no entity has the flag and throws if more than one does.
    /// For that reason the flag must live on at most one entity.
    /// </summary>
    public AnalyticsEntity checkVersionEntity { get { return GetGroup(AnalyticsMatcher.CheckVersion).GetSingleEntity(); } }

    public bool flagCheckVersion {
        get { return checkVersionEntity != null; }
        set {
            var entity = checkVersionEntity;
            // Setting true creates a fresh entity that carries only this flag. Setting false
            // destroys the whole holder entity, including any other components it has.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().flagCheckVersion = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    public AnalyticsEntity showOutdatedVersionPopupEntity { get { return GetGroup(AnalyticsMatcher.ShowOutdatedVersionPopup).GetSingleEntity(); } }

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
}
