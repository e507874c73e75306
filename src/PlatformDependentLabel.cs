/*
 * In Awake, passes iosLabel as the localization key on the iOS player and androidLabel everywhere
 * else, including the editor.
 */
using Zalvevex;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(LocalizeLabel))]
public class PlatformDependentLabel : MonoBehaviour {
	public string iosLabel;
	public string androidLabel;

	private LocalizeLabel _localize;

	private void Awake() {
		_localize = GetComponent<LocalizeLabel>();
		_localize.SetLocalizedText(Application.platform == RuntimePlatform.IPhonePlayer ? iosLabel : androidLabel);
	}
}
