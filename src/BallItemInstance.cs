/*
 * Controls the scene ball's visuals. It tracks the equipped BallAsset, applies its texture and
 * mesh, and fades the ball by swapping between two shaders and tweening "_Alpha". Init starts
 * every injected asset, sorts the list by unlock level, equips the saved ball and hooks the
 * storage load and save events; OnGameRestart unhooks them. The material's current shader doubles
 * as the fade state: transparent means faded out or fading in, and default means visible.
 */
using System.Collections.Generic;
using DG.Tweening;
using Zalvevex.Common;
using UnityEngine;
using Zenject;

namespace Zalvevex
{
    public class BallItemInstance : BaseInitializable, IGameRestart
    {
        [SerializeField] protected Transform _graphicsContainer;
        [SerializeField] protected BallAsset _defaultBall;
        [SerializeField] protected Shader _transparentShader;
        [SerializeField] protected Shader _defaultShader;
        [SerializeField] protected Projector _blobShadow;

        const string saveKey = "tbs.ball.equipped";

        private BallAsset _equippedBall;
        private Material _ballMaterial;
        private MeshRenderer _renderer;
        private MeshFilter _meshFilter;
        private List<BallAsset> _config;
        private Tween _blobTween;

        protected override void Awake()
        {
            base.Awake();
            _renderer = _graphicsContainer.GetComponentInChildren<MeshRenderer>();
            _ballMaterial = _renderer.material;
            _meshFilter = _graphicsContainer.GetComponentInChildren<MeshFilter>();
            // Animates the shadow size from its current value to 0 in 0.15s. Auto-kill is off and
            // the tween is paused, so FadeOut can restart it and FadeIn can play it backwards to
            // restore the size.
            _blobTween = DOTween.To(() => _blobShadow.orthographicSize, x => _blobShadow.orthographicSize = x, 0,
                0.15f).SetAutoKill(false).Pause();
        }

        [Inject]
        private void Inject(List<BallAsset> balls)
        {
            _config = balls;
        }

        public override void Init()
        {
            foreach (var potential in _config)
            {
                potential.Init();
            }

            // Sorts the injected list in place, so Config returns it ordered by ascending
            // UnlocksAtLevel.
            _config.Sort((x, y) => x.UnlocksAtLevel.CompareTo(y.UnlocksAtLevel));

            Load();
            PersistentStorage.Loaded.Add(Load);
            PersistentStorage.Saving.Add(Save);
        }

        public void OnGameRestart()
        {
            PersistentStorage.Loaded.Remove(Load);
            PersistentStorage.Saving.Remove(Save);
        }

        public BallAsset EquippedBall => _equippedBall;

        public void FadeOut()
        {
            // A transparent shader means a fade-out already ran, so a second call is ignored.
            if (_ballMaterial.shader == _transparentShader)
            {
                return;
            }

            ChangeShader(true);
            
            // Alpha goes to 0 over 0.35s, and then the renderer is disabled.
            _ballMaterial.DOFloat(0, "_Alpha", 0.35f).OnComplete(() => _renderer.enabled = false);

            _blobTween.Restart();
        }

        public void FadeIn()
        {    
            // An already visible ball only gets reset, with no tween.
            if (_ballMaterial.shader == _defaultShader)
            {
                BallController.Instance.Reset();
                return;
            }
            
            // Starts after 0.3s and lasts 0.35s. At start it resets the ball, shows it and grows
            // the shadow back; the opaque shader returns only when alpha reaches 1.
            _ballMaterial.DOFloat(1, "_Alpha", 0.35f).SetDelay(0.3f).OnStart(() =>
            {
                BallController.Instance.Reset();
                _renderer.enabled = true;
                _blobTween.PlayBackwards();
            }).OnComplete(() => ChangeShader(false));
        }

        public void ChangeShader(bool transparent)
        {
            if (transparent)
            {
                _ballMaterial.shader = _transparentShader;
            }
            else
            {
                _ballMaterial.shader = _defaultShader;
            }
        }

        public Transform GraphicsTransform => _graphicsContainer;
        
        public List<BallAsset> Config => _config;

        void Save()
        {
            PersistentStorage.SetString(saveKey, _equippedBall.Id);
        }

        void Load()
        {
	        var ballId = PersistentStorage.GetString(saveKey);
            // An empty key selects the default ball; an unknown id makes Find return null, and
            // that case, like an unowned ball, also falls back to the default.
            var equippedBall = string.IsNullOrEmpty(ballId) ? _defaultBall : _config.Find(b => b.Id == ballId);
            if (equippedBall != null && equippedBall.IsOwned)
            {
	            EquipBall(equippedBall);
            }
            else
            {
	            EquipBall(_defaultBall);
            }
        }

        public void EquipBall(BallAsset newBall)
        {
            // Awake has not yet cached the filter, so nothing can be applied.
            if (_meshFilter == null)
            {
                return;
            }

            // Re-equipping the same ball skips reloading and leaves its buffs as they are.
            if (_equippedBall == newBall)
            {
                return;
            }

            if (_equippedBall != null)
            {
                // Releases the previous ball's texture and turns off its buffs before the new ball
                // is applied.
                ResourcesManager.Unload(_equippedBall.MainTexturePath);
                _equippedBall.SetEquipped(false);
            }

            _ballMaterial.mainTexture = (Texture2D) ResourcesManager.Load(newBall.MainTexturePath);
            _meshFilter.sharedMesh = ResourcesManager.LoadMesh(newBall.MeshPath);

            newBall.SetEquipped(true);
            _equippedBall = newBall;
        }
    }
}
