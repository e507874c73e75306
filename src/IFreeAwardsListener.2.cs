using System;

namespace Zalvevex
{
    /// <summary>
    /// Counter and added time arrive through separate callbacks, so a listener may see one change
    /// before the other.
    /// </summary>
    public interface IFreeAwardsListener
    {
        void FreeAwardsCounterUpdated(int count);
        void FreeAwardsAddedTimeUpdated(DateTime addedTime);
    }
}
