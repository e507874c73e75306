/*
 * Merges a local and a remote value: numbers keep the larger value whatever the versions are,
 * while strings keep the side with the higher version, with ties going to local.
 */
using Zalvevex.Common;

namespace Zalvevex.Common {
	public class MaxMerger : IMerger {
		
		public MaxMerger() { }

		public float MergeFloat (float local, float remote, int localVersion, int remoteVersion) {
			return UnityEngine.Mathf.Max(local, remote);
		}
		public string MergeString (string local, string remote, int localVersion, int remoteVersion) {
			return localVersion >= remoteVersion ? local : remote;
		}
		public int MergeInt (int local, int remote, int localVersion, int remoteVersion) {
			return UnityEngine.Mathf.Max(local, remote);
		}

	}


}
