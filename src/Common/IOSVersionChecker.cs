/*
 * Reports an iOS version number that is computed lazily. The IOSVersion getter runs Initialize on
 * a read while _initialized is false, and Initialize stores the value CheckVersion returns, 11.0.
 * IsIOS11 passes 11 to IsEqualOrGreater and returns its result.
 */
namespace Zalvevex.Common
{
	using UnityEngine;

	public class IOSVersionChecker : Manager<IOSVersionChecker>
	{
		#region Private properties

		private float _iOSVersion;
		private bool _initialized;

		#endregion

		#region Public getters/setters

        public float IOSVersion
        {
            get
            {
                if (!_initialized)
                {
                    Initialize();
                }

                return _iOSVersion;
            }
        }

		#endregion

		#region Override methods

		protected override void Initialize()
		{
			_iOSVersion = CheckVersion();
		}
		#endregion

		#region Private methods

		private float CheckVersion()
		{
            float result = 11.0f;

			return result;
		}

		public bool IsEqualOrGreater(float version)
		{
			bool result = false;

			return result;
		}

		public bool IsIOS11()
		{
			return IsEqualOrGreater(11);
		}

		#endregion
	}
}
