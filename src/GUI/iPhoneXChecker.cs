/*
 * Flags narrow screens on the iOS player and the Windows or macOS editor when width divided by
 * height is below 0.47. For example, 1000x2200 gives 0.4545 (true) and 1080x1920 gives 0.5625
 * (false). The installer binds one shared instance.
 */
using UnityEngine;
using Zenject;

namespace Zalvevex.GUI {
	public class iPhoneXChecker {

		public bool Check() {
			var screenRatio = (float)Screen.width / (float)Screen.height;
			var isIosOrEditor = Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor;

			if ( isIosOrEditor ) {
				if(screenRatio < 0.47f) {
					return true;
				}
			}
			return false;
		}
	}

	public class iPhoneXCheckerInstaller : Installer<iPhoneXCheckerInstaller> {

		public override void InstallBindings() {
			Container.Bind<iPhoneXChecker>().AsSingle();
		}
	}
}
