/*
 * Tracks player experience points and level in the shared meta context, loading them from and
 * saving them to persistent storage on its events. AddExperience raises Points and reports the
 * gain through PointsGained, but it does not change the level. A separate LevelUp call advances
 * one level once CanLevelUp holds, and announces it through LeveledUp, analytics and a matches UI
 * refresh. Level thresholds come from the configured curve, indexed by level number, and
 * AddExperience does nothing once the top index is reached.
 */
using Zalvevex.Common;
using UnityEngine.Analytics.Experimental;
using Zenject;
using Zalvevex.Matches;
using UnityEngine;
using UnityEngine.Purchasing;
using Opencoding.CommandHandlerSystem;
using System;
using Zalvevex.GUI;

namespace Zalvevex
{
	public class ExperienceManager : Manager<ExperienceManager>, IGameRestart
	{
		public const string POINTS_KEY = "tbs.experience.points";
		public const string LEVEL_KEY = "tbs.experience.level";

		[Inject]
		private MatchesUIService _uiService;

		protected override void Initialize()
		{
			LoadData();
			// Subscribing after the first load keeps the context in step with later storage
			// reloads and saves; OnGameRestart removes both handlers again.
			PersistentStorage.Loaded += LoadData;
			PersistentStorage.Saving += SaveData;
			CommandHandlers.RegisterCommandHandlers(typeof(ExperienceManager));
		}

		public void OnGameRestart()
		{
			PersistentStorage.Loaded -= LoadData;
			PersistentStorage.Saving -= SaveData;
		}

		public static event System.Action<ExpPointGainData> PointsGained = delegate { };
		public static event System.Action<LevelUpData> LeveledUp = delegate { };

		public static int Points
		{
			get
			{
				return Contexts.sharedInstance.meta.playerExperience.value;
			}

			protected set
			{
				// Reads the current SecureInt, sets its Value and hands it back through
				// ReplacePlayerExperience, which installs it as the context's experience
				// component.
				SecureInt currentPoints = Contexts.sharedInstance.meta.playerExperience.value;
				currentPoints.Value = value;
				Contexts.sharedInstance.meta.ReplacePlayerExperience(currentPoints);
			}
		}

		[CommandHandler]
		public static void AddExperience(int additionalPoints, bool isPerfectChallenge = false, GainSource aSource = GainSource.Default)
		{
			if(IsMaxLevel)
			{
				return;
			}

			// hasGainedLevel reflects whether a level-up is available once these points
			// are added.
			int prevExp = Points;
			// Example: with 80 points, a gain of 30 and a curve entry of 100 for the next level,
			// 110 is not below 100, so hasLevel is true; reaching exactly 100 counts as well.
			bool hasLevel = !(prevExp + additionalPoints < PointsForLevel(Level + 1));

			ExpPointGainData data = new ExpPointGainData
			{
				gainSource = aSource,
				prevPoints = prevExp,
				currentPoints = prevExp + additionalPoints,
				hasGainedLevel = hasLevel,
                forPerfectChallenge = isPerfectChallenge
			};

			// Points are stored before the event fires, so listeners that read Points see the new
			// total; the level stays unchanged until LevelUp is called.
			Points = prevExp + additionalPoints;
			EmitExpGainedEvents(data);
		}

		private static void EmitExpGainedEvents(ExpPointGainData data)
		{
			PointsGained(data);
		}

		public static void LevelUp()
		{
			if (CanLevelUp)
			{
				MetaContext context = Contexts.sharedInstance.meta;
				int lvl = context.playerLevel.value;
				// Pre-increment makes lvl the new level, so a stored level of 3 becomes 4 and
				// analytics receives 3 to 4.
				context.ReplacePlayerLevel(++lvl);

				LevelUpData data = new LevelUpData();
				data.newLevel = lvl;
				Manager<NewUnityAnalyticsManager>.Instance.LevelUp(data.newLevel - 1, data.newLevel);
				Manager<AnalyticsManager>.Instance.LogEvent(SpecificEvents.LEVEL_UP, "level", data.newLevel);
				LeveledUp(data);
				// This method is static, so it reaches the injected UI service through the
				// manager's singleton instance.
				Manager<ExperienceManager>.Instance._uiService.UpdateMachesUI(true);    
			}
		}

		public static int Level
		{
			get
			{
				return Contexts.sharedInstance.meta.playerLevel.value;
			}
		}

		public static bool IsMaxLevel
		{
			get
			{
				// Level defaults to 1 when nothing is stored; with a five-entry curve MaxLevel is
				// 4, so level 4 and above count as max.
				return Level >= GameConfig.Instance.experienceConfig.MaxLevel;
			}
		}

		public static bool CanLevelUp
		{
			get
			{
				// The negated less-than lets an exact match qualify: with curve[Level + 1] = 250,
				// holding 250 points allows a level-up.
				return !IsMaxLevel && !(Points < PointsForLevel(Level + 1));
			}
		}

		public static int PointsForLevel(int level)
		{
			var curve = GameConfig.Instance.experienceConfig.expCurve;
			// The level is used directly as a list index. Any index at or beyond Count throws
			// rather than clamping, and negative levels are not caught by this check.
			if (level < curve.Count)
			{
				return curve[level];
			}

			throw new System.Exception("Invalid level: " + level + ". is it over the cap?");
		}

		public static int LevelCap
		{
			get
			{
				// Counts curve entries, which is one more than MaxLevel.
				return GameConfig.Instance.experienceConfig.expCurve.Count;
			}
		}


		public static int PointsForNextLevel()
		{
			return PointsForLevel(Level + 1);
		}

		private void LoadData()
		{
			MetaContext context = Contexts.sharedInstance.meta;
			// Missing keys default to 0 points and level 1.
			context.ReplacePlayerExperience(
				new SecureInt(PersistentStorage.GetInt(POINTS_KEY, 0)));
			context.ReplacePlayerLevel(PersistentStorage.GetInt(LEVEL_KEY, 1));
		}

		private void SaveData()
		{
			// Runs on the storage Saving event and writes under the same keys that LoadData reads.
			PersistentStorage.SetInt(POINTS_KEY, Points);
			PersistentStorage.SetInt(LEVEL_KEY, Level);
		}
	}
}
