/*
 * Plays a random clip from neckTrickFeet when BalanceTrick is called. It uses the SoundPlayer that
 * Initialize takes from this object.
 */
using System.Collections.Generic;
using Zalvevex.Common;
using UnityEngine;

public class KickerSounds : Manager<KickerSounds>
{
    #region Variables

    public List<AudioClip> neckTrickFeet;

    protected SoundPlayer _soundPlayer;

    #endregion

    #region Lifecycle

    protected override void Initialize()
    {
        _soundPlayer = GetComponent<SoundPlayer>();
    }

    #endregion

    #region Public

    public void BalanceTrick()
    {
        _soundPlayer.PlayRandomClip(neckTrickFeet);
    }

    #endregion
}
