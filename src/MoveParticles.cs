/*
 * After DoMove is called, pulls the live particles of one system toward a destination for
 * _duration seconds. Each frame the coroutine reads all particles and fades them by their vertical
 * distance below the destination. It kills those nearer than _killDistance, adds velocity toward
 * the destination, and writes the particles back.
 */
using System.Collections;
using UnityEngine;

public class MoveParticles : MonoBehaviour
{
	[SerializeField]
	protected float _duration;

	[SerializeField]
	protected float _fadeDistance;

	[SerializeField]
	protected float _killDistance;

    [SerializeField]
    protected float _startDelay;

    [SerializeField]
	protected float _magnetPull;

	[SerializeField]
	protected ParticleSystem _particleSystem;
	private Vector3 _start,_destination;

	private float _progress;

	float Progress{
		set
		{
			_progress = value;
		}

		get
		{
			return _progress;
		}
	}

	ParticleSystem.Particle[] _particles;
	void Awake(){
		_particles = new ParticleSystem.Particle[Mathf.Max(15, _particleSystem.particleCount)];
	}
	public void DoMove(Vector3 start, Vector3 destination){
		_progress = 0;
		_destination = destination;
		_start = start;
		StartCoroutine (Coroutine ());
	}

	IEnumerator Coroutine(){
        float startTime = Time.time;
        while (startTime + _duration > Time.time) {
			// The read buffer grows whenever the live count exceeds it, so GetParticles returns
			// every particle.
			if (_particleSystem.particleCount > _particles.Length) {
				_particles = new ParticleSystem.Particle[_particleSystem.particleCount];
			}
			var n = _particleSystem.GetParticles (_particles);

			for (int i = 0; i < n; i++) {
			    // A particle is only pulled once its age, startLifetime minus remainingLifetime,
			    // exceeds _startDelay.
			    var directionToStart = _particleSystem.startLifetime - _particles[i].remainingLifetime > _startDelay
			        ? _destination - _particles[i].position
			        : Vector3.zero;

                var height = _destination.y - _particles[i].position.y;
				var c = _particles [i].color;
				// Example: kill 0.1, fade 1, height 0.55. InverseLerp gives 0.5, Lerp gives 127.5,
				// and the byte cast makes the alpha 127.
				c.a = (byte)Mathf.Lerp (0, 255, Mathf.InverseLerp (_killDistance, _fadeDistance, height));
				_particles [i].color = c;
				if (height < _killDistance) {
					_particles[i].remainingLifetime = 0f;
				}

				// Dividing by height makes the pull stronger as a particle nears the destination's
				// height.
				_particles [i].velocity += (directionToStart / height) * _magnetPull * Time.deltaTime;
            }
	
			_particleSystem.SetParticles (_particles, n);
	
			yield return null;
		}
	}

}
