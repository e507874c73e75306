/*
 * Splash for a single award, with optional ad-funded doubling. Init fills the labels and shows the
 * double button only when the award allows doubling, ads were not removed by purchase, and a
 * DoubleAwards rewarded ad is ready. StartAnimation activates the graphics configured for the
 * award id, or the default graphics when none match. Multiply requests the ad once per Init, and
 * on success the award is doubled and its refreshed description is animated.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Zalvevex.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex
{
    public class OneAwardAnimation : SplashAnimation<Award>
    {

        /// <summary>
        /// Pairs an award id with the graphics object shown for it.
        /// </summary>
        [Serializable]
        public struct Entry
        {
            public string awardId;
            public GameObject graphics;
        }

        [SerializeField]
        protected GameObject _defaultGraphics;
        [SerializeField]
        protected List<Entry> _config;
        [SerializeField]
        protected TextMeshProUGUI _headerLabel;
        [SerializeField]
        protected TextMeshProUGUI _descriptionLabel;
        [SerializeField]
        protected Button _multipleButton;

        Award _data;

        /// <summary>
        /// Limits Multiply to one ad request per Init, however many taps arrive.
        /// </summary>
        bool _multiplyClicked;

        public override void Init(Award data)
        {
            base.Init(data);
            _data = data;
            _headerLabel.text = _data.LocalizedName;
            _descriptionLabel.text = _data.LocalizedDescription;
            _multipleButton.gameObject.SetActive(data.isDoublePossible 
                                                 && !Manager<RemoveAdsManager>.Instance.MicropaymentPurchased
                                                 && AdFlowControllerLocator.Instance.IsRewardedAdReady("DoubleAwards"));
            _multiplyClicked = false;
        }

        public override void StartAnimation(Action callback = null)
        {
            base.StartAnimation(callback);
            var containsSpecific = false;
            // Every entry is toggled, so graphics left active from an earlier pooled use are
            // switched off unless their id matches; several entries with the same id would all be
            // shown.
            foreach (var entry in _config)
            {
                entry.graphics.SetActive(entry.awardId == _data.Id);

                if (entry.awardId == _data.Id)
                {
                    containsSpecific = true;
                }
            }

            _defaultGraphics.SetActive(!containsSpecific);
        }

        public void Multiply()
        {
            if (!_multiplyClicked)
            {
                _multiplyClicked = true;
                Timer.InvokeDelayed(0.3f, () =>
                {
                    AdFlowControllerLocator.Instance.RequestRewardedAd("DoubleAwards", (isSuccess) =>
                    {
                        if (isSuccess)
                        {
                            MultiplyAward();
                        }
                    });
                }, false);
            }
        }

        void MultiplyAward()
        {
            _data.Double();
            _multipleButton.gameObject.SetActive(false);

            // From() plays the scale from 0.5 back up to the current scale, giving an elastic pop
            // as the doubled description appears.
            Timer.InvokeDelayed(0.35f, () =>
            {
                _descriptionLabel.transform.DOScale(0.5f, 0.7f).From().SetEase(Ease.OutElastic);
                _descriptionLabel.text = _data.LocalizedDescription;

            }, false);
        }
    }
}
