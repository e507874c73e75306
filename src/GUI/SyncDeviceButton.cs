/*
 * Drives a button that links this device with the cloud save. When clicked with Play Games
 * authenticated, it shows an error modal if there is no internet; otherwise it shows a modal
 * choosing local or cloud data, then a confirmation in the same window. Confirming local marks the
 * device synced and saves at once. Confirming cloud shows a wait panel and loads storage, and
 * HandleSyncComplete finishes the job when PersistentStorage raises Loaded. Refresh keeps
 * interactivity, material and label in step with the synced state.
 */
using GooglePlayGames;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevex.GUI {
	public class SyncDeviceButton : MonoBehaviour, IGameRestart {
		[SerializeField] protected Sprite   _loadingSprite;
		[SerializeField] protected bool     _forceMode;
		[SerializeField] protected Material _inactiveMaterial;
		[SerializeField] protected Sprite   _activeButton;
		[SerializeField] protected LocalizeLabel _label;

		ModalWindow _syncModal;

		/// <summary>
		/// Set only when a cloud load was started here, so HandleSyncComplete ignores Loaded events
		/// raised by other loads.
		/// </summary>
		private bool _isSyncing;
		private Image _image;
		private Button _button;
		private LongPressHandler _longPress;

		private void Start() {
			PersistentStorage.Loaded.Add(HandleSyncComplete);
			Refresh();
		}

		public void OnGameRestart() {
			PersistentStorage.Loaded.Remove(HandleSyncComplete);
		}


		protected void Refresh() {
			// Components are fetched lazily because Refresh runs from Awake, OnEnable and Start,
			// whichever comes first.
			if ( _button == null ) {
				_button = GetComponent<Button>();
			}

			if ( _longPress == null ) {
				_longPress   = GetComponent<LongPressHandler>();
			}

			if(_image == null) {
				_image = GetComponent<Image>();
			}
			// With _forceMode on, the button always acts as synced: it is not interactable, uses
			// the inactive material and shows the "sync.isSynced" label.
			var isSynced = CloudSaveManager.IsDeviceSynced || _forceMode;

			_button.interactable = !isSynced;

			// Clearing listeners first keeps repeated refreshes from stacking Click handlers.
			_longPress.onLongPress.RemoveAllListeners();
			_button.onClick.RemoveAllListeners();

			if ( !PlayGamesPlatform.Instance.IsAuthenticated()) {
				// The Click listener may still be added below, so Click checks authentication
				// again itself.
				_button.interactable = false;
			}

			if ( !isSynced ) {
				_button.onClick.AddListener( Click );
				_image.material = null;
			} else {
				_image.material = _inactiveMaterial;
			}
			_label.SetLocalizedText( !isSynced ? "SyncDevice" : "sync.isSynced");
		}

		public void OnEnable() {
			Refresh();
		}

		public void Awake() {
			Refresh();
		}

		public void Click() {
			if(enabled && PlayGamesPlatform.Instance.IsAuthenticated()) {
				ShowSyncModal();
			}
		}

		private void ShowSyncModal() {
			if ( !Contexts.sharedInstance.meta.currentNetworkStatus.status.InternetConnectionAvailable ) {

				var serverDownParams = new ModalWindowParams();
				
				serverDownParams.Header = LocalizationManager.GetLocalizedText("attention_header");
				serverDownParams.Content = LocalizationManager.GetLocalizedText("SERVER_ERROR");
				serverDownParams.Position = TextAnchor.MiddleCenter;
				serverDownParams.CloseEnable = false;
				_syncModal                        = ModalManager.PushWindow();
				_syncModal.Show( serverDownParams, new[] {
					new ButtonSetUp( LocalizationManager.GetLocalizedText( "Ok" ) ),
				} );
				return;
			}

			var modalWindowParams = new ModalWindowParams();

			modalWindowParams.Content  = LocalizationManager.GetLocalizedText("CloudSync_msg");
			modalWindowParams.Header   = LocalizationManager.GetLocalizedText("CloudSync_header");
			modalWindowParams.Position = TextAnchor.MiddleCenter;
			modalWindowParams.CloseEnable = true;
			_syncModal                        = ModalManager.PushWindow();
			_syncModal.Show( modalWindowParams, new[] {
				new ButtonSetUp( LocalizationManager.GetLocalizedText( "CloudSync_btn_local" ), () => ShowConfirmationModal( true ), null, false ),
				new ButtonSetUp( LocalizationManager.GetLocalizedText( "CloudSync_btn_cloud" ), () => ShowConfirmationModal( false ), null, false ),
			} );
		}


		/// <summary>
		/// Reuses the window opened by ShowSyncModal, so ShowSyncModal must have run first.
		/// </summary>
		private void ShowConfirmationModal(bool isLocal){
			var modalWindowParams = new ModalWindowParams();
			modalWindowParams.Position = TextAnchor.MiddleCenter;
			modalWindowParams.Header   = LocalizationManager.GetLocalizedText("CloudSync_warning_hdr");
			modalWindowParams.Content = LocalizationManager.GetLocalizedText(isLocal ? "CloudSync_local_warning" : "CloudSync_cloud_warning");
			modalWindowParams.CloseEnable = true;
			_syncModal.Show(modalWindowParams, new[] {
				new ButtonSetUp( LocalizationManager.GetLocalizedText( "Ok" ), () => ShowWaitInfo(isLocal), null, false ),
				new ButtonSetUp( LocalizationManager.GetLocalizedText( "Cancel" ) ),
			} );
		}

		private void ShowWaitInfo(bool isLocal){
			_syncModal.ClosePanel();
			// SetSyncCompleted is called on both paths before any load or save. SyncThisDevice
			// gets false right away on the local path, but true on the cloud path only after
			// Loaded arrives.
			CloudSaveManager.SetSyncCompleted();
			_isSyncing = true;

			if(!isLocal) {
				if ( WaitPanel.Instance != null ) {
					WaitPanel.Instance.Show(false);
				}
				PersistentStorage.Load( true );
			} else {
				CloudSaveManager.SyncThisDevice(false);
				PersistentStorage.Save(false);
				Refresh();
			}
		}

		private void HandleSyncComplete() {
			if ( _isSyncing ) {
				CloudSaveManager.SyncThisDevice( true );
				PersistentStorage.Save( false );
				if ( WaitPanel.Instance != null ) {
					WaitPanel.Instance.Hide();
				}
				Refresh();
			}
			_isSyncing = false;
		}
	}
}
