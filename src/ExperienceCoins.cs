namespace Zalvevex
{
    /// <summary>
    /// Names for where experience gains come from, as seen by the experience bar.
    /// </summary>
    public static class ExperienceCoins
    {
        /// <summary>
        /// Compared with ExpPointGainData.gainSource, so its values are GainSource values; a
        /// replay is a played Endless round.
        /// </summary>
        public static class XpToCoinsGainSrc
        {
            public const GainSource Replay = GainSource.Endless;
        }
    }
}
