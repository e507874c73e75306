/*
 * Maps each Analytics component to a fixed index that the entity, context and matcher code share.
 * The names and types arrays are ordered by those same indices.
 */
using Entitas;

public static class AnalyticsComponentsLookup {

    public const int CheckVersion = 0;
    public const int Destroy = 1;
    public const int PurchaseEvent = 2;
    public const int ShowOutdatedVersionPopup = 3;

    /// <summary>
    /// Equals the number of indices above and sets the size of each Analytics entity's component
    /// array.
    /// </summary>
    public const int TotalComponents = 4;

    public static readonly string[] componentNames = {
        "CheckVersion",
        "Destroy",
        "PurchaseEvent",
        "ShowOutdatedVersionPopup"
    };

    public static readonly System.Type[] componentTypes = {
        typeof(Zalvevex.CheckVersionComponent),
        typeof(Zalvevex.DestroyComponent),
        typeof(Zalvevex.PurchaseEventComponent),
        typeof(Zalvevex.ShowOutdatedVersionPopupComponent)
    };
}

public sealed class AnalyticsAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute {

    public AnalyticsAttribute() : base("Analytics") {
    }
}
