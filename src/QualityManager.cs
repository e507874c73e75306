/*
 * Picks a quality level at initialization from the androidLevels table, matching the device's CPU
 * count and frequency, and applies it to Unity's quality settings. HasLevel lets callers test
 * whether the chosen level reaches a threshold.
 */
namespace Zalvevex {
  using System.Collections.Generic;
  using Zalvevex.Common;
  using UnityEngine;

  public class QualityManager : Manager<QualityManager> {
    private const string logTag = "quality";

    [System.Serializable]
    public struct Entry {
      public float cpuFrequency;
      public int cpuCount;
      public QualityLevel level;
    }

    public List<Entry> androidLevels;

    public delegate void Handler(QualityLevel newLevel);

    ///
    /// Invoked when <see cref="Level"/> changes.
    ///
    public static event Handler QualityChanged = (a) => { };

    public enum QualityLevel {
      NONE,
      LOW,
      MED,
      HIGH,
      ULTRA,
    }

    private QualityLevel _level;

    protected override void Initialize() {
      Screen.sleepTimeout = 30;
      androidLevels.Sort((x, y) => x.level.CompareTo(y.level));
      // After sorting by level, the last entry whose CPU needs are both met wins, so the highest
      // qualifying level is chosen; no match gives LOW.
      var maxIndex = androidLevels.FindLastIndex(e => e.cpuCount <= SystemInfo.processorCount && e.cpuFrequency <= SystemInfo.processorFrequency);
      _level = maxIndex >= 0 ? androidLevels[maxIndex].level : QualityLevel.LOW;
      HandleQualityChange(Level);
    }

    private System.Collections.IEnumerator TargetFramerateRoutine(int target) {
      yield return new WaitForSeconds(1.0f);
      Application.targetFrameRate = target;
    }

    public static QualityLevel Level { get { return Instance._level; } }

    public static bool HasLevel(QualityLevel level) {
      // Compares by enum order, so a HIGH device also has MED and LOW.
      return (int)level <= (int)Level;
    }

    public void HandleQualityChange(QualityLevel newLevel) {
      // Enum values shift down by one to Unity's quality index, clamped to 0..4: LOW maps to 0,
      // ULTRA to 3, and NONE clamps to 0.
      QualitySettings.SetQualityLevel(Mathf.Clamp((int)newLevel - 1, 0, 4));
    }
  }
}
