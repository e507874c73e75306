/*
 * Merges a local and a remote value of float, string or int type, each call taking two extra
 * integer version or sync-time arguments.
 */
namespace Zalvevex.Common
{
    public interface IMerger
    {
        float MergeFloat(float local, float remote, int localVersion, int remoteVersion);
        string MergeString(string local, string remote, int localVersion, int remoteVersion);
        int MergeInt(int local, int remote, int localSyncTime, int localVersion);
    }
}
