/*
 * An appearance asset for the body category. It adds an eye mesh and eye textures to the base
 * body, and records the body's gender. Equipping it sets AppearanceManager.IsMale, which clothing
 * and hair assets read when they choose a male or female mesh. Init subscribes to the equip event
 * and to game restart, and the restart handler removes both subscriptions.
 */
using System.Collections.Generic;
using Zalvevex.Common;
using Zalvevex.Common.PropertyDrawers;
using UnityEngine;

namespace Zalvevex
{
    public class BodyAsset : AppearanceAsset
    {
        [Resource(typeof(Texture2D))] [SerializeField] protected string _eyesTexture;
        [Resource(typeof(Texture2D))] [SerializeField] protected string _eyesTextureRamp;
        [Resource(typeof(Texture2D))] [SerializeField] protected string _eyesRimTexture;
        [SerializeField] [Resource(typeof(Mesh))] protected string _bodyMesh;
        [Resource(typeof(Mesh))] [SerializeField] protected string _eyesMesh;
        [SerializeField] protected bool _isMale;

        public override AssetCategory Category
        {
            get { return AssetCategory.Body; }
        }

        public override void Init()
        {
            base.Init();

            // This is a static event, so without the restart handler the subscription would
            // outlive a restart.
            AppearanceManager.ItemEquipped += OnItemEquipped;
            GameRestartService.GameRestart.Add(OnGameRestart);
        }

        private void OnGameRestart()
        {
            AppearanceManager.ItemEquipped -= OnItemEquipped;
            GameRestartService.GameRestart.Remove(OnGameRestart);
        }

        void OnItemEquipped(AppearanceAsset item)
        {
            // Reacts only to its own equip and ignores other items.
            if (item == this)
            {
                Manager<AppearanceManager>.Instance.IsMale = _isMale;
            }
        }
        
        /// <summary>
        /// The base paths come first and the eye texture is appended after them.
        /// </summary>
        public override void GetMainTexturePaths(List<string> paths)
        {
            base.GetMainTexturePaths(paths);
            paths.Add(_eyesTexture);
        }
        
        public override void GetRampTexturePaths(List<string> paths)
        {
            base.GetRampTexturePaths(paths);
            paths.Add(_eyesTextureRamp);
        }
        
        public override Gender GenderType => _isMale ? Gender.Male : Gender.Female;

        /// <summary>
        /// Produces two elements, body then eyes. Each uses "as Texture2D", so a resource of
        /// another type becomes null instead of throwing.
        /// </summary>
        public override void GetElements(List<AvatarElement> elements)
        {
            elements.Add(new AvatarElement
            {
                mesh = ResourcesManager.LoadMesh(_bodyMesh),
                slot = AvatarMeshSlot.Body,
                mainTexture = ResourcesManager.Load(_mainTexture) as Texture2D,
                rampTexture = ResourcesManager.Load(_mainTextureRamp) as Texture2D,
                rimTexture = ResourcesManager.Load(RimTextureResource) as Texture2D
            });
            elements.Add(new AvatarElement
            {
                mesh = ResourcesManager.LoadMesh(_eyesMesh),
                slot = AvatarMeshSlot.Eyes,
                mainTexture = ResourcesManager.Load(_eyesTexture) as Texture2D,
                rampTexture = ResourcesManager.Load(_eyesTextureRamp) as Texture2D,
                rimTexture = ResourcesManager.Load(EyesRimTextureResource) as Texture2D
            });
        }

        /// <summary>
        /// Without an eye rim texture, the inherited DefaultRim path is used.
        /// </summary>
        public string EyesRimTextureResource => !string.IsNullOrEmpty(_eyesRimTexture) ? _eyesRimTexture : DefaultRim;
        
        public bool IsMale => _isMale;
    }
}
