// Stand-in for UnityEngine.ParticleSystem (the Unity engine is not available here): keeps its particles, which move and age with game time; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float remainingLifetime { get; set; }
            public float startLifetime { get; set; }
            public Color32 color { get; set; }
        }

        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant)
            {
                constantMin = constant;
                constantMax = constant;
            }

            public float constantMin { get; set; }
            public float constantMax { get; set; }

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        // Like Unity's modules: a view on the system's own settings.
        public struct EmissionModule
        {
            internal ParticleSystem _system;

            public MinMaxCurve rate
            {
                get { return _system._rate; }
                set { _system._rate = value; }
            }
        }

        private readonly List<Particle> _particles = new List<Particle>();
        /// <summary>
        /// The emission rate is only stored. No particles are emitted over time while playing,
        /// unlike Unity, where a playing system emits rate particles per second; here only Emit
        /// adds them.
        /// </summary>
        private MinMaxCurve _rate = 10f;
        private bool _playing;
        private bool _paused;
        private float _simulatedTo = -1f;

        public bool playOnAwake { get; set; } = true;
        public float startLifetime { get; set; } = 5f;

        public EmissionModule emission => new EmissionModule { _system = this };

        public bool isPlaying => _playing && !_paused;
        public bool isPaused => _paused;

        public int particleCount
        {
            get { Simulate(); return _particles.Count; }
        }

        // Moves and ages the particles up to the current game time; dead ones are dropped.
        private void Simulate()
        {
            var now = Time.time;
            var dt = _simulatedTo < 0f ? 0f : now - _simulatedTo;
            _simulatedTo = now;
            if (_paused || dt <= 0f) return;
            for (var i = _particles.Count - 1; i >= 0; i--)
            {
                var p = _particles[i];
                p.remainingLifetime -= dt;
                if (p.remainingLifetime <= 0f)
                {
                    _particles.RemoveAt(i);
                    continue;
                }
                p.position += p.velocity * dt;
                _particles[i] = p;
            }
        }

        public void Play(bool withChildren = true)
        {
            Simulate();
            _playing = true;
            _paused = false;
            if (withChildren) ForChildren(p => p.Play(false));
        }

        public void Stop(bool withChildren = true)
        {
            Simulate();
            _playing = false;
            _paused = false;
            if (withChildren) ForChildren(p => p.Stop(false));
        }

        public void Pause(bool withChildren = true)
        {
            Simulate();
            _paused = true;
            if (withChildren) ForChildren(p => p.Pause(false));
        }

        public void Clear(bool withChildren = true)
        {
            _particles.Clear();
            if (withChildren) ForChildren(p => p.Clear(false));
        }

        private void ForChildren(System.Action<ParticleSystem> action)
        {
            foreach (var p in GetComponentsInChildren<ParticleSystem>())
            {
                if (p != this) action(p);
            }
        }

        // New particles start at the system's position, at rest, with the start settings.
        public void Emit(int count)
        {
            Simulate();
            for (var i = 0; i < count; i++)
            {
                _particles.Add(new Particle
                {
                    position = transform.position,
                    remainingLifetime = startLifetime,
                    startLifetime = startLifetime,
                    color = new Color32(255, 255, 255, 255)
                });
            }
        }

        public int GetParticles(Particle[] particles)
        {
            Simulate();
            var n = Mathf.Min(particles.Length, _particles.Count);
            _particles.CopyTo(0, particles, 0, n);
            return n;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            Simulate();
            _particles.Clear();
            for (var i = 0; i < size && i < particles.Length; i++)
            {
                if (particles[i].remainingLifetime > 0f) _particles.Add(particles[i]);
            }
        }
    }
}
