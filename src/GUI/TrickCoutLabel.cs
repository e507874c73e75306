/*
 * Shows how many tricks are unlocked out of the total configured. It reads the current count from
 * the UnlockedTrick group at Start and on language change. Later counts arrive through
 * TrickUnlocked from the meta entity registered in Init.
 */
using System;
using TMPro;
using Zalvevex.Common;
using UnityEngine;
using Zenject;

namespace Zalvevex.GUI
{
	public class TrickCoutLabel : MonoBehaviour, IUnlockedTrickListener
	{
		private TextMeshProUGUI _label;
		private int ownedTricks;
		private MetaEntity _listenerEntity;

		[Inject]
		public void Init(Contexts contexts)
		{
			_listenerEntity = contexts.meta.CreateEntity();
			// The entity that carries this listener is destroyed in OnDestroy if it is still
			// enabled.
			_listenerEntity.AddUnlockedTrickListener(this);
		}

		private void Awake()
		{
			_label = GetComponent<TextMeshProUGUI>();
			LocalizationManager.OnLanguageChange += OnLanguageChange;
		}

		private void Start()
		{
			RefreshTrickCountLabel(Contexts.sharedInstance.meta.GetGroup(MetaMatcher.UnlockedTrick).count);
		}

		public void RefreshTrickCountLabel(int ownedTricks)
		{
			// The localized template receives the unlocked count as {0} and the total trick count
			// as {1}. For example, 3 unlocked of 10 fills in 3 and 10.
			_label.text = string.Format(
				LocalizationManager.GetLocalizedText("Tricks_unlocked"),
				ownedTricks,
				GameConfig.Instance.trickConfig.Tricks.Count);
		}

		private void OnLanguageChange()
		{
			RefreshTrickCountLabel(
				Contexts.sharedInstance.meta.GetGroup(MetaMatcher.UnlockedTrick).count);
		}

		private void OnDestroy()
		{
			LocalizationManager.OnLanguageChange -= OnLanguageChange;
			if (_listenerEntity != null && _listenerEntity.isEnabled)
			{
				_listenerEntity.Destroy();
			}
			_listenerEntity = null;
		}

		public void TrickUnlocked(int unlockedTricksCount)
		{
			RefreshTrickCountLabel(unlockedTricksCount);
		}
	}
}
