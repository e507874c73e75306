/*
 * Covers the switch to another location. Load logs the choice, opens the panel and runs
 * LoadRoutine. The routine fades in, starts the load and waits until it ends, then keeps the panel
 * up for at least _minDisplayTime seconds before closing it and opening the panel manager's first
 * panel. Awake publishes the static Instance and makes the panel fully transparent.
 */
using System.Collections;
using DG.Tweening;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using UnityEngine;

namespace Zalvevex.GUI
{
	public class LoadingPanel : Panel
	{
		[SerializeField] protected float _minDisplayTime = 2;

		private LoadingIndicator _inidcator;
		private CanvasGroup _canvasGroup;
		private bool _isTimeout;
		public static LoadingPanel Instance;

		public LoadingPanel()
		{
		}

		protected override void Awake()
		{
			base.Awake();
			_inidcator = GetComponentInChildren<LoadingIndicator>();
			_canvasGroup = GetComponent<CanvasGroup>();
			Instance = this;
			_canvasGroup.alpha = 0;
		}

		public override void Open()
		{
			base.Open();
			_inidcator.On();
		}

		public override void Close()
		{
			_canvasGroup.DOFade(0, 0.25f).OnComplete(() => _inidcator.Off());
			// Base closing runs at once; the indicator goes off only when the 0.25 s fade ends.
			base.Close();
		}

		public void Load(Location location)
		{
			Manager<AnalyticsManager>.Instance.LogEvent(SpecificEvents.ITEM_EQUIPED, "LOCATION EQUIPED", location.id);
			Open();
			StartCoroutine(LoadRoutine(location));
		}

		protected IEnumerator LoadRoutine(Location location)
		{
			float _startTime = Time.time;
			yield return _canvasGroup.DOFade(1, 0.25f).WaitForCompletion();
			LocationManager.LoadLocation(location);
			yield return new WaitWhile(() => false);
			yield return new WaitWhile(() => LocationManager.IsLoading);
			float elapsed = Time.time - _startTime;
			// If loading took 0.7 s and the minimum is the default 2 s, the routine waits 1.3 s
			// more.
			if (elapsed < _minDisplayTime)
				yield return new WaitForSeconds(_minDisplayTime - elapsed);
			Close();
			PanelManager.Current.FirstOpen.Open();
		}
	}
}
