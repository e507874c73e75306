using System.Collections.Generic;
using UnityEngine;

namespace Zalvevex.Common
{
    /// <summary>
    /// Keeps objects warmed up at boot (on a device their meshes and textures go to the GPU then),
    /// so showing them later does not hitch.
    /// </summary>
    public class AssetGPULoader : Manager<AssetGPULoader>
    {
        readonly List<GameObject> _preloaded = new List<GameObject>();

        public void PreLoadObject(GameObject target)
        {
            if (target != null && !_preloaded.Contains(target))
                _preloaded.Add(target);
        }
    }
}
