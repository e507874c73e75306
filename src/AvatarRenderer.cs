/*
 * Builds a single skinned avatar mesh from the elements of equipped appearance assets, with one
 * submesh and one material per configured slot. After setup it subscribes to ItemEquipped. A
 * per-frame coroutine then asks AppearanceManager.UpdateAvatar to refill the element list and call
 * BakeMesh, at most once per frame, whenever a relevant item changed. Bind poses come from a
 * BindPose resource cached at setup and matched to bones by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex
{
    public class AvatarRenderer : MonoBehaviour, IGameRestart
    {
        #region Inspector Variables

        [SerializeField] protected List<SubmeshDefinition> _submeshes;

        #endregion Inspector Variables


        #region Private Properties

        private List<AvatarElement> _elements;
        private SkinnedMeshRenderer _renderer;
        private Transform _transform;
        private Mesh _sharedMesh;

        /// <summary>
        /// Rest-pose worldToLocal matrices from the BindPose resource, keyed by this renderer's
        /// bones; filled by CacheTPose.
        /// </summary>
        private Dictionary<Transform, Matrix4x4> _bindPoseChached;

        private bool _isDirty;

        #endregion Private Properties


        private void Awake()
        {
            // A disabled component skips setup here and runs it from Start once enabled.
            if (!enabled) return;
            _renderer = GetComponent<SkinnedMeshRenderer>();
            _transform = transform;
            // Works on a copy so the source mesh asset stays unchanged.
            _sharedMesh = Instantiate(_renderer.sharedMesh);
            _submeshes.ForEach(delegate(SubmeshDefinition s) { s.Initialize(); });
            _renderer.materials = _submeshes.Select(x => x.MaterialInstance).ToArray();
            _elements = new List<AvatarElement>();
            // Other MeshRenderers under the parent, including those on siblings' children, are
            // disabled so only this skinned mesh shows.
            foreach (var otherRenderer in _transform.parent.GetComponentsInChildren<MeshRenderer>())
            {
                if (otherRenderer != _renderer)
                {
                    otherRenderer.enabled = false;
                }
            }

            CacheTPose();
        }

        private void Start()
        {
            if (_renderer == null) Awake();
            // With duplicate slots the renderer never subscribes or starts rebuilding.
            if (!ValidateDefinition()) return;
            AppearanceManager.ItemEquipped += OnItemEquipped;
            // Items equipped before this starts mark it dirty, so the first frame still builds the
            // avatar.
            _isDirty = AppearanceManager.Instance.EquippedItems != null &&
                      AppearanceManager.Instance.EquippedItems.Count > 0;
            StartCoroutine(DirtyRoutine());
        }

        public void OnGameRestart()
        {
            OnDestroy();
        }

        private void OnDestroy()
        {
            AppearanceManager.ItemEquipped -= OnItemEquipped;
        }

        private IEnumerator DirtyRoutine()
        {
            while (enabled)
            {
                // Waiting a frame before checking merges several equips made in one frame, such as
                // a whole set, into a single rebuild.
                yield return null;
                if (_isDirty)
                {
                    AppearanceManager.Instance.UpdateAvatar(this);
                    _isDirty = false;
                }
            }
        }


        #region Public Interface

        public List<AvatarElement> Elements
        {
            get { return _elements; }
        }

        public bool ValidateDefinition()
        {
            bool ret = true;
            // Any slot listed by more than one submesh makes the definition invalid, e.g. slots
            // Body, Hair, Hair return false.
            foreach (var slot in _submeshes
                .Select((s) => s.slot)
                .GroupBy((x) => x)
                .Where((g) => g.Count() > 1)
                .SelectMany((g) => g)
                .Distinct())
            {
                ret = false;
            }
            return ret;
        }

        public void BakeMesh()
        {
            // With one submesh, the first element's mesh is used directly with no combining. At
            // least one element must exist, and only the main and ramp textures are set.
            if (_submeshes.Count == 1)
            {
                _renderer.sharedMesh = _elements[0].mesh;
                _submeshes[0].MaterialInstance.mainTexture = _elements[0].mainTexture;
                _submeshes[0].MaterialInstance.SetTexture(ShaderParams.rampTexture, _elements[0].rampTexture);
                _renderer.materials = new[] { _submeshes[0].MaterialInstance };
                return;
            }

            var submeshesInstance = new List<CombineInstance>();
            var boneWeights = new List<BoneWeight>();
            var bindPoses = new List<Matrix4x4>();
            var meshesInstance = new List<CombineInstance>();
            var meshesVertexCounts = new List<int>();
            foreach (var submesh in _submeshes)
            {
                // All elements of this slot are merged into the submesh's own mesh, and their bone
                // weights are appended in the same order, so the weights line up with the vertices
                // of the final combined mesh.
                foreach (var element in _elements.Where((e) => e.slot == submesh.slot))
                {
                    var instance = new CombineInstance();
                    instance.mesh = element.mesh;
                    instance.transform = _transform.localToWorldMatrix;
                    meshesInstance.Add(instance);
                    boneWeights.AddRange(element.mesh.boneWeights);
                    meshesVertexCounts.Add(element.mesh.vertexCount);
                }

                submesh.SharedMesh.CombineMeshes(meshesInstance.ToArray());

                var modelInstance = new CombineInstance();
                modelInstance.mesh = submesh.SharedMesh;
                modelInstance.transform = Matrix4x4.identity;
                // Each slot's merged mesh becomes one entry, so the final combine below keeps it
                // as a separate submesh whose index matches the material list.
                submeshesInstance.Add(modelInstance);
                meshesInstance.Clear();
            }
            // Adds one bind pose per renderer bone, in the renderer's bone order.
            foreach (var bone in _renderer.bones)
            {
                // Bind poses come from the cached T-pose rather than the current pose. A bone
                // missing from the cache uses its current pose.
                Matrix4x4 restPose;
                if (!_bindPoseChached.TryGetValue(bone, out restPose)) restPose = bone.worldToLocalMatrix;
                bindPoses.Add(restPose * _transform.worldToLocalMatrix);
            }

            // mergeSubMeshes false keeps one submesh per slot; useMatrices true applies the
            // identity transforms.
            _sharedMesh.CombineMeshes(submeshesInstance.ToArray(), false, true);
            _sharedMesh.bindposes = bindPoses.ToArray();
            _sharedMesh.boneWeights = boneWeights.ToArray();
            _sharedMesh.RecalculateBounds();
            _renderer.sharedMesh = _sharedMesh;

            var mats = new List<Material>();
            foreach (var submesh in _submeshes)
            {
                // The first element with this slot supplies the textures for that submesh's
                // material.
                var element = Elements.Find((e) => submesh.slot == e.slot);
                submesh.MaterialInstance.mainTexture = element.mainTexture;
                submesh.MaterialInstance.SetTexture(ShaderParams.rampTexture, element.rampTexture);
                submesh.MaterialInstance.SetTexture(ShaderParams.rimTexture, element.rimTexture);
                mats.Add(submesh.MaterialInstance);
            }
            _renderer.materials = mats.ToArray();
        }


        public bool CanRender(AvatarElement element)
        {
            return _submeshes.Exists(s => s.slot == element.slot);
        }

        public bool CanRender(AppearanceAsset asset)
        {
            // The asset check goes through FitsSlot, so a body asset also counts as renderable for
            // an Eyes submesh.
            return _submeshes.Exists(s => asset.FitsSlot(s.slot));
        }

        #endregion Public Interface


        [Serializable]
        public class SubmeshDefinition
        {
            [Tooltip("Slots that share the same material and the same texture ")]
            public AvatarMeshSlot slot;

            public Material material;

            [Tooltip("Submeshes with the same tag will share a common texture atlas")]
            public string textureTag;

            #region Private Properties

            /// <summary>
            /// A per-renderer copy of the material, so textures set in BakeMesh do not change the
            /// shared material asset.
            /// </summary>
            public Material MaterialInstance { get; protected set; }
            public Mesh SharedMesh { get; protected set; }

            #endregion Private Properties

            public void Initialize()
            {
                // Must run before MaterialInstance or SharedMesh is used; Awake does this for
                // every submesh.
                MaterialInstance = Instantiate(material);
                SharedMesh = new Mesh();
            }
        }

        private void CacheTPose()
        {
            _bindPoseChached = new Dictionary<Transform, Matrix4x4>();
            var bindPose = Resources.Load<GameObject>("BindPose").transform;
            foreach (var bone in _renderer.bones)
            {
                // Bones are matched by name, and bones absent from the BindPose resource are left
                // out of the cache.
                var restBone = bindPose.FindRecursive(bone.name);
                if (restBone != null)
                {
                    _bindPoseChached[bone] = restBone.worldToLocalMatrix;
                }
            }
        }

        private void OnItemEquipped(AppearanceAsset item)
        {
            if (CanRender(item))
            {
                _isDirty = true;
            }
        }
    }
}
