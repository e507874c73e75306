/*
 * Sequences the trick effects: PreParticles, then StartTurn, then StopTurn, which bursts, stops
 * the pre-particles and shows the rays; enabling hides the rays again.
 */
using UnityEngine;
using Zalvevex.Common;

public class NewTrickParticles : MonoBehaviour {
	public ParticleSystem preParticles, turnParticles, burstParticles;
	public GameObject rays;

	void OnEnable() {
		rays.SetActive (false);
	}

	public void PreParticles() {
		preParticles.Play ();
	}

	public void StartTurn() {
		turnParticles.Play ();
	}
	public void StopTurn() {
		burstParticles.Play();
		preParticles.Stop();
		rays.SetActive(true);
	}
}
