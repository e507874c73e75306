/*
 * Holds serializable inspector data for one trick: its id, its precomputed id hash, its points,
 * the player level it needs and its unlock and centering flags. The card art and localized name
 * are found by building resource and localization keys from the trick id. For an id "Flip", the
 * card is loaded from "Cards/Flip" and the name from key "Header_Flip".
 */
using System;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex
{
    [Serializable]
    public class Trick
    {
        [SerializeField]
        protected string _trickId;

        [SerializeField]
        protected int _trickIdHash;

        [SerializeField]
        protected int _points;

        [SerializeField]
        protected int _playerLevel;

        [SerializeField]
        protected bool _startsUnlocked;

        [SerializeField]
        protected bool _isCentered;

        private const string defaultCard = "Cards/WTF";
        private const string cardBack = "Cards/CardBack";

        public int Points => _points;

        public string CardTextureResource => "Cards/" + TrickId;

        /// <summary>
        /// Each read loads the resource again. A missing card falls back to the default card, and
        /// the cast throws if the loaded object is not a Texture2D.
        /// </summary>
        public Texture2D CardTexture
        {
            get
            {
                UnityEngine.Object card = ResourcesManager.Load(CardTextureResource);
                if (card == null)
                {
                    card = ResourcesManager.Load(defaultCard);
                }

                return (Texture2D) card;
            }
        }

        public static Texture2D CardBack => (Texture2D)ResourcesManager.Load(cardBack);

        public string LocalizedName => LocalizationManager.GetLocalizedText("Header_" + TrickId);
        public string TrickId => _trickId;
        public int TrickHash => _trickIdHash;
        /// <summary>
        /// Gives the same value as TrickId.
        /// </summary>
        public string ItemId => _trickId;
        public bool StartsUnlocked => _startsUnlocked;
        public int RequiredLevel => _playerLevel;

        public bool IsCentered => _isCentered;
    }
}
