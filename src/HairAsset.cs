/*
 * A hair appearance asset whose mesh is chosen from AppearanceManager.IsMale. Each gender's mesh
 * falls back to the other one when it is empty, so a single mesh can serve both genders.
 * GetElements loads the full main texture and GetUIElement the mini path; both use the Hair slot.
 */
using System.Collections.Generic;
using Zalvevex.Common;
using Zalvevex.Common.PropertyDrawers;
using UnityEngine;
using UnityEngine.Serialization;

namespace Zalvevex
{
    public class HairAsset : AppearanceAsset
    {
        /// <summary>
        /// FormerlySerializedAs lets data saved under the old field name "_mesh" load into
        /// _maleMesh.
        /// </summary>
        [Resource(typeof(Mesh))]
        [FormerlySerializedAs("_mesh")]
        public string _maleMesh;
        
        [Resource(typeof(Mesh))]
        public string _femaleMesh;
        
        public override AssetCategory Category
        {
            get { return AssetCategory.Hair; }
        }

        public override void GetElements(List<AvatarElement> elements)
        {
            elements.Add(new AvatarElement
            {
	            mesh = ResourcesManager.LoadMesh(Manager<AppearanceManager>.Instance.IsMale ? MaleMeshResurceStr : FemaleMeshResourceStr),
                slot = AvatarMeshSlot.Hair,
                mainTexture = (Texture2D) ResourcesManager.Load(_mainTexture),
                rampTexture = (Texture2D) ResourcesManager.Load(_mainTextureRamp),
                rimTexture = (Texture2D) ResourcesManager.Load(RimTextureResource)
            });
        }
        
        public override AvatarElement GetUIElement()
        {
            return new AvatarElement
            {
	            mesh = ResourcesManager.LoadMesh(Manager<AppearanceManager>.Instance.IsMale ? MaleMeshResurceStr : FemaleMeshResourceStr),
                slot = AvatarMeshSlot.Hair,
                mainTexture = (Texture2D) ResourcesManager.Load(GetMiniPath(_mainTexture)),
                rampTexture = (Texture2D) ResourcesManager.Load(_mainTextureRamp),
                rimTexture = (Texture2D) ResourcesManager.Load(RimTextureResource)
            };
        }

        /// <summary>
        /// If only _femaleMesh is set, both properties return it; likewise for _maleMesh alone.
        /// </summary>
        public string MaleMeshResurceStr => !string.IsNullOrEmpty(_maleMesh) ? _maleMesh : _femaleMesh;
        
        public string FemaleMeshResourceStr => !string.IsNullOrEmpty(_femaleMesh) ? _femaleMesh : _maleMesh;
    }
}
