/*
 * Serializable request body holding a score, a highscore and a token string.
 */
using System;

namespace Zalvevex.Http
{
    [Serializable]
    public struct AddScoreParams
    {
        public int score;
        public int highscore;
        public string token;
    }
}
