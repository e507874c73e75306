/*
 * Base asset for one avatar appearance piece. It holds texture resource paths and a gender, and
 * each subclass supplies its category and render elements. Init must run before any store member
 * is used, because it creates the durable store item that price, ownership, buying, Id and
 * localized name all read. FitsSlot and FitsSex let callers decide which assets a renderer can
 * draw and which suit the current sex.
 */
using System.Collections.Generic;
using System.IO;
using Zalvevex.Common.PropertyDrawers;
using UnityEngine;

namespace Zalvevex
{
    public abstract class AppearanceAsset : ScriptableObject
    {
        #region Inspector Variables

        public enum AssetCategory
        {
            Body,
            Hair,
            Feet,
            Legs,
            Torso
        }

        public abstract AssetCategory Category { get; }
        public enum Gender
        {
            Male,
            Female,
            Unisex
        }

        [SerializeField, Resource(typeof(Texture2D))]
        protected string _mainTexture;

        [Resource(typeof(Texture2D))] [SerializeField] 
        protected string _mainTextureRamp;

        [SerializeField] [Resource(typeof(Texture2D))]
        protected string _rimTexture;

        [SerializeField] protected Gender _gender = Gender.Unisex;

        #endregion


        public const string DefaultRim = "Ramps/RimRamp";

        private GenericDurableItem _item;
        /// <summary>
        /// Subclasses append their render elements to the given list;
        /// AppearanceManager.UpdateAvatar calls this with the renderer's element list as the
        /// target.
        /// </summary>
        public abstract void GetElements(List<AvatarElement> elements);

        #region UI

        public virtual AvatarElement GetUIElement()
        {
            return default(AvatarElement);
        }

        #endregion
        public bool FitsSlot(AvatarMeshSlot meshSlot)
        {
            // The Eyes slot accepts Body assets, so a body asset can render into both the Body and
            // Eyes submeshes; any other slot value fits nothing.
            switch (meshSlot)
            {
                case AvatarMeshSlot.Body:
                    return Category == AssetCategory.Body;
                case AvatarMeshSlot.Eyes:
                    return Category == AssetCategory.Body;
                case AvatarMeshSlot.Feet:
                    return Category == AssetCategory.Feet;
                case AvatarMeshSlot.Hair:
                    return Category == AssetCategory.Hair;
                case AvatarMeshSlot.Legs:
                    return Category == AssetCategory.Legs;
                case AvatarMeshSlot.Torso:
                    return Category == AssetCategory.Torso;
                default:
                    return false;
            }
        }

        public virtual void Init()
        {
            // The store id is the category and the asset name joined by a dot, e.g. Hair and Bob
            // give "Hair.Bob"; AppearanceConfig.GetItemById relies on this dot.
            _item = new GenericDurableItem(Category.ToString() + "." + name);
        }

        public virtual void GetMainTexturePaths(List<string> paths)
        {
            // Adds the raw field, which may be null or empty; the rim variant below substitutes
            // the default instead.
            paths.Add(_mainTexture);
        }

        public virtual void GetRampTexturePaths(List<string> paths)
        {
            paths.Add(_mainTextureRamp);
        }

        public virtual void GetRimTexturePaths(List<string> paths)
        {
            paths.Add(RimTextureResource);
        }

        public string MainTextureResource
        {
            get { return _mainTexture; }
        }

        public string RampTextureResource
        {
            get { return _mainTextureRamp; }
        }

        public string RimTextureResource
        {
            get
            {
                // A null or empty rim path falls back to the DefaultRim resource.
                return !string.IsNullOrEmpty(_rimTexture) ? _rimTexture : DefaultRim;
            }
        }

        public virtual Gender GenderType
        {
            get { return _gender; }
        }

        public bool FitsSex(bool isMale)
        {
            // Unisex fits either sex. Otherwise the asset fits when its being Male matches isMale,
            // so a Female asset fits only when isMale is false.
            return isMale == (GenderType == Gender.Male) || GenderType == Gender.Unisex;
        }



        #region Store

        public int SortingBucket
        {
            get { return PriceConfig.GetSortingBucket(_item); }
        }

        public Price Price
        {
            get { return _item.GetPrice(); }
        }

        public bool Buy()
        {
            return _item.Buy();
        }

        public bool IsOwned
        {
            get { return _item.IsOwned; }
        }

        public void SetOwned()
        {
            _item.SetOwned(true);
        }

        public string Id
        {
            get { return _item.ItemId; }
        }

        public string LocalizedName
        {
            get { return _item.LocalizedName; }
        }

        #endregion

        /// <summary>
        /// Inserts a mini folder before the file name, e.g. "Hair/short" becomes "Hair/mini/short".
        /// </summary>
        public static string GetMiniPath(string resourcePath)
        {
            return Path.GetDirectoryName(resourcePath) + "/mini/" + Path.GetFileName(resourcePath);
        }
    }
}
