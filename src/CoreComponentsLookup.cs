/*
 * Declares the Core context with no components: zero indices, empty name and type arrays, and its
 * context attribute.
 */
using Entitas;

public static class CoreComponentsLookup {

    public const int TotalComponents = 0;

    public static readonly string[] componentNames = {
    };

    public static readonly System.Type[] componentTypes = {
    };
}

public sealed class CoreAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute {

    public CoreAttribute() : base("Core") {
    }
}
