/*
 * Serializable mapping from game states to subscene names. GetSubsceneName scans the list in order
 * and returns the name from the first matching entry. A state with no entry throws instead of
 * returning null.
 */
using System;
using System.Collections.Generic;


namespace Zalvevex
{
    [Serializable]
    public class GameStateConfig
    {
        [Serializable]
        public class State2Subscene
        {
            public GameState state;
            public string subscene;
        }

        public List<State2Subscene> subscenes;

        public string GetSubsceneName(GameState state)
        {
            foreach (var item in subscenes)
                if (item.state == state)
                    return item.subscene;

            throw new Exception("Subscene not found for state: " + state);
        }
    }
}
