/*
 * Level-up splash that shows the current level and plays a sound when it starts. After
 * _changeLevelDelay it applies a pending level-up and refreshes the label, so the number visibly
 * changes partway through the animation.
 */
using System;
using Zalvevex.Common;
using TMPro;
using UnityEngine;

namespace Zalvevex
{
    public class LevelUpAnimation : SplashAnimation<int>
    {
        [SerializeField]
        protected float _changeLevelDelay;
        [SerializeField]
        protected TextMeshProUGUI _levelLabel;
        [SerializeField]
        protected AudioClip _sound;
        [SerializeField]
        protected float _soundVolume;

        public override void Init(int data)
        {
            base.Init(data);
            _levelLabel.text = ExperienceManager.Level.ToString();
        }

        public override void StartAnimation(Action callback = null)
        {
            base.StartAnimation(callback);

            UISound.Player.PlayClip(_sound, _soundVolume);

            // The delayed step checks CanLevelUp again; if no level-up is pending, the label is
            // only refreshed with the unchanged level.
            Timer.InvokeDelayed(_changeLevelDelay, () =>
                {
                    if (ExperienceManager.CanLevelUp)
                    {
                        ExperienceManager.LevelUp();
                    }
                    _levelLabel.text = ExperienceManager.Level.ToString();
                }, false);
        }
    }
}
