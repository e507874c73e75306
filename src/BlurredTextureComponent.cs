/*
 * Unique UI component holding the render texture of the current blurred background.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

namespace Zalvevex
{
    [Ui, Unique]
    public class BlurredTextureComponent : IComponent
    {
        public RenderTexture renderTexture;
    }
}
