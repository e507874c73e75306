/*
 * Keeps a fixed set of modal windows, all created through the injected factory during Initialize.
 * Windows move between a free pool and an open stack: PushWindow takes one from the pool and
 * reparents its panel under PanelManager.Current, and CloseModal returns it. The static members go
 * through Instance, so the manager must be initialized before they are used.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Zalvevex.Common.GUI
{
	public class ModalManager : Manager<ModalManager>
	{
		[SerializeField]
		public int _maxDepth = 2;

		[Inject]
		private ModalWindow.Factory _modalWindowFactory;

		private List<ModalWindow> _pool;
		private List<ModalWindow> _stack;
		private int _currentIndex;
		private Transform _transform;

		protected override void Initialize()
		{
			base.Initialize();
			_transform = transform;
			_currentIndex = -1;
			_pool = new List<ModalWindow>(_maxDepth);
			_stack = new List<ModalWindow>(_maxDepth);
			for (var i = 0; i < _maxDepth; i++)
			{
				_pool.Add(LoadWindow());
			}
		}

		/// <summary>
		/// Returns null once all _maxDepth windows are in use. With the default of 2, a third push
		/// before any close gets null.
		/// </summary>
		public static ModalWindow PushWindow()
		{
			if (Instance._pool.Count == 0)
			{
				return null;
			}

			var window = Instance._pool[Instance._pool.Count - 1];
			Instance._pool.RemoveAt((Instance._pool.Count - 1));
			Instance._stack.Add(window);
			window.Panel.SwitchParent(PanelManager.Current);
			return window;
		}

		public static void CloseModal(ModalWindow window)
		{
			Instance._stack.Remove(window);
			Instance._pool.Add(window);
		}

		protected ModalWindow LoadWindow()
		{
			var result = _modalWindowFactory.Create();
			// Pooled windows wait under the manager's own transform until pushed. Passing false
			// keeps their local position and scale.
			result.Panel.TransformCached.SetParent(Instance._transform, false);
			return result;
		}

		public static void CloseCurrentModal()
		{
			if (Instance._stack.Count > 0) {
				Instance._stack[Instance._stack.Count - 1].ClosePanel();
			}
		}

		/// <summary>
		/// Walks from the top of the stack down, so the most recent window closes first. Indexing
		/// downward also stays valid if closing removes that window from the stack.
		/// </summary>
		public static void CloseAllModals()
		{
			for(int i = Instance._stack.Count - 1; i >= 0; i--) {
				Instance._stack[i].ClosePanel();
			}
		}
	}
}
