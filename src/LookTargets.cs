/*
 * Exposes sky, ground and side transforms through a static instance set in Awake, so the last
 * instance to wake replaces any earlier one.
 */
using UnityEngine;

namespace Zalvevex
{
    public class LookTargets : MonoBehaviour
    {
        public Transform sky;
        public Transform ground;
        public Transform side;

        private static LookTargets _instance;

        private void Awake()
        {
            _instance = this;
        }

        public static LookTargets Instance
        {
            get { return _instance; }
        }

    }
}
