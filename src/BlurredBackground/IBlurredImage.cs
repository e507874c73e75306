/*
 * Interface that receives a blurred texture to redraw with on Refresh.
 */
using UnityEngine;

namespace Zalvevex.BlurredBackground
{
    public interface IBlurredImage
    {
        void Refresh(Texture blurredTexture);
    }
}
