/*
 * Raises the meta alert-queue flag each time the game state is set to the main menu, so
 * ClearAlertPanelQueueSystem shows alerts that were queued elsewhere. If the flag is already
 * raised, raising it again changes nothing.
 */
using Entitas;

public class SetAlertQueueDirtySystem : ReactiveSystem<MetaEntity>
{
    readonly Contexts _contexts;

    public SetAlertQueueDirtySystem(Contexts contexts) : base(contexts.meta)
    {
        _contexts = contexts;
    }

    protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
    {
        return context.CreateCollector(MetaMatcher.GameState.Added());
    }

    protected override bool Filter(MetaEntity entity)
    {
        return entity.hasGameState && entity.gameState.current == Zalvevex.GameState.MainMenu;
    }

    protected override void Execute(System.Collections.Generic.List<MetaEntity> entities)
    {
        _contexts.meta.flagAlertQueueDirty = true;
    }
}
