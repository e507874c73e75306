/*
 * Shows a trick's stats in a panel that starts hidden and closes when its first child's button is
 * clicked.
 */
using Zalvevex.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI
{
	public class TrickDetailUI : MonoBehaviour
	{
		protected Button _button;
		protected Transform _transform;
		[SerializeField] protected Text _trickName;
		[SerializeField] protected Text _tricksMade;
		[SerializeField] protected Text _failCount;
		[SerializeField] protected Text _perfects;
		[SerializeField] protected Text _pointsScored;
		[SerializeField] protected RawImage _trickImage;

		private void Start()
		{
			_transform = transform;

			_button = _transform.GetChild(0).GetComponent<Button>();
			_button.onClick.AddListener(() => { Close(); });
			// The card image is turned 90 degrees around Z.
			_trickImage.transform.rotation = Quaternion.Euler(0, 0, 90);

			Close();
		}

		public void Open(string data, string name, Texture2D trickCard)
		{
			this.Show();
			// Stats are looked up by the id string passed as data, not by the display name.
			var entry = StatsManager.Data.GetTrickStats(data);

			_trickName.text = name;
			// Each label fills its localized template with one stat value.
			_tricksMade.text = string.Format(LocalizationManager.GetLocalizedText("Tricks_Made"), entry.tricksMade);
			_failCount.text = string.Format(LocalizationManager.GetLocalizedText("Fails_Made"), entry.failCount);
			_perfects.text = string.Format(LocalizationManager.GetLocalizedText("Perfects_Made"), entry.perfectCount);
			_pointsScored.text =
				string.Format(LocalizationManager.GetLocalizedText("Points_Earned"), entry.pointsScored);
			_trickImage.texture = trickCard;
		}

		public void Close()
		{
			this.Hide();
		}
	}
}
