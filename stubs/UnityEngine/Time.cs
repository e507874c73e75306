// Stand-in for UnityEngine.Time (the Unity engine is not available here): simulated time advanced by Engine.Step, so runs repeat exactly.
namespace UnityEngine
{
    public static class Time
    {
        internal static double _time, _unscaled;
        static float _deltaTime, _unscaledDeltaTime, _smoothDeltaTime;
        static int _frameCount;

        public static float time => (float)_time;
        public static float deltaTime => _deltaTime;
        public static float unscaledTime => (float)_unscaled;
        public static float unscaledDeltaTime => _unscaledDeltaTime;
        /// <summary>
        /// This is the simulated unscaled time advanced by Engine.Step, not wall-clock time as in
        /// Unity, so it does not grow while the program waits between frames.
        /// </summary>
        public static float realtimeSinceStartup => (float)_unscaled;
        public static float smoothDeltaTime => _smoothDeltaTime;
        public static int frameCount => _frameCount;
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float frameLength)
        {
            _frameCount++;
            _unscaledDeltaTime = frameLength;
            _deltaTime = frameLength * timeScale;
            _time += _deltaTime;
            _unscaled += frameLength;
            _smoothDeltaTime = _frameCount == 1 ? _deltaTime : _smoothDeltaTime + (_deltaTime - _smoothDeltaTime) * 0.2f;
        }

        internal static void Reset()
        {
            _time = _unscaled = 0;
            _deltaTime = _unscaledDeltaTime = _smoothDeltaTime = 0f;
            _frameCount = 0;
            timeScale = 1f;
        }
    }
}
