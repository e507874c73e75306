/*
 * Fills a bar and sets its caption.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
	public TextMeshProUGUI _text;
	public Image _fillMask;

	public void SetValue(float fillValue, string text = "")
	{
		// Image.fillAmount is clamped to 0–1, so callers pass a fraction.
		_fillMask.fillAmount = fillValue;
		_text.text = text;
	}
}
