using System;

namespace Zalvevex.Common {
	/// <summary>
	/// Implements the cloud file provider with inert members: Save and Load do nothing,
	/// IsDownloaded is always false, and IsTimeout returns a flag that is never set.
	/// </summary>
	public class IosCloudFileProvider: ICloudFileProvider {

		float _startTime;
		float _timeout;
		bool _isTimeout;
		bool _isNewFile;

		public event Action OnCloudSaved;
		public event Action<string> OnCloudLoaded;

		public IosCloudFileProvider () {
		}

		public bool IsTimeout () {
			return _isTimeout;
		}

		public bool IsDownloaded () {
			return false;
		}

		public void Save (string contents) {
		}

		public void Load () {
			var resultStr = string.Empty;
		}



	}

}
