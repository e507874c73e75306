using DG.Tweening;
using UnityEngine;

namespace Zalvevex
{
    /// <summary>
    /// Turns an awarded item on its stand: a ball spins, clothing sways from side to side.
    /// </summary>
    public class ItemAwardTween : MonoBehaviour
    {
        [SerializeField] protected float _ballTurnTime = 1.5f;
        [SerializeField] protected float _itemSwayAngle = 30f;
        [SerializeField] protected float _itemSwayTime = 1f;

        private Tweener _tweener;

        public void StartBallRotation()
        {
            StartRotation(new Vector3(0, -180f, 0), new Vector3(0, 180f, 0), _ballTurnTime, Ease.Linear);
        }

        public void StartItemRotation()
        {
            StartRotation(new Vector3(0, -_itemSwayAngle, 0), new Vector3(0, _itemSwayAngle, 0), _itemSwayTime, Ease.InOutSine);
        }

        private void StartRotation(Vector3 from, Vector3 to, float duration, Ease ease)
        {
            // A pooled object may still run the tween of an earlier award.
            if (_tweener != null)
            {
                _tweener.Kill();
            }

            transform.localRotation = Quaternion.Euler(from);
            _tweener = transform.DORotate(to, duration).SetEase(ease).SetLoops(-1, LoopType.Yoyo);
        }

        private void OnDestroy()
        {
            if (_tweener != null)
            {
                _tweener.Kill();
            }
        }
    }
}
