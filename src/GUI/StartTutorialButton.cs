using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.GUI
{
	/// <summary>
	/// Button that leaves the character selection for the gameplay tutorial.
	/// </summary>
	public class StartTutorialButton : MonoBehaviour
	{
		private OnboardingService _onboardingService;

		[Inject]
		private void Init(OnboardingService onboardingService)
		{
			_onboardingService = onboardingService;
		}

		private void Start()
		{
			GetComponent<Button>().onClick.AddListener(OnClick);
		}

		public void OnClick()
		{
			_onboardingService.TransitionToGameplayTutorial();
		}
	}
}
