using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zalvevex.Common.GUI
{
	/// <summary>
	/// A screen owned by a PanelManager. Open replaces the manager's panels, Push opens on top and
	/// Pop returns to the panel below. Without a manager the panel only shows and hides itself.
	/// </summary>
	public class Panel : MonoBehaviour, IPanelView
	{
		[SerializeField]
		protected List<string> _tags = new List<string>();

		protected bool _initialized;

		private PanelManager _manager;
		private Transform _transform;
		private GameObject _gameObject;
		private bool _isOpen;

		public event Action Opened = () => {};
		public event Action Closed = () => {};

		public PanelManager Manager
		{
			get { return _manager; }
		}

		public Transform TransformCached
		{
			get
			{
				if (_transform == null)
					_transform = transform;
				return _transform;
			}
		}

		internal List<string> Tags
		{
			get { return _tags; }
			set { _tags = value; }
		}

		protected virtual void Awake()
		{
			Init();
		}

		/// <summary>
		/// Guarded, so it runs once whether Awake or Initialize comes first.
		/// </summary>
		protected virtual void Init()
		{
			if (_initialized)
				return;
			_initialized = true;
			_transform = transform;
			_gameObject = gameObject;
		}

		public virtual void Initialize(PanelManager manager)
		{
			Init();
			_manager = manager;
		}

		/// <summary>
		/// Moves the panel under another manager, as modal windows do when they are pushed.
		/// </summary>
		public void SwitchParent(PanelManager manager)
		{
			_manager = manager;
			if (manager != null)
				TransformCached.SetParent(manager.transform, false);
		}

		public bool HasTag(string tag)
		{
			return _tags != null && _tags.Contains(tag);
		}

		public virtual void Open()
		{
			if (_manager != null)
				_manager.Open(this);
			else
				ShowPanel();
		}

		public virtual void Close()
		{
			if (_manager != null)
				_manager.Remove(this);
			else
				HidePanel();
		}

		public void Push()
		{
			if (_manager != null)
				_manager.Push(this);
			else
				ShowPanel();
		}

		public void Pop()
		{
			if (_manager != null)
				_manager.Remove(this);
			else
				HidePanel();
		}

		public virtual void OnOpen()
		{
		}

		public virtual void OnClose()
		{
		}

		/// <summary>
		/// Called by the manager; a panel that is already open is only brought to the front.
		/// </summary>
		internal void ShowPanel()
		{
			Init();
			TransformCached.SetAsLastSibling();
			if (_isOpen && _gameObject.activeSelf)
				return;
			_isOpen = true;
			_gameObject.SetActive(true);
			Opened();
			OnOpen();
		}

		internal void HidePanel()
		{
			Init();
			if (!_isOpen && !_gameObject.activeSelf)
				return;
			_isOpen = false;
			_gameObject.SetActive(false);
			Closed();
			OnClose();
		}
	}
}
