/*
 * Plays the scoreboard's fade-in and whoosh clips through the SoundPlayer that Initialize takes
 * from this object. Each public method plays one fixed clip.
 */
using Zalvevex.Common;
using UnityEngine;

public class ScoreBoardSounds : Manager<ScoreBoardSounds>
{
    #region Variables

    public AudioClip fadeInSound; 
    public AudioClip whooshIn;
    public AudioClip whooshOut;

    protected SoundPlayer _soundPlayer;

    #endregion

    #region Lifecycle

    protected override void Initialize()
    {
        _soundPlayer = GetComponent<SoundPlayer>();
    }

    #endregion

    #region Public

    public void OnFadeIn()
    {
        _soundPlayer.PlayClip(fadeInSound);
    }

    public void WhooshIn()
    {
        _soundPlayer.PlayClip(whooshIn);
    }

    public void WhooshOut()
    {
        _soundPlayer.PlayClip(whooshOut);
    }

    #endregion
}
