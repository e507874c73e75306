/*
 * Keeps one selected RadioButton and notifies its buttons of changes.
 */
using System;
using UnityEngine;
using Zenject;

namespace Zalvevex.GUI
{
	public class RadioGroup : MonoBehaviour, IGameStateListener
	{
		public event Action<RadioButton> SelectionChanged;
		[SerializeField] protected RadioButton _startsSelected;
		protected RadioButton _selected;

		[Inject]
		public void Init(Contexts contexts)
		{
			// Registers this group as a game state listener so StateChanged is called.
			contexts.meta.CreateEntity().AddGameStateListener(this);
		}

		public void Select(RadioButton button)
		{
			// The previous choice becomes clickable again and the new one is disabled, so clicking
			// the selected button cannot fire the selection again.
			if (_selected != null)
				_selected.Interactable(true);
			button.Interactable(false);
			_selected = button;
			SelectionChanged(button);
		}

		public void StateChanged(GameState prev, GameState current)
		{
			// Each entry into the Customization state resets the selection to the default button,
			// if one is set.
			if (current == GameState.Customization &&
			    _startsSelected != null)
				Select(_startsSelected);
		}
	}
}
