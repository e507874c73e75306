/*
 * When the Panel on the same object opens, stops every playing particle system under the topmost
 * ancestor of this transform and remembers them. When the panel closes, it restarts exactly those
 * systems.
 */
using System.Collections.
	Generic;
using UnityEngine;

namespace Zalvevex.Common.GUI
{
	public class
		PauseAllParticles : MonoBehaviour
	{
		private List<ParticleSystem>
			paused;

		protected void Awake()
		{
			Panel panel = GetComponent<Panel>();
			if
				(panel != null)
			{
				panel.Opened += Pause;
				panel.Closed += Unpause;
			}
		}

		protected static List<ParticleSystem> StopAllParticleSystems(Transform parent)
		{
			List<ParticleSystem> stopped = new List<ParticleSystem>();
			foreach
				(ParticleSystem p in parent.GetComponentsInChildren<ParticleSystem>())
			{
				// Only playing systems are recorded, so systems that were already stopped stay
				// stopped on Unpause.
				if (p.isPlaying)
				{
					p.Stop();
					stopped.Add(p);
				}
			}

			return
				stopped;
		}

		protected Transform GetRootTransform()
		{
			Transform
				currentTransform = transform;
			while (currentTransform.parent != null)
			{
				currentTransform = currentTransform.parent;
			}

			return currentTransform;
		}

		public void Pause()
		{
			// A second Pause before Unpause replaces the list. Systems stopped the first time are
			// no longer playing, so they are not recorded again.
			paused = StopAllParticleSystems(GetRootTransform());
		}

		public void Unpause()

		{
			if (paused != null)
			{
				for (int i = 0; i < paused.Count; i++)
				{
					paused[i].Play();
				}
			}

			paused = null;
		}
	}
}
