using UnityEngine;
using UnityEngine.SceneManagement;

namespace Zalvevex.Common
{
    /// <summary>
    /// A scene loaded beside the main one. Root is its root object (the one tagged "SubScene" if
    /// any); SceneObjects is Root's child "SceneObjects", the geometry, or Root itself.
    /// </summary>
    public class SubScene
    {
        const string SceneObjectsName = "SceneObjects";

        public SubScene(Scene scene)
        {
            Scene = scene;
        }

        public Scene Scene { get; private set; }

        public string Name
        {
            get { return Scene.name; }
        }

        public GameObject Root
        {
            get
            {
                GameObject first = null;
                foreach (var go in Scene.GetRootGameObjects())
                {
                    if (go.CompareTag(Consts.SUBSCSENE_TAG))
                        return go;
                    if (first == null)
                        first = go;
                }
                return first;
            }
        }

        public GameObject SceneObjects
        {
            get
            {
                var root = Root;
                if (root == null)
                    return null;
                var child = root.transform.Find(SceneObjectsName);
                return child != null ? child.gameObject : root;
            }
        }
    }
}
