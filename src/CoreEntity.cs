/*
 * Defines the Core entity, which adds no component accessors, and the Core context, which is sized
 * for zero components and uses the same SafeAERC factory.
 */
using Entitas;

public sealed class CoreEntity : Entity {
}

public sealed class CoreContext : Context<CoreEntity> {

    public CoreContext()
        : base(
            CoreComponentsLookup.TotalComponents,
            0,
            new ContextInfo(
                "Core",
                CoreComponentsLookup.componentNames,
                CoreComponentsLookup.componentTypes
            ),
            (entity) => new SafeAERC(entity)
        ) {
    }
}
