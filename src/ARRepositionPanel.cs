/*
 * Panel for repositioning AR content. It registers itself on a new ui-context entity, and its done
 * button clears flagOpenRepositionPanel. Opening through IPanelView shows the AR helpers; closing
 * reopens mainMenu and hides them.
 */
namespace Zalvevex
{
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.Purchasing;
	using UnityEngine.Audio;

	using Entitas;
	using Entitas.CodeGeneration.Attributes;
	using Zenject;

	using Zalvevex.Common.GUI;
	using Zalvevex.Common;
	using Zalvevex.AR;
	public class ARRepositionPanel : Panel, IView, IPanelView
	{
		#region Public properties

		public Panel mainMenu;
		public Button doneButton;

		#endregion

		#region Private properties

		Panel _panel;

		bool _opened;

		Contexts _contexts;

		// Injected
		[Inject]
		ARService _service;

		#endregion

		#region Injection

		[Inject]
		void Init(Contexts contexts)
		{
			_contexts = contexts;
			_contexts.ui.CreateEntity().AddARRepositionPanel(this);

			doneButton.onClick.AddListener(ClosePanel);
		}

		void ClosePanel()
		{
			// This only clears the flag; nothing on this panel is closed here.
			_contexts.ui.flagOpenRepositionPanel = false;
		}

		#endregion


		#region IPanelView implementation
		void IPanelView.Open()
		{
			base.Open();

			_opened = true;

			_service.ShowARHelpers(true);

		}
		void IPanelView.Close()
		{
			// Close opens mainMenu rather than calling base.Close.
			mainMenu.Open();

			_opened = false;

			_service.ShowARHelpers(false);
		}
		#endregion
	}
}
