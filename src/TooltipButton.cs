/*
 * Opens an info frame with a scale tween when the button is clicked, and closes it on the next
 * mouse press anywhere.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TooltipButton : MonoBehaviour
{
	[SerializeField] private Button _button;
	[SerializeField] private GameObject _infoFrame;

	private bool _isFrameOpen;
	private bool _buttonLocked;

	private Tween _appearTween;
	private Tween _disappearTween;

	private void Awake()
	{
		_button.onClick.AddListener(ButtonDown);
		// Both tweens are paused and kept alive so Restart can replay them each time.
		_appearTween = _infoFrame.transform.DOScale(1, 0.3f).SetEase(Ease.OutBack).Pause().SetAutoKill(false);
		_disappearTween = _infoFrame.transform.DOScale(0, 0.3f).SetEase(Ease.OutQuart).Pause().SetAutoKill(false);
	}

	private void OnEnable()
	{
		_buttonLocked = false;
		_isFrameOpen = false;
		// The frame stays active but at zero scale, so "closed" means invisible rather than
		// disabled.
		_infoFrame.SetActive(true);
		_infoFrame.transform.localScale = Vector3.zero;
	}

	public void ButtonDown()
	{
		if (!_buttonLocked)
		{
			_appearTween.Restart();
			_isFrameOpen = true;
		}
	}

	private void Update()
	{
		// A press while the frame is open closes it and sets _buttonLocked, which makes ButtonDown
		// ignore clicks until a mouse-up frame clears the lock.
		if (_isFrameOpen && Input.GetMouseButtonDown(0))
		{
			_disappearTween.Restart();
			_isFrameOpen = false;
			_buttonLocked = true;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			_buttonLocked = false;
		}
	}
}
