/*
 * Experience gain payload holding previous and current points, plus level-gain and
 * perfect-challenge flags.
 */
namespace Zalvevex
{
    public struct ExpPointGainData
    {
        public GainSource gainSource;
        public int prevPoints;
        public int currentPoints;
        public bool hasGainedLevel;
        public bool forPerfectChallenge;
    }
}
