/*
 * An appearance asset for clothing that has separate male and female meshes. Its serialized
 * category picks the avatar mesh slot. GetElements loads the full main texture, and GetUIElement
 * loads the path from GetMiniPath instead. The mesh is chosen from AppearanceManager.IsMale at
 * call time, so it follows whichever body was last equipped.
 */
using System.Collections.Generic;
using Zalvevex.Common;
using Zalvevex.Common.PropertyDrawers;
using UnityEngine;

namespace Zalvevex
{
    public class ClothAsset : AppearanceAsset
    {
        [Resource(typeof(Mesh))] [SerializeField] protected string _maleMesh;
        [SerializeField] [Resource(typeof(Mesh))] protected string _femaleMesh;
        [SerializeField] [HideInInspector] protected AssetCategory _category;

        public override AssetCategory Category
        {
            get { return _category; }
        }

        public override void GetElements(List<AvatarElement> elements)
        {
            // The direct casts throw InvalidCastException if a path loads something other than a
            // Texture2D.
            elements.Add(new AvatarElement
            {
	            mesh = ResourcesManager.LoadMesh(Manager<AppearanceManager>.Instance.IsMale ? _maleMesh : _femaleMesh),
                slot = Slot,
                mainTexture = (Texture2D) ResourcesManager.Load(_mainTexture),
                rampTexture = (Texture2D) ResourcesManager.Load(_mainTextureRamp),
                rimTexture = (Texture2D) ResourcesManager.Load(RimTextureResource)
            });
        }

        public override AvatarElement GetUIElement()
        {
            return new AvatarElement
            {
	            mesh = ResourcesManager.LoadMesh(Manager<AppearanceManager>.Instance.IsMale ? _maleMesh : _femaleMesh),
                slot = Slot,
                mainTexture = (Texture2D) ResourcesManager.Load(GetMiniPath(_mainTexture)),
                rampTexture = (Texture2D) ResourcesManager.Load(_mainTextureRamp),
                rimTexture = (Texture2D) ResourcesManager.Load(RimTextureResource)
            };
        }

        protected AvatarMeshSlot Slot
        {
            get
            {
                // Feet, Legs and Torso map to the slots of the same name, and every other category
                // maps to the Body slot.
                switch (Category)
                {
                    case AssetCategory.Feet:
                        return AvatarMeshSlot.Feet;
                    case AssetCategory.Legs:
                        return AvatarMeshSlot.Legs;
                    case AssetCategory.Torso:
                        return AvatarMeshSlot.Torso;
                    default:
                        return AvatarMeshSlot.Body;
                }
            }
        }

        public string MaleMeshResourceStr => _maleMesh;
        public string FemaleMeshResourceStr => _femaleMesh;
    }
}
