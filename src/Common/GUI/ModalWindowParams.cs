using System;
using UnityEngine;

namespace Zalvevex.Common.GUI
{
	/// <summary>
	/// What a ModalWindow shows. The Set methods change this instance and return it, so Default
	/// hands out a new instance each time.
	/// </summary>
	public class ModalWindowParams
	{
		public string Header { get; set; }
		public string Content { get; set; }
		// Alignment of the modal panel's content, e.g. MiddleCenter (ModalWindowPosition.Middle).
		public TextAnchor Position { get; set; } = TextAnchor.MiddleCenter;
		public bool CloseEnable { get; set; } = true;
		public Sprite IconImage { get; set; }
		public float ImageScale { get; set; } = 1f;
		// Zero keeps the layout's own font size.
		public float ContentFontSize { get; set; }
		// Whether the game behind the modal should pause (PauseManager has no way to set it yet).
		public bool Pause { get; set; } = true;
		// Keeps the top menu as the panel below had it.
		public bool TopMenuEnabled { get; set; }
		public Action OnClosed { get; set; }

		public static ModalWindowParams Default
		{
			get { return new ModalWindowParams(); }
		}

		public ModalWindowParams SetHeader(string header)
		{
			Header = header;
			return this;
		}

		public ModalWindowParams SetContent(string content)
		{
			Content = content;
			return this;
		}

		public ModalWindowParams SetContentFontSize(float size)
		{
			ContentFontSize = size;
			return this;
		}

		public ModalWindowParams SetIcon(Sprite icon)
		{
			IconImage = icon;
			return this;
		}

		public ModalWindowParams SetPause(bool pause)
		{
			Pause = pause;
			return this;
		}

		public ModalWindowParams SetCloseEnable(bool closeEnable)
		{
			CloseEnable = closeEnable;
			return this;
		}

		public ModalWindowParams SetOnClose(Action onClosed)
		{
			OnClosed = onClosed;
			return this;
		}
	}
}
