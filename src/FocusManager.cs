/*
 * Tracks focus points earned from perfect tricks in Endless state and turns them into frenzy
 * levels, with the score multiplier doubling per level. HandleTrickMade feeds AddFocus, which
 * raises the level once points reach FocusLimit. Update drains points after a delay and counts
 * frenzy time down, dropping the level to zero when it runs out. Static accessors read the
 * singleton instance, and registered callbacks add bonus focus per perfect trick and bonus seconds
 * to frenzy duration. Per round it counts frenzies and records the best level reached in each into
 * FrenzyHistory.
 */
namespace Zalvevex {
  using System.Collections.Generic;
  using Zalvevex.Common;
  using UnityEngine;
  using Zenject;

  public class FocusManager : Manager<FocusManager> {
    public delegate float FocusPointBonusCallback();

    public delegate float FrenzyTimeBonusCallback();

    public static BetterEvent<float> FocusChanged = new BetterEvent<float>(10);

    public static BetterEvent FrenzyLevelIncreased = new BetterEvent(10);

    public static BetterEvent FrenzyLevelDropped = new BetterEvent(10);

    private float _focusPoints;

    private float _dropStart;

    [SerializeField]
    protected float _baseFocusLimit = 20;

    [SerializeField]
    protected float _dropRate = 2;

    [SerializeField]
    protected float _dropDelay = 0.1f;

    [SerializeField]
    protected float _frenzyDuration = 5f;

    [SerializeField]
    protected float _stallTrickFocusAmount = 10f;

    private int _frenzyLevel;
    private int _bestLevelInFrenzy;

    private float _frenzyProgress;
    private float _frenzyDropSpeed;

    private List<FocusPointBonusCallback> _focusCallbacks;
    private List<FrenzyTimeBonusCallback> _frenzyCallbacks;
    private List<int> _frenzyHistory;

    private GameStateService _gameStateService;

    /// <summary>
    /// Returns true only before any frenzy and while focus is under a third of the limit, e.g. 6 of
    /// 20 points gives 0.3, so true.
    /// </summary>
    public static bool MissedTrickHandler(FailReason reason) {
      return FrenzyLevel < 1 && FocusProgress < 0.33f;
    }

    ///
    /// Called on ScoreFunction by TrickManager to change score.
    ///
    public static int ScoreHandler(TrickScore scoreType) {
      // Every trick score type gets the same factor, the frenzy multiplier 1 << level, so level 0
      // gives 1 and level 3 gives 8.
      return FrenzyMultiplier;
    }

    /// <summary>
    /// The limit grows 20% per frenzy level: with base 20, level 0 gives 20 and level 2 gives 20 *
    /// 1.4 = 28.
    /// </summary>
    public static float FocusLimit { get { return Instance._baseFocusLimit * (Instance._frenzyLevel * 0.2f + 1); } }

    ///
    /// Current points towards frenzy level up.
    ///
    public static float Focus { get { return Instance._focusPoints; } }

    ///
    /// [0..1] the progress towards frenzy level up.
    ///
    public static float FocusProgress { get { return Instance._focusPoints / FocusLimit; } }

    ///
    /// Current FrenzyLevel.
    ///
    public static int FrenzyLevel { get { return Instance._frenzyLevel; } }

    ///
    /// FrenzyLevel multiplier
    ///
    public static int FrenzyMultiplier { get { return 1 << Instance._frenzyLevel; } }

    ///
    /// [0..1] the progress towards frenzy level down.
    ///
    public static float FrenzyProgress { get { return Instance._frenzyProgress; } }

    public static float BaseFrenzyDuration { get { return Instance._frenzyDuration; } }

    /// <summary>
    /// Sums every registered bonus callback on each read, so base 5 with one callback returning 2
    /// yields 7 seconds.
    /// </summary>
    public static float FrenzyDuration {
      get {
        float frenzyTime = 0;
        for(int i = 0;i < Instance._frenzyCallbacks.Count;i++) {
          frenzyTime += Instance._frenzyCallbacks[i].Invoke();
        }
        return Instance._frenzyDuration + frenzyTime;
      }
    }

    public static void RegisterFrenzyTimeCallback(FrenzyTimeBonusCallback callback) {
      Instance._frenzyCallbacks.Add(callback);
    }

    public static void RemoveFrenzyTimeCallback(FrenzyTimeBonusCallback callback) {
      // Does nothing when no instance exists; the other register and remove methods dereference
      // Instance unconditionally.
      if(!HasInstance) {
        return;
      }
      Instance._frenzyCallbacks.Remove(callback);
    }

    ///
    /// Register the Callback that is called after each perfect landing
    /// to add focus points
    ///
    public static void RegisterFocusPointsCallback(FocusPointBonusCallback callback) {
      Instance._focusCallbacks.Add(callback);
    }

    ///
    /// Remove the Callback registered with <see cref="RegisterFocusPointsCallback"/>
    ///
    public static void RemoveFocusPointsCallback(FocusPointBonusCallback callback) {
      Instance._focusCallbacks.Remove(callback);
    }

    ///
    /// True if >0 focus level aka <see cref="FrenzyLevel"/>.
    ///
    public static bool IsFrenzy { get { return Instance._frenzyLevel > 0; } }

    /// <summary>
    /// Number of frenzies entered this round: incremented only on the step from level 0 to 1, reset
    /// on round start and in Start.
    /// </summary>
    public static int FrenzyCount { get; private set; }

    public static List<int> FrenzyHistory { get { return Instance._frenzyHistory; } }

    protected override void Awake() {
      base.Awake();

      // Lists are created in Awake so callers registering callbacks from their own Start find them
      // ready.
      _frenzyHistory = new List<int>(5);
      _focusCallbacks = new List<FocusPointBonusCallback>();
      _frenzyCallbacks = new List<FrenzyTimeBonusCallback>();
    }

    [Inject]
    private void Init(GameStateService gameStateService) {
      _gameStateService = gameStateService;
    }

    private void Start() {
      _dropStart = 0;
      _frenzyLevel = 0;
      FrenzyCount = 0;
    }

    private void OnEnable() {
      RoundManager.Finished.Add(HandleRoundFinished);
      RoundManager.Started.Add(HandleRoundStarted);
      RoundManager.TrickMade.Add(HandleTrickMade);
      RoundManager.TrickMissed.Add(HandleTrickMissed);
    }

    private void OnDisable() {
      RoundManager.Started.Remove(HandleRoundStarted);
      RoundManager.Finished.Remove(HandleRoundFinished);
      RoundManager.TrickMade.Remove(HandleTrickMade);
      RoundManager.TrickMissed.Remove(HandleTrickMissed);
    }

    private void HandleTrickMissed(FailReason reason) {
    }

    private void HandleTrickMade(RoundManager.TrickMadeData data) {
      // Focus is only earned in Endless state, and only perfect tricks earn any.
      if(_gameStateService.CurrentState != GameState.Endless) {
        return;
      }
      // A stall trick in progress earns the serialized stall amount instead of 1; callback bonuses
      // are added on top, e.g. 10 + 2 = 12.
      var focusAmount = TrickManager.CurrentState is StallTrickState ? _stallTrickFocusAmount : 1;
      if(data.score == TrickScore.Perfect) {
        float bonus = 0;
        for(int i = 0;i < _focusCallbacks.Count;i++) {
          bonus += _focusCallbacks[i].Invoke();
        }
        AddFocus(focusAmount + bonus);
      }
    }

    private void Update() {
      // Nothing drains while no round runs or before the time set by AddFocus or
      // SetFocusDropStart.
      if(!RoundManager.IsRunning || Time.time < _dropStart) {
        return;
      }
      // Points drain at _dropRate per second, clamped at zero: at 2 per second, 5 points last 2.5
      // seconds.
      _focusPoints = Mathf.Max(_focusPoints - _dropRate * Time.deltaTime, 0);

      // Frenzy
      _frenzyProgress -= _frenzyDropSpeed * Time.deltaTime;
      // Progress falls from 1 to 0 over FrenzyDuration seconds because _frenzyDropSpeed is its
      // reciprocal; it is reset to 1 on each level-up.
      if(IsFrenzy && _frenzyProgress <= 0) {
        DecreaseFrenzyLevel();
      }
    }

    public void SetFocusDropStart(float dropStartTime) {
      _dropStart = dropStartTime;
    }

    private void HandleRoundStarted() {
      FrenzyCount = 0;
      _bestLevelInFrenzy = 0;
      _frenzyHistory.Clear();
    }

    private void HandleRoundFinished() {
      // Ending a round closes any frenzy, logging its best level, and FocusChanged is raised with
      // 0.
      DecreaseFrenzyLevel();
      FocusChanged.Invoke(0);
    }

    ///
    /// Call to add focus points
    ///
    public static void AddFocus(float amount) {
      var focus = amount;
      Instance._focusPoints += focus;
      // FocusChanged carries the added amount, not the new total.
      FocusChanged.Invoke(focus);
      // Each gain postpones draining by _dropDelay seconds.
      Instance._dropStart = Time.time + Instance._dropDelay;
      // A single gain raises at most one level; excess points are discarded because
      // IncreaseFrenzyLevel zeroes them.
      if(Instance._focusPoints >= FocusLimit) {
        Instance.IncreaseFrenzyLevel();
      }
    }

    protected void IncreaseFrenzyLevel() {
      _frenzyLevel++;
      if(FrenzyLevel == 1) {
        FrenzyCount++;
      }
      _bestLevelInFrenzy = Mathf.Max(_bestLevelInFrenzy, _frenzyLevel);
      _focusPoints = 0;

      // Frenzy time restarts at full on every level-up, including further levels during a running
      // frenzy, using the duration with current bonuses.
      _frenzyProgress = 1;
      _frenzyDropSpeed = 1 / FrenzyDuration;

      FrenzyLevelIncreased.Invoke();
    }

    protected void DecreaseFrenzyLevel() {
      _focusPoints = 0;
      if(_frenzyLevel > 0) {
        // A drop ends the whole frenzy at once, returning straight to level 0 rather than one step
        // down; focus is cleared even when no frenzy was active.
        _frenzyLevel = 0;
        _frenzyHistory.Add(_bestLevelInFrenzy);
        _bestLevelInFrenzy = 0;
        FrenzyLevelDropped.Invoke();
      }
    }
  }
}
