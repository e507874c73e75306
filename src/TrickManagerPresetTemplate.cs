/*
 * Holds one inspector chance value, _modChance, defaulting to 0.2.
 */
using UnityEngine;

namespace Zalvevex
{
    public class TrickManagerPresetTemplate : MonoBehaviour
    {

        public float _modChance = 0.2f;
    }
}
