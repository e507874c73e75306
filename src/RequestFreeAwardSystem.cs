/*
 * Handles a free-award claim. When at least one award is available, it spends one, enqueues a
 * reward alert and raises the alert-queue flag for ClearAlertPanelQueueSystem. The request flag is
 * lowered in every case, so a claim made with zero awards is simply dropped.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex
{
	internal class RequestFreeAwardSystem : ReactiveSystem<MetaEntity>
	{
	    private Contexts _contexts;
	    private GameConfig _config;

        public RequestFreeAwardSystem(Contexts contexts, GameConfig gameConfig) : base(contexts.meta)
	    {
	        _contexts = contexts;
	        _config = gameConfig;
	    }

	    protected override ICollector<MetaEntity> GetTrigger(
	        IContext<MetaEntity> context)
	    {
	        return context.CreateCollector(MetaMatcher.RequestFreeAward.Added());
	    }

	    protected override bool Filter(MetaEntity entity)
	    {
	        return entity.flagRequestFreeAward;
	    }

        protected override void Execute(System.Collections.Generic.List<MetaEntity> entities)
		{
		    var freeAwardsCounter = _contexts.meta.freeAwardsCounter.value;

		    if (freeAwardsCounter > 0)
		    {
		        freeAwardsCounter = Mathf.Max(0, freeAwardsCounter - 1);
		        UpdateFreeAwardsValues(freeAwardsCounter);
                
                Manager<AlertManager>.Instance.EnqueueAlert(new AwardsPack("RewardedAward"));
                _contexts.meta.flagAlertQueueDirty = true;
		    }

            Contexts.sharedInstance.meta.flagRequestFreeAward = false;
		}
        
	    void UpdateFreeAwardsValues(int counter)
	    {
	        // Spending from a full counter restarts the timer from now, because
	        // GiveFreeAwardsSystem leaves the added time stale while at the cap, and the next
	        // award could otherwise arrive at once. The check reads the counter before it is
	        // replaced.
	        if (_contexts.meta.freeAwardsCounter.value == _config.freeAwardsConfig.maxNumberOfAwards)
	        {
                _contexts.meta.ReplaceFreeAwardsAddedTime(UnbiasedTime.Instance.Now());
	        }
	        _contexts.meta.ReplaceFreeAwardsCounter(counter);
	    }
	}
}
