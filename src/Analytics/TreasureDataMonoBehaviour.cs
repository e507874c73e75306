/*
 * Links the Unity lifecycle to TreasureDataService: events are sent when the app pauses, and the
 * session ends on game restart and when this object is destroyed.
 */
namespace Zalvevex.Analytics
{
    using UnityEngine;
    using Zenject;
    using Zalvevex.Common;
    using Zalvevex;
    public class TreasureDataMonoBehaviour : MonoBehaviour, IGameRestart
    {
        #region Private Fields
        // Manual injections
        [Inject]
        private TreasureDataService _service;
        #endregion

        #region Unity Events

        void OnApplicationPause(bool pauseStatus)
        {
            // Only pausing (true) sends; resuming (false) does nothing.
            if (pauseStatus)
                _service.SendEvents();
        }

        #endregion

        #region Public methods

        public void OnGameRestart()
        {
            _service.EndSession();
        }

        #endregion

        #region Events Unity

		void OnDestroy ()
		{
			_service.EndSession ();
		}
		#endregion
	}
}
