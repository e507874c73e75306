/*
 * Plays a burst from every child particle system, plus a sound, each time the static
 * CoinBuff.CoinAwarded event fires. Start subscribes the handler, and it is removed on game
 * restart or on destroy.
 */
using Zalvevex;
using Zalvevex.Common;
using UnityEngine;

public class CoinAwardedParticle : MonoBehaviour, IGameRestart
{
    protected ParticleSystem[] _particles;
    protected SoundPlayer _soundPlayer;
        
    void Start()
    {
        _particles = GetComponentsInChildren<ParticleSystem>();
        _soundPlayer = GetComponent<SoundPlayer>();
        CoinBuff.CoinAwarded += CoinAwarded;
    }

	public void OnGameRestart()
    {
		CoinBuff.CoinAwarded -=CoinAwarded;
    }

    void OnDestroy()
    {
        CoinBuff.CoinAwarded -= CoinAwarded;
    }

    void CoinAwarded()
    {
        for (int i = 0; i < _particles.Length; i++)
        {
            // The burst size is the system's maximum constant emission rate, truncated to an int;
            // for example, a rate of 20 emits 20 particles at once.
            _particles[i].Emit((int)_particles[i].emission.rate.constantMax);
        }
        _soundPlayer.Play();
    }
}
