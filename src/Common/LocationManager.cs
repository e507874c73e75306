/*
 * Chooses, persists and loads game locations, each of which is a sub-scene listed in the injected
 * GameConfig. The current location is stored in the meta context, and its id is written to
 * PersistentStorage whenever it is set. LoadLocation unloads the current sub-scene and loads the
 * new one. On success its callback sets CurrentLocation, hides the wait panel and raises
 * OnLocationLoaded; on failure it sets IsTimeout and raises the event with the old location.
 * OdrLoadingLocationRoutine is a separate watchdog that stops loading after locationLoadingTimeout
 * seconds. The static members reach their data through Instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Zenject;

namespace Zalvevex.Common
{
	public class LocationManager : Manager<LocationManager>
	{
		const string LocationSaveKey = "LocationManager.ActiveLocation";

		public static float locationLoadingTimeout = 240f;
		public static bool locationDownloaded = false;

		[Inject]
		GameConfig _config;

		[Inject]
		Contexts _contexts;

		[Inject]
		WaitPanelService _waitPanelService;

		static Location _loadingLocation;
		static float _startLoadingTime;

		public static event Action<Location> OnLocationBeganToLoad = delegate { };
		public static event Action<Location> OnLocationLoaded = delegate { };

		//Public functions

		protected override void Initialize()
		{
			base.Initialize();

            // Every configured location is initialized once, when the manager initializes.
            foreach (Location location in _config.locationConfig.locations)
            {
                location.Initialize();
            }

        }

		void Start()
		{
	        // If a location's sub-scene is already loaded, it is adopted as current without being
	        // loaded again.
	        if (!IsLoading && CurrentLocation == null)
	        {
	           foreach (Location location in Locations)
               {
					if (SubSceneManager.IsSubSceneLoaded(location.scene))
	               {
	                  CurrentLocation = location;
	                  break;
	               }
               }
	        }
			LocationManager.Locations.Sort();
		}

		public static void SetupAndLoadFirstLocation()
		{
			LocationManager.Locations.Sort();
			// A saved id takes priority; a missing or unknown id falls back to the configured
			// default location.
			string locationId = PersistentStorage.GetString(LocationManager.LocationSaveKey, string.Empty);
			Location location = LocationManager.GetLocationById(locationId);
			if (location == null)
			{
				location = GetLocationById(Instance._config.locationConfig.defaultLocationId);
			}

			LoadLocation(location);
		}

		public static List<Location> Locations
		{
			get {
                    return Instance._config.locationConfig.locations;
			}
		}

		public static Location CurrentLocation
		{
			get
			{
				// Returns null while the meta context has no current-location component.
				return Instance._contexts.meta.hasCurrentLocation ? Instance._contexts.meta.currentLocation.value : null;
			}
			protected set
			{
				// Setting the location also stores its id locally, marked not to sync, so the
				// choice survives a restart.
				PersistentStorage.SetString(LocationManager.LocationSaveKey, value.id);
				PersistentStorage.SetDontSync(LocationManager.LocationSaveKey);
				Instance._contexts.meta.ReplaceCurrentLocation(value);
			}
		}

		public static void SaveCurrentLocation() {
			PersistentStorage.SetString(LocationManager.LocationSaveKey, CurrentLocation.id);
		}

        public static Location DefaultLocation {
            get {
                return GetLocationById(Instance._config.locationConfig.defaultLocationId);
            }
        }

        public static Location GetLocationById(string locationId)
		{
			// List.Find returns null when no location has the given id.
			return Locations.Find (l => l.id == locationId);
		}

		public static bool IsLoading { get; protected set; }

		public static bool IsTimeout { get; protected set; }

		public static void LoadLocation(Location location)
		{

			// An unowned location is replaced by the first owned location in list order.
			if (!location.IsOwned)
			{
				LoadLocation (Locations.Find (l => l.IsOwned));
				return;
			}

			IsLoading = true;
			OnLocationBeganToLoad.Invoke(location);

			if (CurrentLocation != null) {
				SubSceneManager.UnloadSubScene (CurrentLocation.scene, true);
			}

			_startLoadingTime = Time.realtimeSinceStartup;

			SubSceneManager.LoadSubScene(location.scene, delegate(SubScene subScene) {
				if (subScene != null)
				{
					CurrentLocation = location;
					IsLoading = false;
					// The location's scene objects are hidden while the AR flag is set.
					SubSceneManager.GetSubScene (location.scene).SceneObjects.SetActive (!Instance._contexts.meta.flagAR);
					AnalyticsManager.Instance.LogEvent (SpecificEvents.LOCATION_LOADED, "sceneName", location.scene);
					Instance._waitPanelService.Hide();
					OnLocationLoaded.Invoke (location);
				}
				else
				{
					IsTimeout = true; IsLoading = false;
					Instance._waitPanelService.Hide();
					// On a null sub-scene, CurrentLocation was never replaced, so listeners
					// receive the previous location.
					OnLocationLoaded.Invoke (CurrentLocation);
				}
			}, location.odrTag);
		}

		public static IEnumerator OdrLoadingLocationRoutine(){
			while (IsLoading) {
				// Uses real time since the load started; with the default 240 and a start at 10 s,
				// loading is aborted once real time passes 250 s.
				if (Time.realtimeSinceStartup - _startLoadingTime > LocationManager.locationLoadingTimeout)
				{
					IsTimeout = true;
					SubSceneManager.StopLoadRoutines();
					// Clearing IsLoading here ends the loop after the next wait.
					IsLoading = false;
					yield return null;
				}
				yield return new WaitForSeconds(0.1f);
			}
		}

		

		#region Geometria AR
		public void SetUpGeometry(bool isOn)
		{
			// Shows or hides the current location's scene objects.
			SubSceneManager.GetSubScene (CurrentLocation.scene).SceneObjects.SetActive (isOn);
		}
		#endregion Geometria AR
	}
}
