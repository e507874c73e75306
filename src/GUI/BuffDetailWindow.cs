/*
 * Shows a ball's buffs as a row of icons drawn from a pool that starts with the serialized
 * prototype and grows by cloning it. Opening and closing use an attached Panel's Push and Pop when
 * one is present, and otherwise activate or deactivate the object. In detailed mode, the header
 * shows the ball's localized name and the icons show descriptions.
 */
using System.Collections.Generic;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using TMPro;
using UnityEngine;

namespace Zalvevex.GUI
{
	public class BuffDetailWindow : MonoBehaviour
	{
		[SerializeField]
		protected BuffIcon _buffIconPrototype;

		[SerializeField]
		protected TextMeshProUGUI _header;

		[SerializeField]
		protected bool _detailed;

		private List<BuffIcon> _buffIcons;
		private GameObject _gameObject;
		private bool _initialized;
		private Panel _panel;

		private void Awake ()
		{
			if (!_initialized)
			{
				Initialize();
			}
		}

		/// <summary>
		/// Idempotent, so Show can run before Awake has. The prototype becomes pool entry 0 and
		/// starts hidden.
		/// </summary>
		private void Initialize ()
		{
			if (_initialized)
			{
				return;
			}

			_initialized = true;
			_buffIcons = new List<BuffIcon>();
			_buffIcons.Add(_buffIconPrototype);
			_buffIconPrototype.Hide();
			_gameObject = gameObject;
			_panel = GetComponent<Panel>();

			if (_header != null)
			{
				_header.enabled = _detailed;
			}
		}

		public void Show (BallAsset ball)
		{
			Initialize();
			// A ball with no buffs closes the window instead of showing an empty one.
			if (ball.Buffs.Count > 0)
			{
				if (_panel != null)
				{
					_panel.Push();
				}
				else
				{
					_gameObject.SetActive(true);
				}

				DisplayBuffs(ball);

				if (_detailed)
				{
					_header.text = ball.LocalizedName;
				}
			}
			else
			{
				Hide();
			}
		}

		public void Hide ()
		{
			foreach (var icon in _buffIcons)
			{
				icon.Hide();
			}

			if (_panel != null)
			{
				_panel.Pop();
			}
			else
			{
				_gameObject.SetActive(false);
			}
		}

		protected void DisplayBuffs (BallAsset ball)
		{
			// The pool only grows. With 1 icon and 3 buffs, two clones are made under the
			// prototype's parent, keeping local layout values; a later ball with 1 buff hides
			// icons 1 and 2.
			for (int i = _buffIcons.Count; i < ball.Buffs.Count; ++i)
			{
				var newIconGO = Instantiate(_buffIconPrototype.gameObject);
				newIconGO.transform.SetParent(_buffIconPrototype.transform.parent, false);
				_buffIcons.Add(newIconGO.GetComponent<BuffIcon>());
			}

			for (int i = 0; i < _buffIcons.Count; ++i)
			{
				if (i < ball.Buffs.Count)
				{
					_buffIcons[i].Show(ball.Buffs[i], _detailed);
				}
				else
				{
					_buffIcons[i].Hide();
				}
			}
		}
	}
}
