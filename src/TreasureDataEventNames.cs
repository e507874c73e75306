namespace Zalvevex
{
    /// <summary>
    /// Values of the eventName column, one per kind of analytics event.
    /// </summary>
    public static class TreasureDataEventNames
    {
        public const string roundEnd = "roundEnd";
        public const string facebookConnected = "facebookConnected";
        public const string questCompleted = "questCompleted";
        public const string purchase = "purchase";
        public const string adEnd = "adEnd";
        public const string onboardingStepCompleted = "onboardingStepCompleted";
    }
}
