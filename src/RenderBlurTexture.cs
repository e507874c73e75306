/*
 * Renders the main camera into a private blurred texture on request, drawing only the layers in
 * this component's culling mask. Render only sets a flag; LateUpdate then calls DoRender, which
 * also runs whenever the texture's IsCreated reports false.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

namespace Zalvevex
{
	public class RenderBlurTexture : MonoBehaviour
	{
		#region Editor props

		[SerializeField]
		protected int _textureHeight;

		[SerializeField]
		protected LayerMask _cullingMask;

		#endregion

		private BlurOptimized _blurScript;

		private Camera _camera;

		private RenderTexture _targetTexture;

		private bool _renderRequest;

		private bool _initialized;

		private void Awake()
		{
			Init();
		}

		protected void Init()
		{
			if (_initialized)
			{
				return;
			}

			// The width keeps the screen's aspect at the fixed height: a 1920x1080 screen with a
			// height of 270 gives a 480x270 texture with a 16-bit depth buffer.
			_targetTexture = new RenderTexture((int)(Screen.width * ((float)_textureHeight / (float)Screen.height)), _textureHeight, 16, RenderTextureFormat.Default);
			_renderRequest = false;
			_initialized = true;
		}

		private void Start()
		{
			_blurScript = GetComponent<BlurOptimized>();
			_camera = Camera.main;
		}

		[ContextMenu("Do render")]
		public void Render()
		{
			_renderRequest = true;
		}

		public void ClearRenderRequest()
		{
			_renderRequest = false;
		}

		public RenderTexture Texture
		{
			get
			{
				// Init also runs here, so the texture exists even when it is read before Awake.
				Init();
				return _targetTexture;
			}
		}

		private void LateUpdate()
		{
			if (_renderRequest ||
				_targetTexture != null && !_targetTexture.IsCreated())
			{
				DoRender();
			}
		}

		public void DoRender()
		{
			// The camera's mask and target are swapped only for this render and restored before
			// blurring, which reads from and writes to the same texture.
			int mask = _camera.cullingMask;
			_camera.cullingMask = _cullingMask;
			_camera.targetTexture = _targetTexture;
			_camera.Render();
			_camera.targetTexture = null;
			_camera.cullingMask = mask;
			_blurScript.OnRenderImage(_targetTexture, _targetTexture);
			_renderRequest = false;
		}
	}
}
