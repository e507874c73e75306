/*
 * Holds the settings for one modal button. These are the label text and size, the click callback,
 * an optional sprite, whether a click closes the window, and whether the button is interactable.
 */
using System;
using UnityEngine;

namespace Zalvevex.Common.GUI
{
	public struct ButtonSetUp
	{
		/// <summary>
		/// Default is built with an object initializer, so OnClick and CustomSprite stay null. A
		/// parameterless new ButtonSetUp() gives empty text and size 0 instead of these values.
		/// </summary>
		public static readonly
			ButtonSetUp Default = new ButtonSetUp()
			{
				Text = "OK",
				TextSize = 15,
				CloseOnClick = true,
				Interactable = true
			};

		public ButtonSetUp(string text, Action onClick = null, Sprite customSprite = null, bool closeOnClick = true, bool interactable = true, float textSize = 15f)
		{
			Text = text;
			TextSize = textSize;
			OnClick = onClick;
			CustomSprite = customSprite;
			CloseOnClick = closeOnClick;
			Interactable = interactable;
		}

		public string Text { get; set; }
		public float TextSize { get; set; }
		public Action OnClick { get; set; }

		public Sprite CustomSprite { get; set; }

		public bool CloseOnClick { get; set; }
		public bool Interactable { get; set; }
	}
}
