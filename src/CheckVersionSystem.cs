/*
 * Raises the UI flag for the outdated-version popup when the meta CheckVersion marker is added and
 * the stored version info marks the running version as unsupported.
 */
using Entitas;

public class CheckVersionSystem : ReactiveSystem<MetaEntity>
{
    Contexts _contexts;

    public CheckVersionSystem(Contexts contexts) : base(contexts.meta)
    {
        _contexts = contexts;
    }

    protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
    {
        return context.CreateCollector(MetaMatcher.CheckVersion);
    }

    protected override bool Filter(MetaEntity entity)
    {
        return true;
    }

    protected override void Execute(System.Collections.Generic.List<MetaEntity> entities)
    {
        // All three conditions must hold, and a missing VersionInfo component leaves the popup
        // flag untouched.
        if (_contexts.meta.flagCheckVersion && _contexts.meta.hasVersionInfo &&
            !_contexts.meta.versionInfo.isCurrentVersionSupported)
        {
            _contexts.ui.flagShowOutdatedVersionPopup = true;
        }
    }
}
