/*
 * Shows the scene's blur texture in the sibling RawImage, requesting a fresh render at
 * initialization and on each later enable.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex
{
	[RequireComponent(typeof(RawImage))]
	public class UIBlurTexture : MonoBehaviour
	{
		private RenderBlurTexture _blurScript;
		private bool _initialized;

		private void Start()
		{
			Initialize();
		}

		public void Initialize()
		{
			if (_initialized)
			{
				return;
			}

			RawImage image = GetComponent<RawImage>();
			_blurScript = FindObjectOfType<RenderBlurTexture>();
			_blurScript.Render();
			image.texture = _blurScript.Texture;
			_initialized = true;
		}

		private void OnEnable()
		{
			// Until Initialize has found the blur component, enabling does nothing.
			if (_blurScript == null)
			{
				return;
			}

			_blurScript.Render();
		}
	}
}
