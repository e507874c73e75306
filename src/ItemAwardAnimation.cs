/*
 * Splash animation for a single item award. Init casts the award to ItemAward and looks its Id up
 * first as a ball, then as an appearance item. The item found is marked owned and equipped. Its
 * mesh, main texture and two ramp textures are then loaded asynchronously onto _graphics.
 * _category holds "Ball" or the appearance category name, which picks the localized header and
 * description keys and the rotation that StartAnimation plays.
 */
using System;
using TMPro;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex
{

    public class ItemAwardAnimation : SplashAnimation<Award>
    {
        [SerializeField]
        protected TextMeshProUGUI _headerLabel;
        [SerializeField]
        protected TextMeshProUGUI _descriptionLabel;
        [SerializeField]
        protected Transform _graphics;

        private ItemAward _data;
        private string _category;

        public override void Init(Award data)
        {
            base.Init(data);
            _data = (ItemAward)data;
            InitReward();

            // For example, category Feet and id boots1 give the keys "Category_Feet" and
            // "Feet.boots1_name".
            _headerLabel.text = LocalizationManager.GetLocalizedText("Category_" + _category);

            _descriptionLabel.text = LocalizationManager.GetLocalizedText(_category + "." + data.Id + "_name");
        }

        /// <summary>
        /// Balls take priority, so an id that matches both a ball and an appearance item is treated
        /// as a ball. If neither matches, nothing is loaded and _category keeps its previous value.
        /// </summary>
        private void InitReward()
        {
            var ball = BallController.Instance.GetBallByName(_data.Id);

            if (ball !=null)
            {
                InitBall(ball);
                return;
            }

            var appearanceAsset =Manager<AppearanceManager>.Instance.Config.GetItemById(_data.Id, true);

            if (appearanceAsset != null)
            {
                InitCloth(appearanceAsset);
                return;
            }
        }

        private void InitCloth(AppearanceAsset _appearanceAsset)
        {
            _category = _appearanceAsset.Category.ToString();

            AdjustPosition(_appearanceAsset.Category);

            _appearanceAsset.SetOwned();
            Manager<AppearanceManager>.Instance.Equip(_appearanceAsset);

            // Clothing has separate male and female meshes, and the current gender in
            // AppearanceManager picks one. Mesh and main texture are read through a ClothAsset
            // cast, while the ramps come from the base asset.
            ResourcesManager.MeshAllocatorAsync(Manager<AppearanceManager>.Instance.IsMale ? (_appearanceAsset as ClothAsset).MaleMeshResourceStr : (_appearanceAsset as ClothAsset).FemaleMeshResourceStr, MeshLoaded);
            ResourcesManager.LoadAsync((_appearanceAsset as ClothAsset).MainTextureResource, TextureLoaded);
            ResourcesManager.LoadAsync(_appearanceAsset.RampTextureResource, LightRampLoaded);
            ResourcesManager.LoadAsync(_appearanceAsset.RimTextureResource, RimRampLoaded);
        }

        private void InitBall(BallAsset _ballAsset)
        {
            _category = "Ball";

            // Balls sit at the origin; clothing gets its offset from AdjustPosition.
            _graphics.localPosition= Vector3.zero;


            _ballAsset.SetOwned();
            BallController.Instance.Equip(_ballAsset);

            ResourcesManager.LoadAsync(_ballAsset.MeshPath, MeshLoaded);
            ResourcesManager.LoadAsync(_ballAsset.MainTexturePath, TextureLoaded);
            ResourcesManager.LoadAsync("Ramps/BallRamp", LightRampLoaded);
            ResourcesManager.LoadAsync("Ramps/RimRamp", RimRampLoaded);
        }

        /// <summary>
        /// Feet, Legs and Torso get fixed offsets. Body, Hair and any other category leave the
        /// current position unchanged.
        /// </summary>
        private void AdjustPosition(AppearanceAsset.AssetCategory category)
        {
            switch (category)
            {
                case AppearanceAsset.AssetCategory.Body:
                    break;
                case AppearanceAsset.AssetCategory.Feet:
                    _graphics.localPosition= new Vector3(0,0,0.5f);
                    break;
                case AppearanceAsset.AssetCategory.Hair:
                    break;
                case AppearanceAsset.AssetCategory.Legs:
                    _graphics.localPosition = new Vector3(0, -0.35f,0.5f);
                    break;
                case AppearanceAsset.AssetCategory.Torso:
                    _graphics.localPosition = new Vector3(0, -0.75f,0.5f);
                    break;
            }
        }


        /// <summary>
        /// The four load callbacks write to the same MeshFilter and material on _graphics, so they
        /// can complete in any order.
        /// </summary>
        private void MeshLoaded(UnityEngine.Object obj)
        {
            _graphics.GetComponent<MeshFilter>().mesh = (Mesh)obj;
        }

        private void TextureLoaded(UnityEngine.Object obj)
        {
            _graphics.GetComponent<MeshRenderer>().material.mainTexture = (Texture)obj;
        }

        private void RimRampLoaded(UnityEngine.Object obj)
        {
            _graphics.GetComponent<MeshRenderer>().material.SetTexture("_RimRamp", (Texture)obj);
        }
        private void LightRampLoaded(UnityEngine.Object obj)
        {
            // The light ramp goes to the shader's _Ramp property and the rim ramp to _RimRamp.
            _graphics.GetComponent<MeshRenderer>().material.SetTexture("_Ramp", (Texture)obj);
        }

        public override void StartAnimation(Action callback = null)
        {
            // Compares against the literal set in InitBall; any other category uses the item
            // rotation.
            if(_category== "Ball")
                _graphics.GetComponent<ItemAwardTween>().StartBallRotation();
            else
                  _graphics.GetComponent<ItemAwardTween>().StartItemRotation();

            base.StartAnimation(callback);
        }
    }
}
