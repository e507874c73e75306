/*
 * Serializable id and name pair for one friend entry.
 */
namespace Zalvevex
{
    [System.Serializable]
    public struct FriendEntry
    {
        public string id;
        public string name;
    }
}
