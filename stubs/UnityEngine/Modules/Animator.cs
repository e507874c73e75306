// Stand-in for UnityEngine.Animator, its controller and state types (the Unity engine is not available here): keeps parameters;
// the states of its controller (scene data) are entered when their conditions hold and call their state scripts; no animation runs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Parameters live in dictionaries keyed by hash, so the name and hash overloads reach the same
    /// value. Setting a controller copies its state scripts and registers the animator. UpdateAll
    /// then picks each layer's state from its when conditions and calls exit, enter and update on
    /// the copied scripts, passing the state info that Play records.
    /// </summary>
    public struct AnimatorStateInfo
    {
        internal int _fullPathHash;
        internal int _shortNameHash;
        internal float _normalizedTime;
        internal float _speed;
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        /// <summary>
        /// The Animator in this stub never calls this method; only the enter, update and exit
        /// callbacks are called.
        /// </summary>
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
    }

    // An animator controller as scene data: its states, each with the parameters that enter it and its scripts.
    public class RuntimeAnimatorController : Object
    {
        public List<AnimatorControllerState> states = new List<AnimatorControllerState>();
    }

    // "when": "trigger", "bool", "int=n" or "int!=n", all to hold. It stays "length" seconds, or with none while its
    // bool and int conditions hold; then the layer's first (default) state comes back.
    [Serializable]
    public class AnimatorControllerState
    {
        public string name;
        public int layer;
        public List<string> when = new List<string>();
        public float length;
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
    }

    public class Animator : Behaviour
    {
        static readonly List<Animator> _running = new List<Animator>();
        private readonly HashSet<int> _triggers = new HashSet<int>();
        private readonly Dictionary<int, AnimatorControllerState> _current = new Dictionary<int, AnimatorControllerState>();
        private readonly Dictionary<int, float> _enteredAt = new Dictionary<int, float>();
        private readonly Dictionary<AnimatorControllerState, List<StateMachineBehaviour>> _scripts = new Dictionary<AnimatorControllerState, List<StateMachineBehaviour>>();
        private RuntimeAnimatorController _controller;

        // Each animator works on its own copies of the state scripts, as Unity's do.
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return _controller; }
            // Here a null controller throws, because value.states is read, whereas Unity accepts
            // null to clear the controller.
            set
            {
                _controller = value;
                foreach (var state in value.states)
                {
                    _scripts[state] = state.behaviours.Select(b => Instantiate(b)).ToList();
                    _scripts[state].ForEach(b => b.GetType().GetMethod("OnEnable", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)?.Invoke(b, null));
                }
                _running.Add(this);
            }
        }

        AnimatorStateInfo Info(int layerIndex) => _states.TryGetValue(layerIndex, out var info) ? info : default(AnimatorStateInfo);

        // The animation pass of a frame (after Update): every live animator moves between its states, runs their
        // scripts' update and then its IK pass (OnAnimatorIK on the scripts beside it).
        internal static void UpdateAll()
        {
            _running.RemoveAll(a => a._destroyed);
            foreach (var animator in _running.ToArray())
            {
                if (animator.isActiveAndEnabled) animator.UpdateStates();
            }
        }

        void UpdateStates()
        {
            foreach (var layer in _controller.states.Select(s => s.layer).Distinct().ToList())
            {
                var states = _controller.states.Where(s => s.layer == layer).ToList();
                _current.TryGetValue(layer, out var current);
                var next = states.FirstOrDefault(s => s != current && s.when.Count > 0 && s.when.All(c => Holds(c, true)));
                if (next == null && (current == null || (current.length > 0 ? Time.time - _enteredAt[layer] >= current.length : !current.when.All(c => Holds(c, false)))))
                {
                    next = current == states[0] ? null : states[0];
                }
                if (next != null)
                {
                    Enter(layer, current, next);
                }
                var info = Info(layer);
                foreach (var b in _scripts[_current[layer]]) b.OnStateUpdate(this, info, layer);
            }
            foreach (var script in GetComponents<MonoBehaviour>())
            {
                // Here OnAnimatorIK runs on every pass, with layer 0, on each MonoBehaviour of the
                // object, whereas Unity calls it only for layers that have the IK pass enabled.
                script.GetType().GetMethod("OnAnimatorIK", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)?.Invoke(script, new object[] { 0 });
            }
        }

        void Enter(int layer, AnimatorControllerState from, AnimatorControllerState to)
        {
            if (from != null)
            {
                foreach (var b in _scripts[from]) b.OnStateExit(this, Info(layer), layer);
            }
            foreach (var c in to.when.Where(c => _triggers.Contains(StringToHash(c)))) _bools[StringToHash(c)] = false;
            _current[layer] = to;
            _enteredAt[layer] = Time.time;
            Play(to.name, layer);
            foreach (var b in _scripts[to]) b.OnStateEnter(this, Info(layer), layer);
        }

        // A condition on a parameter; triggers count only when entering.
        bool Holds(string condition, bool entering)
        {
            var parts = condition.Split(new[] { "!=", "=" }, StringSplitOptions.None);
            var id = StringToHash(parts[0]);
            if (parts.Length == 1) return _triggers.Contains(id) ? entering && GetBool(id) : GetBool(id);
            var equal = GetInteger(id) == int.Parse(parts[1]);
            return condition.Contains("!=") ? !equal : equal;
        }

        private readonly Dictionary<int, float> _floats = new Dictionary<int, float>();
        private readonly Dictionary<int, int> _ints = new Dictionary<int, int>();
        private readonly Dictionary<int, bool> _bools = new Dictionary<int, bool>();
        private readonly Dictionary<int, AnimatorStateInfo> _states = new Dictionary<int, AnimatorStateInfo>();
        private Vector3 _lookAtPosition;
        private float[] _lookAtWeights = new float[5];

        public bool applyRootMotion { get; set; }
        public float speed { get; set; } = 1f;

        // CRC-32 of the name, so a name and its hash reach the same parameter.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (var b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (var k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return (int)~crc;
        }

        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => _floats.TryGetValue(id, out var v) ? v : 0f;
        public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
        public void SetFloat(int id, float value) => _floats[id] = value;
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => SetFloat(StringToHash(name), value, dampTime, deltaTime);

        // Moves the parameter toward value, reaching it in about dampTime.
        public void SetFloat(int id, float value, float dampTime, float deltaTime)
        {
            var current = GetFloat(id);
            _floats[id] = dampTime <= 0f ? value : Mathf.Lerp(current, value, Mathf.Clamp01(deltaTime / dampTime));
        }

        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public int GetInteger(int id) => _ints.TryGetValue(id, out var v) ? v : 0;
        public void SetInteger(string name, int value) => SetInteger(StringToHash(name), value);
        public void SetInteger(int id, int value) => _ints[id] = value;

        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => _bools.TryGetValue(id, out var v) && v;
        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public void SetBool(int id, bool value) => _bools[id] = value;

        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        public void SetTrigger(int id) { _triggers.Add(id); _bools[id] = true; }
        public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
        public void ResetTrigger(int id) => _bools[id] = false;

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => Play(StringToHash(stateName), layer, normalizedTime);

        /// <summary>
        /// Play only records state info. A layer of -1 is stored as layer 0, whereas Unity plays
        /// the first state with that name on any layer. The state the conditions track does not
        /// change.
        /// </summary>
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f)
        {
            _states[layer < 0 ? 0 : layer] = new AnimatorStateInfo
            {
                _fullPathHash = stateNameHash,
                _shortNameHash = stateNameHash,
                _normalizedTime = float.IsInfinity(normalizedTime) ? 0f : normalizedTime,
                _speed = speed
            };
        }

        public void SetLookAtPosition(Vector3 lookAtPosition)
        {
            _lookAtPosition = lookAtPosition;
        }

        public void SetLookAtWeight(float weight, float bodyWeight = 0f, float headWeight = 1f, float eyesWeight = 0f, float clampWeight = 0.5f)
        {
            _lookAtWeights = new[] { weight, bodyWeight, headWeight, eyesWeight, clampWeight };
        }
    }
}
