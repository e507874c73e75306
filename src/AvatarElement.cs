/*
 * Plain data bundle pairing one mesh slot with a mesh and three textures.
 */
using UnityEngine;

namespace Zalvevex
{
    public struct AvatarElement
    {
        public AvatarMeshSlot slot;
        public Texture2D mainTexture, rampTexture, rimTexture;
        public Mesh mesh;
    }
}
