/*
 * Migration that, for saves older than its version, rebuilds experience and level from stored
 * values and unlocks tricks up to that level. MigrateExpAndLevel must run first, because
 * UnlockTricksToLevel reads the level it writes into the meta context.
 */
using Zalvevex.Common;

namespace Zalvevex.Migration
{
	public class ExpAndLevelSaveMigration : IMigration
	{
		private readonly Contexts _contexts;
		private readonly GameConfig _gameConfig;
		private readonly TricksService _tricksService;

		public ExpAndLevelSaveMigration(Contexts contexts, GameConfig gameConfig, TricksService tricksService)
		{
			_contexts = contexts;
			_gameConfig = gameConfig;
			_tricksService = tricksService;
		}

		public void DoMigration(int saveVersion)
		{
			if (Version() > saveVersion)
			{
				MigrateExpAndLevel();
				UnlockTricksToLevel();
			}
		}

		private void MigrateExpAndLevel()
        {
			// Missing keys default to level 1 and zero points.
			int level = PersistentStorage.GetInt("tbs.experience.level", 1);
			SecureInt exp = new SecureInt(PersistentStorage.GetInt("tbs.experience.points", 0));

			// Clamps experience into the stored level's range: if level 3 starts at 100 points and
			// level 4 at 200, a stored 50 becomes 101, 250 becomes 199 and 150 stays.
			if (exp.Value < ExperienceManager.PointsForLevel(level))
            {
				exp.Value = ExperienceManager.PointsForLevel(level) + 1;
            }
			else if (exp.Value >= ExperienceManager.PointsForLevel(level + 1))
            {
				exp.Value = ExperienceManager.PointsForLevel(level + 1) - 1;
			}

			MetaContext meta = _contexts.meta;
			meta.ReplacePlayerExperience(exp);
			meta.ReplacePlayerLevel(level);
		}

		private void UnlockTricksToLevel()
		{
			int currentLevel = _contexts.meta.playerLevel.value;

			if ( currentLevel <= 1 )
			{
				return;
			}

			foreach (Trick trick in _gameConfig.trickConfig.Tricks)
			{
				// A trick gets a new UnlockedTrick entity only when its required level is at or
				// below the current level and it is not unlocked yet.
				if ( trick.RequiredLevel <= currentLevel &&
				!_tricksService.IsTrickUnlocked(trick.TrickHash, true) )
				{
					_contexts.meta.CreateEntity().AddUnlockedTrick(trick.TrickId, trick.TrickHash);
				}
			}
		}

		public int Version()
		{
			return 10328;
		}
	}
}
