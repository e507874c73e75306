/*
 * Binds single OnboardingService and PowerupTutorialService instances, created eagerly through
 * NonLazy rather than on first injection.
 */
using Zalvevex.Common;
using Zenject;

namespace Zalvevex
{
	public class OnboardingInstaller : Installer<OnboardingInstaller>
	{
		public override void InstallBindings()
		{
			Container.Bind<OnboardingService>().AsSingle().NonLazy();
			Container.Bind<Onboarding.PowerupTutorialService>().AsSingle().NonLazy();
		}
	}
}
