using UnityEngine;

namespace Zalvevex
{
    public static class TransformExtensions
    {
        /// <summary>
        /// The first descendant with the name, searched depth-first; null when there is none.
        /// </summary>
        public static Transform FindRecursive(this Transform parent, string name)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }

                Transform found = child.FindRecursive(name);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
    }
}
