/*
 * In Awake, shows iosSprite on the iOS player and androidSprite on every other platform, including
 * the editor.
 */
using Zalvevex;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class PlatformDependentSprite : MonoBehaviour {
	public Sprite iosSprite;
	public Sprite androidSprite;

	private Image _image;

	private void Awake() {
		_image = GetComponent<Image>();
		_image.sprite = Application.platform == RuntimePlatform.IPhonePlayer ? iosSprite : androidSprite;
	}
}
