/*
 * Runs the startup loading sequence as one coroutine. It loads the CoreLayer scene additively,
 * raises BootNetwork, and waits for network status and version info to appear in the shared meta
 * context. It then loads the listed subscenes and the first location, fades its canvas, raises
 * BootDone and destroys itself, reporting progress from 0 to 1 through OnProgressChanged along the
 * way. If the device is offline or the version is unsupported, the routine stops early, so
 * BootDone is never raised and IsDone stays false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Entitas;
using UnityEngine.SceneManagement;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using System;
using DG.Tweening;
using UnityEngine.Purchasing;
using Zenject;

namespace Zalvevex {

    public class BootStrapper: MonoBehaviour
    {
        [Tooltip("Add references to assets that should be loaded to memory on startup.")]
        public UnityEngine.Object[] assetToPreload;
        public List<string> subscenesToLoad;

        private CanvasGroup _canvas;
        private LoadingIndicator _indicator;
        /// <summary>
        /// The events start with an empty handler so they can be invoked without a null check when
        /// nobody has subscribed.
        /// </summary>
        public static event Action BootNetwork = () => {};
        public static event Action BootDone = () => { };
        public event Action<float> OnProgressChanged = (a) => { };
        public static bool IsDone { get; protected set; }

        [Inject]
        private readonly GameRestartService _restartService;


		private void Start()
        {
            _indicator =  GetComponentInChildren<LoadingIndicator>();
            if (_indicator != null)
            {
                _indicator.On();
            }

            // This canvas group is faded out at the end of LoadRoutine.
            _canvas = GetComponentInChildren<CanvasGroup>();
            StartCoroutine(LoadRoutine());
		}

        IEnumerator LoadRoutine()
        {
            Scene coreScene = SceneManager.GetSceneByName("CoreLayer");
            OnProgressChanged(0);
            yield return null;

            // CoreLayer is loaded only when it is not already open, so an open copy is never
            // loaded a second time.
            if (!coreScene.isLoaded)
            {
                AsyncOperation asyncOp = SceneManager.LoadSceneAsync("CoreLayer", LoadSceneMode.Additive);
                while (!asyncOp.isDone)
                {
                    yield return null;
                    // Scene loading fills the first quarter of the progress bar: an operation
                    // progress of 0.5 reports 0.125.
                    OnProgressChanged(Mathf.Lerp(0, 0.25f, asyncOp.progress));
                    yield return null;
                }
            }

            BootNetwork();

            Manager<AnalyticsManager>.Instance.LogEvent(CommonEvents.BOOT_STARTED);

            yield return null;
            OnProgressChanged(0.25f);
            yield return null;

            GC.Collect();
            // Network status is written into the meta context after BootNetwork has been raised;
            // it is polled every half second rather than every frame.
            while (!Contexts.sharedInstance.meta.hasCurrentNetworkStatus)
            {
                yield return new WaitForSeconds(0.5f);
            }
            var isOnline = Contexts.sharedInstance.meta.currentNetworkStatus.status.InternetConnectionAvailable;

            // When offline, the routine ends here, leaving the loading screen up and IsDone false.
            if (!isOnline)
            {
                yield break;
            }

            yield return StartCoroutine(LoadSubscenes());
            OnProgressChanged(0.45f);

			// Version info is polled the same way, and flagCheckVersion is set only once it
			// exists.
			while(!Contexts.sharedInstance.meta.hasVersionInfo){
				yield return new WaitForSeconds(0.5f);
			}
			Contexts.sharedInstance.meta.flagCheckVersion = true;
			OnProgressChanged(0.5f);
            if (!Contexts.sharedInstance.meta.versionInfo.isCurrentVersionSupported)
            {
                yield break;
            }
            OnProgressChanged(0.55f);
            LocationManager.SetupAndLoadFirstLocation();
            yield return null;
            OnProgressChanged(0.8f);
            yield return null;
            GC.Collect();

            // While the location loads, the bar moves from 0.8 to 0.95 following
            // SubSceneManager.LoadProgress; for example, 0.5 gives 0.875.
            while (LocationManager.IsLoading)
            {
                yield return null;
                OnProgressChanged(Mathf.Lerp(0.8f, 0.95f, SubSceneManager.LoadProgress));
            }

            GC.Collect();
            yield return null;
            OnProgressChanged(0.98f);
            yield return null;
            yield return null;
            yield return new WaitForSeconds(0.5f);
            yield return null;
            Resources.UnloadUnusedAssets();
            GC.Collect();

            OnProgressChanged(1f);
			yield return new WaitForEndOfFrame();
            Manager<AnalyticsManager>.Instance.LogEvent(CommonEvents.BOOT_DONE);

			_canvas.DOFade(0, 0.4f);

            BootDone();

            // Unity defers Destroy until the end of the frame, so the next line still runs.
            Destroy(gameObject);
            IsDone = true;
			
		}

        IEnumerator LoadSubscenes()
        {
            // Subscenes load one after another in list order, each waiting for its AsyncOperation;
            // an empty list costs only one frame.
            foreach (var subsceneName in subscenesToLoad)
            {
                AsyncOperation op = SceneManager.LoadSceneAsync(subsceneName, LoadSceneMode.Additive);
                yield return op;
            }
            yield return null;
        }

    }

} // namespace Zalvevex
