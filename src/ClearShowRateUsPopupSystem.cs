/*
 * Lowers the unique ui ShowRateUsPopup flag whenever it is raised, so each raise acts as a
 * one-shot request.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex;

public class ClearShowRateUsPopupSystem : ReactiveSystem<UiEntity> {

    private Contexts _contexts;

    public ClearShowRateUsPopupSystem(Contexts contexts, GameConfig config) : base(contexts.ui) {
        _contexts = contexts;
    }

    protected override ICollector<UiEntity> GetTrigger(IContext<UiEntity> context) {
        return context.CreateCollector(UiMatcher.ShowRateUsPopup);
    }

    /// <summary>
    /// Skips the entity if the flag was already lowered before this system ran.
    /// </summary>
    protected override bool Filter(UiEntity entity) {
        return entity.flagShowRateUsPopup;
    }

    protected override void Execute(List<UiEntity> entities) {
        _contexts.ui.flagShowRateUsPopup = false;
    }
}
