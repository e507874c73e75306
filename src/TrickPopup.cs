/*
 * Shows a popup panel with a trick's name, card, points and stats, and disables tab scrolling
 * while it is open.
 */
using Zalvevex.Common.GUI;
using TMPro;
using Zalvevex;
using UnityEngine;
using UnityEngine.UI;

public class TrickPopup : Panel
{
	public TabPanelsContainer _tabPanels;
	public TextMeshProUGUI _trickName;
	public RawImage _trickImage;
	public TextMeshProUGUI _trickPoints;
	public TextMeshProUGUI _trickMade;
	public ProgressBar _trickEffectiveness;
	public ProgressBar _trickPerfects;

	public override void OnOpen()
	{
		base.OnOpen();
		_tabPanels.ScrollDisabled = true;
	}

	public override void OnClose()
	{
		base.OnClose();
		_tabPanels.ScrollDisabled = false;
	}

	public void Show(Trick aTrick)
	{
		// Data is loaded before Push so the panel opens already filled in.
		LoadData(aTrick);
		Push();
	}

	private void LoadData(Trick aTrick)
	{
		_trickName.text = aTrick.LocalizedName;
		_trickImage.texture = aTrick.CardTexture;
		_trickPoints.text = SpriteConsts.PointsText(aTrick.Points);

		StatsData.TrickEntry trickEntry = StatsManager.Data.GetTrickStats(aTrick.TrickId);
		// Attempts count both successes and fails. For example, 6 made and 2 failed shows 8.
		_trickMade.text = (trickEntry.tricksMade + trickEntry.failCount).ToString();

		int accuracy = StatsData.CalculateAccuracy(trickEntry.tricksMade, trickEntry.failCount);
		// The integer percentage is scaled to a fill fraction. For example, 75 gives a fill of
		// 0.75 and the caption "75%".
		_trickEffectiveness.SetValue(accuracy * 0.01f, accuracy + "%");

		int perferctRatio = StatsData.CalculatePerfectRatio(trickEntry.tricksMade, trickEntry.perfectCount);
		_trickPerfects.SetValue(perferctRatio * 0.01f, perferctRatio + "%");
	}
}
