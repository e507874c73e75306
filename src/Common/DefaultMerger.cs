/*
 * Resolves a conflict between a local and a remote value of any supported type by keeping the side
 * with the higher version, with ties going to local; for example, versions 3 and 3 keep local.
 */
using UnityEngine;
using Zalvevex.Common;

namespace Zalvevex.Common {
	public class DefaultMerger : IMerger {
		

		public DefaultMerger() { }

		public float MergeFloat (float local, float remote, int localVersion, int remoteVersion) {
			return localVersion >= remoteVersion ? local : remote;
		}
		public string MergeString (string local, string remote, int localVersion, int remoteVersion) {
			return localVersion >= remoteVersion ? local : remote;
		}
		public int MergeInt (int local, int remote, int localVersion, int remoteVersion) {
			return localVersion >= remoteVersion ? local : remote;
		}

	}


}
