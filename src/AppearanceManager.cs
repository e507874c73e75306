/*
 * Keeps the list of equipped appearance assets, at most one per category, and persists their ids
 * through PersistentStorage. Init loads the config, restores and validates the saved selection,
 * then hooks the save and load events; OnGameRestart unhooks them. Equipping raises the static
 * ItemEquipped event. Avatar renderers use it to flag themselves dirty and later call
 * UpdateAvatar, which unloads textures no longer needed and rebuilds the renderer's elements and
 * mesh. Missing, unowned or incomplete selections are repaired from owned items or from the
 * default boy set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex
{
    public class AppearanceManager : Manager<AppearanceManager>, IGameRestart
    {
        #region Singleton stuff
        private bool _isMale = true;
        public AppearanceConfig Config
        {
            get { return _config; }
        }

        public bool IsMale
        {
            get { return _isMale; }
            set
            {
                var isMale = _isMale;
                _isMale = value;
                // SexChanged fires only when the value actually changes, not on every assignment.
                if (isMale != value)
                {
                    SexChanged.Invoke();
                }
            }
        }
        #endregion Singleton stuff

        private const string SAVE_KEY = "tbs.appearance.equipped";



        private Dictionary<string, Mesh> _meshInstances;

        private List<AppearanceAsset> _equippedItems;
        private AppearanceConfig _config;

        public static event Action<AppearanceAsset> ItemEquipped = a => { };
        public static event Action SexChanged = () => { };

        public List<AppearanceAsset> EquippedItems
        {
            get { return _equippedItems; }
        }

        public AppearanceAsset EquippedItem(AppearanceAsset.AssetCategory category)
        {
            return _equippedItems.Find((i) => i.Category == category);
        }

        public AppearanceAsset GetItemByName(string aName)
        {
            return _config.Items.Find(i => i.name == aName);
        }

        public void UpdateAvatar(AvatarRenderer renderer)
        {
            //Unload no longer used assets
            var textures = new List<string>(_equippedItems.Count + 1);
            for (var i = 0; i < _equippedItems.Count; ++i)
            {
                _equippedItems[i].GetMainTexturePaths(textures);
            }
            // Collects texture paths the renderer currently shows that no equipped item uses. The
            // query is lazy and reads renderer.Elements, so it must be enumerated before that list
            // is cleared below.
            var olds = renderer.Elements.Select((element) => ResourcesManager.GetPath(element.mainTexture))
                .Where((texturePath) => !string.IsNullOrEmpty(texturePath) && !textures.Contains(texturePath));
            foreach (var texturePath in olds)
            {
                ResourcesManager.Unload(texturePath);
            }
            //Update elements
            renderer.Elements.Clear();

            for (var i = 0; i < _equippedItems.Count; ++i)
            {
                // Items for slots that have no submesh on this renderer are skipped.
                if (renderer.CanRender(_equippedItems[i]))
                {
                    _equippedItems[i].GetElements(renderer.Elements);
                }
            }

            renderer.BakeMesh();
        }

        public void Equip(AppearanceAsset item)
        {
            // Removing the same category first keeps a single item per category.
            _equippedItems.RemoveAll((e) => e.Category == item.Category);
            _equippedItems.Add(item);
            ItemEquipped(item);
        }

        public void Equip(string itemId)
        {
            Equip(Config.GetItemById(itemId));
        }


        public void Init()
        {
            _config = Resources.Load<AppearanceConfig>("AppearanceConfig");
            // Assets are initialized before HandleLoad so that ownership checks during validation
            // have their store items.
            _config.Initialize();
            HandleLoad();
            PersistentStorage.Saving.Add(HandleSave);
            PersistentStorage.Loaded.Add(HandleLoad);


        }

        public void OnGameRestart()
        {
            PersistentStorage.Saving.Remove(HandleSave);
            PersistentStorage.Loaded.Remove(HandleLoad);
        }

        private void HandleLoad()
        {
            LoadEquippedItems();
            ValidateEquippedItems();
        }

        private void HandleSave()
        {
            PersistentStorage.SetStringList(SAVE_KEY, _equippedItems.Select(i => i.Id).ToList());
        }

        #region Persistance utils

        protected void LoadEquippedItems()
        {
            // Starts empty on every load. A missing key, a null list or unknown ids simply leave
            // items out, and ValidateEquippedItems fills the gaps.
            _equippedItems = new List<AppearanceAsset>();

            if (!PersistentStorage.HasKey(SAVE_KEY))
            {
                return;
            }

            var items = PersistentStorage.GetStringList(SAVE_KEY);

            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                var clothingItem = Config.GetItemById(item);
                if (clothingItem != null)
                {
                    Equip(clothingItem);
                }
            }
        }

        protected void ValidateEquippedItems()
        {
            // FindAll iterates a copy, so Equip can change _equippedItems inside the loop.
            foreach (var item in _equippedItems.FindAll((i) => !i.IsOwned))
            {

                // Takes the first owned item of the same category that suits the current sex.
                // Without one, the whole default boy set is equipped, replacing all of its five
                // pieces.
                var replacement = Config.Items.Find((i) => i.IsOwned && i.Category == item.Category && i.FitsSex(IsMale));
                if (replacement != null)
                {
                    Equip(replacement);
                }
                else
                {
                    Config.DefaultBoy.Equip();
                }

            }
            if (_equippedItems.Count < 1)
            {
                Config.DefaultBoy.Equip();
            }

            // If any category is still empty, the default boy set is equipped once and checking
            // stops, since that set supplies body, torso, legs, feet and hair.
            foreach (AppearanceAsset.AssetCategory category in Enum.GetValues(typeof(AppearanceAsset.AssetCategory)))
            {
                if (_equippedItems.FindIndex((e) => e.Category == category) < 0)
                {
                    Config.DefaultBoy.Equip();
                    return;
                }
            }
        }
        #endregion Persistance utils

    }
}
