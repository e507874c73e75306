using System;
using UnityEngine;

namespace Zalvevex.GUI
{
    /// <summary>
    /// Shows the tricks the gameplay tutorial unlocks; one shared instance.
    /// </summary>
    public class GameplayTutorialPanel : MonoBehaviour
    {
        public static GameplayTutorialPanel Instance { get; protected set; }

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Plays the new-trick card; completed runs when it has finished.
        /// </summary>
        public void DisplayNewTrick(Trick trick, Action completed)
        {
            new TrickAward(trick, "gameplay tutorial").Show(completed);
        }
    }
}
