/*
 * Grants free awards as real time passes. About once a second it compares the unbiased clock with
 * the stored added time. It adds one award per whole period elapsed, up to the cap, and moves the
 * added time forward so that partial progress is kept.
 */
using Entitas;
using UnityEngine;

namespace Zalvevex
{
    public class GiveFreeAwardsSystem : ISystem, IExecuteSystem
    {
        private Contexts _contexts;
        private GameConfig _config;
        private float _updateTime;
        private double _updatePeriod = 1;

        public GiveFreeAwardsSystem(Contexts contexts, GameConfig config)
        {
            _contexts = contexts;
            _config = config;
        }

        public void Execute()
        {
            _updateTime += Time.deltaTime;
            if (_updateTime >= _updatePeriod)
            {
                // Resetting to zero drops any time past the threshold, so frame time only affects
                // how often the check runs.
                _updateTime = 0;
                UpdateCurrentNumberOfAwards();
            }
        }

        void UpdateCurrentNumberOfAwards()
        {
            var numberOfAwards = _contexts.meta.freeAwardsCounter.value;
            var lastTimeAdded = _contexts.meta.freeAwardsAddedTime.value;
            var awardsToBeAdded = CalculateNumberOfAwardsToAdd(numberOfAwards,
                _config.freeAwardsConfig.maxNumberOfAwards, lastTimeAdded);
            if (awardsToBeAdded > 0)
            {
                numberOfAwards += awardsToBeAdded;
                _contexts.meta.ReplaceFreeAwardsCounter(numberOfAwards);
                // Must follow the counter replace, because CalculateUpdatedAddedTime reads the new
                // counter.
                _contexts.meta.ReplaceFreeAwardsAddedTime(CalculateUpdatedAddedTime(awardsToBeAdded));
            }
        }

        int CalculateNumberOfAwardsToAdd(int currentNumberOfRewards, int maxNumberOfRewards, System.DateTime lastTimeAdded)
        {
            var timePassedinSeconds =
                (UnbiasedTime.Instance.Now() - lastTimeAdded).TotalSeconds;
            // Example: period 3600, cap 5, counter 1 and 7500 s elapsed give int(2.08) = 2,
            // limited to 5 - 1 = 4, so 2 awards are added. A clock behind the stored time yields
            // zero or less, which the caller ignores.
            var addedAwards = Mathf.Min((int) (timePassedinSeconds/_config.freeAwardsConfig.periodRequiredToAddOneAward), maxNumberOfRewards - currentNumberOfRewards);
            return addedAwards;
        }

        System.DateTime CalculateUpdatedAddedTime(int addedAwards)
        {
            var result = UnbiasedTime.Instance.Now();
            //if max amount was not reached, calculate updated added time
            if (_contexts.meta.freeAwardsCounter.value < _config.freeAwardsConfig.maxNumberOfAwards)
            {
                // Continuing the example: counter 3 is below cap 5, so the time moves forward by
                // 7200 s, keeping the remaining 300 s toward the next award.
                var timeWasAddedInMs = _config.freeAwardsConfig.periodRequiredToAddOneAward * 1000f * addedAwards;
                result = _contexts.meta.freeAwardsAddedTime.value.Add(System.TimeSpan.FromMilliseconds(timeWasAddedInMs));
            }

            return result;
        }
    }
}
