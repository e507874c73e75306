using System;

namespace Zalvevex
{
    /// <summary>
    /// Receives changes to the free-award count and to the time the last award was added.
    /// Counter and added time arrive through separate callbacks, so a listener may see one change
    /// before the other.
    /// </summary>
    public interface IFreeAwardsListener : IListener
    {
        void FreeAwardsCounterUpdated(int count);

        void FreeAwardsAddedTimeUpdated(DateTime addedTime);
    }
}
