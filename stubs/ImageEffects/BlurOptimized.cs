// Stand-in for UnityStandardAssets.ImageEffects.BlurOptimized (Unity's standard assets, not
// available here): nothing is rendered; OnRenderImage copies the source into the destination and
// keeps both.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour
    {
        public RenderTexture LastSource { get; private set; }
        public RenderTexture LastDestination { get; private set; }

        public void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            LastSource = source;
            LastDestination = destination;
            Graphics.Blit(source, destination);
        }
    }
}
