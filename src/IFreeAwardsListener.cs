using System;

namespace Zalvevex
{
    /// <summary>
    /// Receives changes to the free-award count and to the time the last award was added.
    /// </summary>
    public interface IFreeAwardsListener : IListener
    {
        void FreeAwardsCounterUpdated(int count);

        void FreeAwardsAddedTimeUpdated(DateTime addedTime);
    }
}
