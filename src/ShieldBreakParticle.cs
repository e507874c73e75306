/*
 * Plays the attached particle system each time LifeConsumable.LifeLost fires. The handler is
 * subscribed in Awake and removed on game restart or on destroy, and the level argument is
 * ignored.
 */
using UnityEngine;
using Zalvevex;
using Zalvevex.Common;

public class ShieldBreakParticle : MonoBehaviour, IGameRestart
{
    #region private fields

    ParticleSystem _particleSystem;

    #endregion

    #region MonoBehavior methods

    void Awake()
    {
        _particleSystem = GetComponent<ParticleSystem>();
        LifeConsumable.LifeLost += HandleConsumed;
    }

	public void OnGameRestart()
    {
		LifeConsumable.LifeLost -= HandleConsumed;
    }

    void OnDestroy()
    {
        LifeConsumable.LifeLost -= HandleConsumed;
    }
    #endregion

    void HandleConsumed(int level)
    {
        _particleSystem.Play();
    }
}
