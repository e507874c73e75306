/*
 * Draws a timing indicator over the ball. It registers itself as the current trick timings
 * listener and turns each timing window into offsets from the perfect moment on its own material.
 * Every frame it feeds the current time offset to the material, and in LateUpdate it anchors
 * itself at the ball's viewport position and scales to the ball's on-screen size.
 */
using UnityEngine;
using UnityEngine.UI;
using Zalvevex;
using Zenject;

public class CurrentTrickTimingsIndicator : MonoBehaviour, ICurrentTrickTimingsListener
{
    readonly Vector3 ballRangeVector = new Vector3(0, .11f, 0);

    Image _indicatorImage;
    Material _indicatorMaterial;

    float _perfectTime;
    float _minSuccessTime;
    float _maxSuccessTime;

    RectTransform _transform;
    Vector3 viewportPoint;
    Vector3 viewPortBallRange;
    Vector3 cameraToBallVector;
    Vector3 cross;
    Vector3 perspectiveRangeVector;
    Camera _mainCamera;

    void Awake()
    {
        _indicatorImage = GetComponent<Image>();
        // Copies the material so the shader values set below affect only this indicator and not
        // every Image sharing the original.
        _indicatorImage.material = new Material(_indicatorImage.material);
        _indicatorMaterial = _indicatorImage.material;
        _transform = GetComponent<RectTransform>();
        _mainCamera = Camera.main;
    }

    [Inject]
    void Init(GameStateService gameStateService)
    {
        var gameStateListener = Contexts.sharedInstance.meta.CreateEntity();
        gameStateListener.AddCurrentTrickTimingsListener(this);
    }

    #region IListener implementation

    public void CurrentTrickTimingsChanged(float minSuccess, float minPerfect, float maxPerfect, float maxSuccess)
    {
        // Offsets are measured from the middle of the perfect window. For example, timings 1.0,
        // 1.4, 1.6 and 2.0 give a perfect time of 1.5, a min offset of -0.5, a max offset of 0.5
        // and a perfect half-width of 0.1.
        _perfectTime = (maxPerfect + minPerfect) / 2;
        _minSuccessTime = minSuccess;
        _maxSuccessTime = maxSuccess;
        _indicatorMaterial.SetFloat("_MinTimeOffset", minSuccess - _perfectTime);
        _indicatorMaterial.SetFloat("_MaxTimeOffset", maxSuccess - _perfectTime);
        _indicatorMaterial.SetFloat("_PerfectOffset", _perfectTime - minPerfect);
    }

    #endregion


    void Update()
    {
        // This value is zero at the perfect moment and negative before it, on the Time.time clock.
        _indicatorMaterial.SetFloat("_CurrentTimeOffset", Time.time - _perfectTime);
    }

    void LateUpdate()
    {
        viewportPoint = _mainCamera.WorldToViewportPoint(BallController.Instance.GraphicsTransform.position);
        cameraToBallVector = BallController.Instance.GraphicsTransform.position - _mainCamera.transform.position;
        cross = Vector3.Cross(cameraToBallVector, cameraToBallVector + ballRangeVector);
        // Rotates the 0.11 offset so it stands perpendicular to the camera-to-ball line. Its
        // projected length then follows the ball's distance rather than the viewing angle.
        perspectiveRangeVector = Quaternion.AngleAxis(90 - Vector3.Angle(ballRangeVector, -cameraToBallVector), -cross) * ballRangeVector;
        viewPortBallRange =
            (_mainCamera.WorldToScreenPoint(BallController.Instance.GraphicsTransform.position - perspectiveRangeVector)) -
            (_mainCamera.WorldToScreenPoint(BallController.Instance.GraphicsTransform.position + perspectiveRangeVector));
        // The scale is ten times the segment's screen length divided by the screen height. For
        // example, a 108 pixel span on a 1080 pixel screen gives a scale of 1.
        transform.localScale = Vector3.one * viewPortBallRange.magnitude / Screen.height * 10;
        _transform.anchorMin = viewportPoint;
        _transform.anchorMax = viewportPoint;
    }
}
