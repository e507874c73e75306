/*
 * Gate between button presses and TrickManager. A press passes through only when input is enabled,
 * no timed block is running and the round state is Idle or Running.
 */
using Zalvevex.Common;
using UnityEngine;
using Zenject;

namespace Zalvevex {
    public class KickerinhoInput : Manager<KickerinhoInput>
    {
        [Inject]
        private readonly RoundStateService _roundStateService;

        float _blockUntil;
        bool _inputActive = true;

        /// <summary>
        /// The setter changes only the manual flag; reading still applies the timed block and the
        /// round state.
        /// </summary>
        public static bool IsActive
        {
            get
            {
                if (Time.time < Instance._blockUntil)
                {
                    return false;
                }
                RoundState curState = Instance._roundStateService.CurrentState;
                return Instance._inputActive && (curState == RoundState.Idle || curState == RoundState.Running);
            }
            set
            {
                Instance._inputActive = value;
            }
        }

        /// <summary>
        /// Overwrites any earlier block: blocking for 2 s at time 10 and then for 0.5 s at time 11
        /// ends the block at 11.5, not 12.
        /// </summary>
        public static void BlockForSeconds(float seconds)
        {
            Instance._blockUntil = Time.time + seconds;
        }

        public static void SignalButtonDown(bool isLeft)
        {
            if (!IsActive)
            {
                return;
            }
            TrickManager.ProcessButtonDown(isLeft);
        }

        public static void SignalButtonUp(bool isLeft)
        {
            if (!IsActive)
            {
                return;
            }
            TrickManager.ProcessButtonUp(isLeft);
        }

    }

}
