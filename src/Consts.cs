/*
 * Holds shared constants: an asset path, a subscene tag, fade and minimum modal display times, and
 * two text codes.
 */
using UnityEngine;
namespace Zalvevex
{
    public class Consts
    {
        public const string XLS_PATH = "Assets/_Brarerio/XLS/";
        public const string SUBSCSENE_TAG = "SubScene";

        public const float fadeTime = 0.3f;
        public const float minModalDisplayTime = 1.5f;
        public const string TapToContinueCode = "tap_to_continue";
        public const string TapToClaim = "tap_to_claim";

    }

}
