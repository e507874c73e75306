namespace Zalvevex.Common
{
    /// <summary>
    /// Texture property names of the character and card shaders.
    /// </summary>
    public static class ShaderParams
    {
        public const string mainTexture = "_MainTex";
        public const string rampTexture = "_Ramp";
        public const string rimTexture = "_RimRamp";
    }
}
