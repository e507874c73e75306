using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zalvevex.Common.GUI
{
	/// <summary>
	/// Keeps a stack of its panels: the top one is CurrentPanel. Only the active manager (the one
	/// of the current game mode) is Current.
	/// </summary>
	public class PanelManager : Base
	{
		[SerializeField]
		protected Panel _firstOpen;

		private static PanelManager _current;
		private readonly List<Panel> _stack = new List<Panel>();
		private bool _panelsInitialized;

		public static event Action<PanelOpenData> PanelOpened = d => {};
		public static event Action CurrentManagerChanged = () => {};

		/// <summary>
		/// Set by callers to ignore input during a transition; cleared when a transition ends.
		/// </summary>
		public static bool TransitionsLocked { get; set; }

		public static PanelManager Current
		{
			get { return _current; }
		}

		public Panel CurrentPanel
		{
			get { return _stack.Count > 0 ? _stack[_stack.Count - 1] : null; }
		}

		public Panel FirstOpen
		{
			get { return _firstOpen; }
		}

		protected override void Start()
		{
			base.Start();
			InitializePanels();
		}

		/// <summary>
		/// Runs after every Awake (from Start or an earlier Activate), so the managers that the
		/// panels use are ready.
		/// </summary>
		private void InitializePanels()
		{
			if (_panelsInitialized)
				return;
			_panelsInitialized = true;
			// Inactive panels are included; a panel that initialized itself for us is skipped.
			foreach (var panel in GetComponentsInChildren<Panel>(true))
			{
				if (panel.Manager != this)
					panel.Initialize(this);
			}
		}

		/// <summary>
		/// Makes this the current manager and opens the first panel when none is open.
		/// </summary>
		public void Activate()
		{
			InitializePanels();
			if (_current != this)
			{
				_current = this;
				CurrentManagerChanged();
			}

			if (CurrentPanel == null && _firstOpen != null)
				_firstOpen.Open();
		}

		public void CloseAllPanels()
		{
			var closed = CurrentPanel;
			HideStack(null);
			if (closed != null)
				RaisePanelOpened(null, closed, false, false);
		}

		/// <summary>
		/// Closes every panel on the stack and opens this one alone.
		/// </summary>
		internal void Open(Panel panel)
		{
			var closed = CurrentPanel;
			HideStack(panel);
			_stack.Add(panel);
			panel.ShowPanel();
			if (closed != panel)
				RaisePanelOpened(panel, closed, false, false);
		}

		/// <summary>
		/// Opens the panel on top; the panels below stay open.
		/// </summary>
		internal void Push(Panel panel)
		{
			if (CurrentPanel == panel)
			{
				panel.ShowPanel();
				return;
			}

			_stack.Remove(panel);
			_stack.Add(panel);
			panel.ShowPanel();
			RaisePanelOpened(panel, null, true, false);
		}

		/// <summary>
		/// Closes the panel; when it was on top the one below becomes current.
		/// </summary>
		internal void Remove(Panel panel)
		{
			var wasCurrent = CurrentPanel == panel;
			_stack.Remove(panel);
			panel.HidePanel();
			if (wasCurrent)
				RaisePanelOpened(CurrentPanel, panel, false, true);
		}

		private void HideStack(Panel keep)
		{
			// Cleared first, so a Closed handler that opens or pops a panel sees the new state.
			var panels = _stack.ToArray();
			_stack.Clear();
			for (int i = panels.Length - 1; i >= 0; i--)
			{
				if (panels[i] != keep)
					panels[i].HidePanel();
			}
		}

		private static void RaisePanelOpened(Panel opened, Panel closed, bool isPush, bool isPop)
		{
			TransitionsLocked = false;
			PanelOpened(new PanelOpenData
			{
				openedPanel = opened,
				closedPanel = closed,
				isPush = isPush,
				isPop = isPop
			});
		}
	}
}
