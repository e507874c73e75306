/*
 * Shows a pooled text alert centred on a given UI parent, and returns itself to the object pool
 * when Complete is called.
 */
using Zalvevex.Common;
using TMPro;
using UnityEngine;

namespace Zalvevex.GUI
{
	public class FloatingAlert : MonoBehaviour
	{
		private TextMeshProUGUI _text;
		private RectTransform _transform;

		private void Awake()
		{
			_text = GetComponent<TextMeshProUGUI>();
			_transform = GetComponent<RectTransform>();
		}

		public void Show(string text, RectTransform parent)
		{
			_text.text = text;
			// Passing false keeps the local layout values, so the alert adopts the parent's space
			// rather than keeping its world position.
			_transform.SetParent(parent, false);
			_transform.anchoredPosition = Vector2.zero;
			gameObject.SetActive(true);
		}

		public void Complete()
		{
			ObjectPoolManager.DestroyPooled(this.gameObject);
		}
	}
}
