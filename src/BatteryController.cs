/*
 * Holds a battery fill Image, and when Zenject injects it, stores the given iPhoneXChecker and
 * caches the CanvasGroup on this object.
 */
using Zalvevex.GUI;
using UnityEngine;
using UnityEngine.UI;
using Zenject;


namespace Zalvevex
{
    public class BatteryController : MonoBehaviour
    {
        public Image fill;
        private iPhoneXChecker _iPhoneXChecker;

        private CanvasGroup _canvasGroup;

        [Inject]
        protected void Inject(iPhoneXChecker iPhoneXChecker)
        {
            _iPhoneXChecker = iPhoneXChecker;
            // This runs at injection time, so the CanvasGroup must already be on the object by
            // then.
            _canvasGroup = GetComponent<CanvasGroup>();
        }
    }
}
