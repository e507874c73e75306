/*
 * Plays a burst from every child particle system, plus a sound, each time PointBuff.PointAwarded
 * fires. Start subscribes the handler, and it is removed on game restart or on destroy.
 */
using Zalvevex;
using Zalvevex.Common;
using UnityEngine;

public class PointAwardedParticle : MonoBehaviour, IGameRestart
{
    protected ParticleSystem[] _particles;
    protected SoundPlayer _soundPlayer;

    void Start()
    {
        _particles = GetComponentsInChildren<ParticleSystem>();
        _soundPlayer = GetComponent<SoundPlayer>();
        PointBuff.PointAwarded += PointAwarded;
	}

	public void OnGameRestart()
    {
		PointBuff.PointAwarded -= PointAwarded;
    }

    void OnDestroy()
    {
        PointBuff.PointAwarded -= PointAwarded;
    }

    void PointAwarded()
    {
        for (int i = 0; i < _particles.Length; i++)
        {
            // The burst size is each system's maximum constant emission rate, truncated to an int.
            _particles[i].Emit((int)_particles[i].emission.rate.constantMax);
        }
        _soundPlayer.Play();
    }
}
