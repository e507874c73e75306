/*
 * Shows the lives of one consumable item as icons, and plays a sound whenever a life is lost.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zalvevex
{
	public class LifeIndicator : MonoBehaviour
	{
		[SerializeField] protected string _consumableId;
		[SerializeField] protected GameObject _iconGo;
		[SerializeField] protected AudioClip _clip;
		[SerializeField] protected float _volume;
		protected List<GameObject> _icons;

		private ConsumableItem _item;

		private void Awake()
		{
			_item = ConsumableManager.GetItemById(_consumableId);
			LifeConsumable.LifeLost += HandleLifeLost;
		}

		private void OnDestroy()
		{
			LifeConsumable.LifeLost -= HandleLifeLost;
		}

		private void HandleLifeLost(int level)
		{
			UISound.Player.PlayClip(_clip, _volume, true);
		}

		private void OnEnable()
		{
			if (_icons == null)
			{
				_icons = new List<GameObject>();
			}
			// Tops the pool up to three clones of the template. The list survives a disable, so
			// re-enabling adds none.
			for (int i = _icons.Count; i < 3; i++)
			{
				GameObject icon = Object.Instantiate(_iconGo);
				icon.transform.SetParent(transform, false);
				icon.transform.localScale = Vector3.one;
				_icons.Add(icon);
			}
			for (int j = 0; j < _icons.Count; j++)
			{
				// The first Level icons stay on, so level 2 shows two of the three.
				_icons[j].SetActive(j < _item.Level);
			}
			// The template is hidden after cloning, so only the clones show.
			_iconGo.SetActive(false);
			_item.LevelChanged += Refresh;
		}

		private void OnDisable()
		{
			_item.LevelChanged -= Refresh;
		}

		private void Refresh()
		{
			for (int i = 0; i < _icons.Count; i++)
			{
				_icons[i].SetActive(i < _item.Level);
			}
		}
	}
}
