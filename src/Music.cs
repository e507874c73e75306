/*
 * Controls background music: an on/off setting kept in PersistentStorage, and a low-pass cutoff on
 * the mixer's musicLowPass parameter. A paused, reusable DOTween tween moves the cutoff toward
 * _cutOffFreq over 0.3 seconds. Opening the gameplay panel restarts the tween, while closing that
 * panel or returning to the main menu plays it backwards. Init must run after Zenject injection,
 * since it registers with the injected GameStateService, and it sets the static instance that the
 * IsEnabled setter relies on.
 */
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.GUI;
using UnityEngine;
using UnityEngine.Audio;
using DG.Tweening;
using Zenject;

namespace Zalvevex
{
    public class Music : BaseInitializable, IGameStateListener, IGameRestart
    {
        [SerializeField]
        protected AudioMixer _audioMixer;
        [SerializeField]
        protected float _cutOffFreq;

        private AudioSource _audioSource;
        private float _currentFreq;
        /// <summary>
        /// Every write goes straight to the mixer, so each tween step changes the filter.
        /// </summary>
        private float Freq
        {
            get
            {
                return _currentFreq;
            }
            set
            {
                _currentFreq = value;
                _audioMixer.SetFloat("musicLowPass", _currentFreq);
            }
        }
        private Tween _tween;
        private const string saveKey = "tbs.music.enabled";
        private static Music _instance;
        private GameStateService _gameStateService;

        [Inject]
        private void Inject(GameStateService gameStateService)
        {
            _gameStateService = gameStateService;
        }

        #region Lifecycle
        private void HandlePanelOpen(PanelOpenData data)
        {
            if (data.openedPanel is GamePlayPanel)
            {
                _tween.Restart();
            }
            else if (data.closedPanel is GamePlayPanel)
            {
                _tween.PlayBackwards();
            }
        }

        public override void Init()
        {
            PanelManager.PanelOpened += HandlePanelOpen;
            _gameStateService.AddGameStateListener(this);
            float currentFreq = 0;
            // If the mixer has no such exposed parameter, GetFloat returns false and Freq keeps
            // its default of 0.
            if (_audioMixer.GetFloat("musicLowPass", out currentFreq))
            {
                Freq = currentFreq;
            }
            // SetAutoKill(false) keeps the tween alive after it finishes, so Restart and
            // PlayBackwards can reuse it. Pause stops it from starting as soon as it is created.
            _tween = DOTween.To(() => Freq, x => Freq = x, _cutOffFreq, 0.3f)
                .SetAutoKill(false).Pause();
            _audioSource = GetComponent<AudioSource>();
            _instance = this;
            // Assigning the property to itself applies the saved setting to the AudioSource and
            // starts playback if it is on. This needs _instance and _audioSource set first, hence
            // its place last.
            IsEnabled = IsEnabled;
        }

        public static bool IsEnabled
        {
            get
            {
                // Defaults to enabled when nothing has been saved.
                return PersistentStorage.GetBool(saveKey, true);
            }
            set
            {
                _instance._audioSource.enabled = value;
                PersistentStorage.SetBool(saveKey, value);
                if (_instance._audioSource.enabled)
                {
                    _instance._audioSource.Play();
                }
            }
        }

        /// <summary>
        /// Changes the source without saving, so IsEnabled still reports the stored choice. Before
        /// Init, the call does nothing.
        /// </summary>
        public static void SetTemporaryEnabled(bool value)
        {
            if (_instance != null && _instance._audioSource != null)
            {
                _instance._audioSource.enabled = value;
                if (value)
                {
                    _instance._audioSource.Play();
                }
            }
        }

        public void OnGameRestart()
        {
            PanelManager.PanelOpened -= HandlePanelOpen;
        }
        #endregion

        public void StateChanged(GameState prev, GameState current)
        {
            if (current == GameState.MainMenu)
            {
                _tween.PlayBackwards();
            }
        }
    }
}
