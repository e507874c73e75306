/*
 * Pulses a button while a daily reward is ready. Init runs on the first enable: it subscribes to
 * the manager's and the button's events and builds a paused shrink-and-return tween whose
 * completion calls StartTween, so the pulse repeats only while a reward is ready. Pressing pauses
 * the pulse; releasing scales back to full size and then resumes. Taking the reward eases the
 * button back to full size at a speed matching the pulse.
 */
using DG.Tweening;
using UnityEngine;

namespace Zalvevex.GUI {
  public class DailyRewardsButtonPulse : MonoBehaviour, IGameRestart {
    [SerializeField]
    protected ButtonTween _button;

    RectTransform _transform;
    Tween _tweenDown;
    const float _tweenScale = 0.7f;
    const float _tweenTime = 0.4f;
    bool _initialized;
    bool _isPressed;

    protected void Init() {
      // OnEnable calls this on every activation; the flag keeps events from being subscribed twice
      // and tweens from being rebuilt.
      if (_initialized) {
        return;
      }

      Common.Manager<Common.DailyRewardsManager>.Instance.OnDailyRewardReady += DailyRewardReady_delegate;
      Common.Manager<Common.DailyRewardsManager>.Instance.OnDailyRewardTaken += DailyRewardTaken_delegate;
      _button.onPointerDown += OnPointerDown_delegate;
      _button.onPointerUp += OnPointerUp_delegate;
      _transform = GetComponent<RectTransform>();
      // Shrinks to 0.7 and back, as two yoyo loops of 0.4 each, ignoring Time.timeScale.
      _tweenDown = _transform.DOScale(_tweenScale, _tweenTime)
                             .SetEase(Ease.InOutSine)
                             .SetLoops(2, LoopType.Yoyo)
                             .SetAutoKill(false)
                             .SetUpdate(true)
                             .Pause();
      _tweenDown.OnComplete(StartTween);
      StartTween();
      _initialized = true;
    }

    public void OnGameRestart() {
      Common.Manager<Common.DailyRewardsManager>.Instance.OnDailyRewardReady -= DailyRewardReady_delegate;
      Common.Manager<Common.DailyRewardsManager>.Instance.OnDailyRewardTaken -= DailyRewardTaken_delegate;
      if (_button != null) {
        _button.onPointerDown -= OnPointerDown_delegate;
        _button.onPointerUp -= OnPointerUp_delegate;
      }
    }

    public void StartTween() {
      if (Common.Manager<Common.DailyRewardsManager>.Instance.IsRewardReady) {
        // Restart plays from full scale, so each cycle begins from the same point.
        _tweenDown.Restart();
      }
    }

    public void OnPointerDown_delegate() {
      _tweenDown.Pause();
      _isPressed = true;
    }

    public void OnPointerUp_delegate() {
      _isPressed = false;
      if (Common.Manager<Common.DailyRewardsManager>.Instance.IsRewardReady) {
        // The return to full size is a throwaway tween, killed after it finishes; its completion
        // resumes the pulse.
        var tweenUp = _transform.DOScale(1f, 0.15f)
                                .SetEase(Ease.InOutSine)
                                .SetAutoKill(true)
                                .SetUpdate(true)
                                .Pause();
        tweenUp.OnComplete(StartTween);
        tweenUp.Restart();
      }
    }

    void DailyRewardTaken_delegate() {
      // Duration scales with the distance left to full size: at scale 0.85 it is 0.4 * 0.15 / 0.3
      // = 0.2, and at full scale it is 0.
      float tweenTime = (_tweenTime * (1f - _transform.localScale.x)) / (1f - _tweenScale);
      _tweenDown.Pause();
      _transform.DOScale(1f, tweenTime)
                .SetEase(Ease.OutSine)
                .SetAutoKill(true)
                .SetUpdate(true)
                .Play();
    }

    void DailyRewardReady_delegate() {
      // Avoids restarting in the middle of a press or of a running pulse.
      if (!_isPressed && !_tweenDown.IsPlaying()) {
        _tweenDown.Restart();
      }
    }

    void OnEnable() {
      Init();
    }
  }
}
