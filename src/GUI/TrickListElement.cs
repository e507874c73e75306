/*
 * Shows one trick card in the trick list. Unlocked tricks get normal colours and open details
 * through the static TrickDetailsClicked event. Locked tricks get the grayscale material and a
 * shake on click. Each SetData registers the element in the UI context under the trick's hash and
 * redraws it. Round ends redraw only tricks that are unlocked.
 */
using cakeslice;
using DG.Tweening;
using TMPro;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.GUI
{
	public class TrickListElement : ScrolledListElement<Trick>, IView, IFrameView
	{
		/// <summary>
		/// Static and shared by all elements, so a single subscriber such as TrickList receives
		/// clicks from every card.
		/// </summary>
		public static BetterEvent<Trick> TrickDetailsClicked = new BetterEvent<Trick>();

		[SerializeField] protected TextMeshProUGUI _pointsLabel;
		[SerializeField] protected TextMeshProUGUI _levelLabel;
		[SerializeField] protected RawImage _image;
		[SerializeField] protected GameObject _locked;
		[SerializeField] protected GameObject _unlocked;

		private Button _button;

		private Sequence _seq;

		protected TricksService _tricksService;
		protected UiContext _uiContext;

		[Inject]
		protected void Init(TricksService tricksService, Contexts contexts)
		{
			_tricksService = tricksService;
			_uiContext = contexts.ui;
		}

		protected void Awake()
		{
			_button = GetComponent<Button>();
			RoundManager.Finished.Add(OnRoundFinished);
			CreateTween();
		}

		protected void OnDestroy()
		{
			RoundManager.Finished.Remove(OnRoundFinished);
		}

		private void CreateTween()
		{
			// The shake lasts 0.9 s. At the same time, the level label turns red and back in two
			// 0.4 s yoyo loops, 0.8 s in total. The sequence is paused and kept alive so Shake can
			// restart it each time.
			_seq = DOTween.Sequence();
			_seq.Insert(0, transform.DOShakePosition(0.9f, 4f));
			_seq.Insert(0, _levelLabel.DOColor(Color.red, 0.4f).SetLoops(2, LoopType.Yoyo));
			_seq.SetAutoKill(false);
			_seq.Pause();
		}

		public override void SetData(Trick data, Transform parentTransform)
		{
			base.SetData(data, parentTransform);
			RegisterEntity();

			Refresh();
		}

		protected void RegisterEntity()
		{
			_uiContext.CreateEntity().AddTrickView(DataCache.TrickHash, this);
		}

		public void OnRoundFinished()
		{
			// Skipped before data is set. Only tricks unlocked by the end of the round are
			// redrawn, which turns newly unlocked cards live.
			if (DataCache != null &&
			    _tricksService.IsTrickUnlocked(DataCache.TrickHash, false))
				Refresh();
		}

		public void Refresh()
		{
			_image.texture = DataCache.CardTexture;
			_pointsLabel.text = SpriteConsts.PointsText(DataCache.Points);
			_levelLabel.text = DataCache.RequiredLevel + "";
			var isUnlocked = _tricksService.IsTrickUnlocked(DataCache.TrickHash, false);
			_unlocked.SetActive(isUnlocked);
			_locked.SetActive(!isUnlocked);
			// Listeners are cleared first so repeated refreshes don't stack several click
			// handlers.
			_button.onClick.RemoveAllListeners();

			if (isUnlocked)
			{
				// A null material restores the default look for unlocked cards.
				_image.material = null;
				_button.onClick.AddListener(OpenDetails);
				return;
			}

			_image.material = Manager<GrayScaleMaterialLocator>.Instance.grayScaleMaterial;
			_button.onClick.AddListener(Shake);
		}

		private void OpenDetails()
		{
			TrickDetailsClicked.Invoke(DataCache);
		}

		private void Shake()
		{
			_seq.Restart();
		}
	}
}
