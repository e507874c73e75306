using System;

namespace Zalvevex.Common
{
    /// <summary>
    /// Something shown to the player in turn by AlertManager; Show calls completed when the
    /// player is done with it.
    /// </summary>
    [Serializable]
    public abstract class Alert
    {
        public virtual void Show(Action completed = null)
        {
            if (completed != null)
                completed();
        }
    }
}
