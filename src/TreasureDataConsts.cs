namespace Zalvevex
{
    /// <summary>
    /// Content types and game types written into analytics events.
    /// </summary>
    public static class TreasureDataConsts
    {
        public const string revive = "revive";
        public const string currencyExchange = "currencyExchange";
        public const string consumable = "consumable";
        public const string appearance = "appearance";
        public const string ball = "ball";
        public const string location = "location";
        public const string endless = "endless";
    }
}
