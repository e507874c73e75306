using DG.Tweening;
using TMPro;
using UnityEngine;

namespace Zalvevex.GUI
{
    /// <summary>
    /// Flies a "+amount" label from where the gain came from to this object, then hides it.
    /// </summary>
    public class AddCurrencyAnimation : MonoBehaviour
    {
        [SerializeField] protected TextMeshProUGUI _label;
        [SerializeField] protected float _animTime = 0.5f;

        public float CurencyAnimTime => _animTime;

        public void Show(int amount, Transform source)
        {
            var labelTransform = _label.transform;
            // Without a source the label starts on this object.
            labelTransform.position = source != null ? source.position : transform.position;
            _label.text = "+" + amount;
            _label.alpha = 1f;
            _label.gameObject.SetActive(true);

            var start = labelTransform.position;
            var end = transform.position;
            DOTween.To(() => 0f, t => labelTransform.position = Vector3.Lerp(start, end, t), 1f, _animTime)
                .SetEase(Ease.OutQuad)
                .OnComplete(() => _label.gameObject.SetActive(false));
        }
    }
}
