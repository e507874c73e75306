/*
 * Plays ball impact sounds through the SoundPlayer that Initialize takes from this object. A
 * body-part hit plays a random clip at full volume from the first matching entry in bodySounds. A
 * ground bounce plays a random ground clip at a volume scaled by impact speed. Both paths share
 * one cooldown timestamp, so a sound of either kind blocks both kinds for minSoundDelay seconds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zalvevex.Common;

namespace Zalvevex
{
    public class BallSounds : Manager<BallSounds>
    {
        [Serializable]
        public class Body2Sound
        {
            public BodyPart bodyPart;
            public List<AudioClip> sounds;
        }
        #region Variables

        public float minSoundDelay = 0.5f;
        public float fallMinSqrSpeed;
        public float fallMaxSqrSpeed = 20f;
        public float minVolume = 0.2f;
        public List<Body2Sound> bodySounds;
        public List<AudioClip> groundSounds;
        
        protected SoundPlayer _soundPlayer;
        protected float _lastSound;

        #endregion

        #region Lifecycle

        protected override void Initialize()
        {
            _soundPlayer = GetComponent<SoundPlayer>();
        }
        #endregion

        #region Public

        public void OnBodyPart(BodyPart bodyPart)
        {
            if(Time.time - _lastSound < minSoundDelay)
            {
                //never mind - sound cooldown
                return;
            }
            foreach (var soundDef in bodySounds)
            {
                // The first entry for the part wins. With no match nothing plays and _lastSound is
                // not updated, so the cooldown does not restart.
                if (soundDef.bodyPart == bodyPart)
                {
                    // The volume must be reset here because ground bounces leave a lower volume on
                    // the same player.
                    _soundPlayer.Volume = 1;
                    _soundPlayer.PlayRandomClip(soundDef.sounds);
                    _lastSound = Time.time;
                    return;
                }
            }
        }

        public void OnGroundBounce(float sqrSpeed)
        {
            if (Time.time - _lastSound < minSoundDelay)
            {
                //never mind - sound cooldown
                return;
            }
            // Speeds are squared, matching the squared thresholds. With thresholds 0 and 20,
            // sqrSpeed 5 gives 0.25, sqrSpeed 2 gives 0.1 and is raised to minVolume 0.2, and
            // anything above 20 gives 1.
            _soundPlayer.Volume = Mathf.Clamp(Mathf.InverseLerp(fallMinSqrSpeed, fallMaxSqrSpeed, sqrSpeed), minVolume, 1);
            _soundPlayer.PlayRandomClip(groundSounds);
            _lastSound = Time.time;
        }
        #endregion
    }
}
