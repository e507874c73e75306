/*
 * Button handler that asks the injected round state service to start a round; the click listener
 * is added in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.GUI
{
	public class StartRoundButton : MonoBehaviour
	{
		private RoundStateService _roundStateService;

		[Inject]
		private void Init(RoundStateService roundStateService)
		{
			_roundStateService = roundStateService;
		}

		private void Start()
		{
			GetComponent<Button>().onClick.AddListener(OnClick);
		}

		public void OnClick()
		{
			_roundStateService.StartRound();
		}
	}
}
