using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex
{
    /// <summary>
    /// Base class for items which can be bought once
    /// </summary>
    public abstract class DurableItem : Item, IGameRestart
    {
        #region Variables

        private bool _isOwned;
        #endregion

        #region Lifecycle

        /// <summary>
        /// Initializes DurableItem
        /// </summary>
        public virtual void Initialize()
        {
            // Loads before subscribing, so the saved state is in place before any save.
            LoadState();
            PersistentStorage.Saving.Add(SaveState);
            PersistentStorage.Loaded.Add(LoadState);
            // Signs itself up for restart, where all three subscriptions are removed.
            GameRestartService.GameRestart.Add(OnGameRestart);
        }

        public void OnGameRestart()
        {
            PersistentStorage.Saving.Remove(SaveState);
            PersistentStorage.Loaded.Remove(LoadState);
            GameRestartService.GameRestart.Remove(OnGameRestart);
        }

        #endregion

        #region Public

        /// <summary>
        /// Explicitly set owner state
        /// </summary>
        /// <param name="isOwned">Is owned</param>
        public void SetOwned(bool isOwned = true)
        {
            _isOwned = isOwned;
        }

        #endregion

        #region Item Impl

        /// <summary>
        /// Whether this item has been bought
        /// </summary>
        public bool IsOwned
        {
            get
            {
                return _isOwned;
            }
        }

        /// <summary>
        /// Buy override - sets item's ownership status to true
        /// </summary>
        /// <returns>Success</returns>
        public override bool Buy()
        {
            // Ownership changes only when the currency purchase went through.
            if (base.Buy())
            {
                SetOwned(true);
                return true;
            }
            return false;
        }
        #endregion

        #region Persistently

        /// <summary>
        /// Id used for persistent storage
        /// </summary>
        protected string PersistanceId
        {
            get
            {
                // Storage key, for example tbs.item. followed by the item id.
                return "tbs.item." + ItemId;
            }
        }

        /// <summary>
        /// Saves state to persistent storage
        /// </summary>
        protected virtual void SaveState()
        {
            // Only true is ever written, so setting ownership to false is never saved and a stored
            // true stays.
            if (_isOwned)
            {
                PersistentStorage.SetBool(PersistanceId, _isOwned);
            }
        }

        /// <summary>
        /// LOads state from persistent storage
        /// </summary>
        protected virtual void LoadState()
        {
            // A missing key loads as not owned.
            _isOwned = PersistentStorage.GetBool(PersistanceId);
        }
        #endregion
    }
}
