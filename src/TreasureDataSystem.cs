namespace Zalvevex
{
    /// <summary>
    /// Order matters: the wrapper is set first, the collectors turn game events into analytics
    /// events, those are queued on the wrapper, and a send request uploads the queue last.
    /// </summary>
    public class TreasureDataSystem : InjectableFeature
    {
        public TreasureDataSystem(Contexts contexts, GameConfig config) : base("TreasureData System")
        {
            Add(new InitTreasureDataSystem(contexts));
            // Round end comes before purchases, because it records the revive purchase.
            Add(new CollectRoundEndTreasureDataSystem(contexts, config));
            Add(new CollectPurchaseTreasureDataSystem(contexts));
            Add(new CollectAdEndTreasureDataSystem(contexts));
            Add(new CollectFacebookTreasureDataSystem(contexts));
            Add(new CollectQuestTreasureDataSystem(contexts));
            Add(new AddTreasureDataEventSystem(contexts));
            Add(new SendTreasureDataEventsSystem(contexts));
        }
    }
}
