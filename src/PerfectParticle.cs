/*
 * Plays a particle effect with a sound whenever RoundManager reports a Perfect trick, listening
 * only while the object is enabled. In circle mode it emits particleCount particles and sets them
 * evenly around a ring centred on the object, each moving outward. Otherwise it simply plays the
 * system.
 */
using System.Collections.Generic;
using UnityEngine;
using Zalvevex;

public class PerfectParticle : MonoBehaviour {
    public AudioClip sound;
    ParticleSystem _pSystem;
	ParticleSystem.Particle[] _particles;
	Transform _transform;
    public int particleCount = 15;
	public bool emitInCirlce = true;
	public float soundVolume = 1;

    private void Awake(){
		_pSystem = GetComponentInChildren<ParticleSystem> ();
		_particles = new ParticleSystem.Particle[particleCount];
		_transform = transform;
		if (_pSystem == null) {
			Debug.Log ("Where's my particle system?");
		}
	}

	void OnEnable() {
		RoundManager.TrickMade.Add(HandleTrickMade);
		if( _pSystem.playOnAwake ) {
			Play();
		}
	}

	void OnDisable() {
		RoundManager.TrickMade.Remove(HandleTrickMade);
	}

	void HandleTrickMade (RoundManager.TrickMadeData data)
	{
		if( data.score == TrickScore.Perfect ) {
			Play();
		}
	}

	[ContextMenu("Play")]
	public void Play() {
		if( emitInCirlce ) {
			UISound.Player.PlayClip (sound, soundVolume, true);
			_pSystem.Emit (particleCount);
			_pSystem.GetParticles(_particles);
			for(int i = 0; i < particleCount; i++) {
				// Example: 15 particles are spaced 24° apart around the Z axis, placed 0.11 from
				// the centre and given a speed of 0.22.
				Vector3 velocity = Quaternion.AngleAxis(i*360f/particleCount, Vector3.forward) * Vector3.up * 0.11f;
				_particles[i].position = velocity+_transform.position;
				_particles[i].velocity = velocity*2f;
			}
			
			_pSystem.SetParticles(_particles, particleCount);
		} else {
			_pSystem.Play();
		}
	}
}
