/*
 * Calls SoundsService.Unmmute whenever the meta AdEndData component is added or replaced. It calls
 * it once per pass, however many entities were collected.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex.Ads
{
    public class UnmuteMusicSystem : ReactiveSystem<MetaEntity>
    {
        [Inject]
        private SoundsService _soundsService;
        
        public UnmuteMusicSystem(Contexts contexts) : base(contexts.meta)
        {
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.AdEndData);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasAdEndData;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            _soundsService.Unmmute();
        }
    }
}
