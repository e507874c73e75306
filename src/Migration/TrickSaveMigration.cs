/*
 * Migration that, for saves older than its version, turns per-item ownership keys into
 * unlocked-trick entities for tricks that are not already unlocked.
 */
using System.Collections.Generic;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex.Migration
{
	public class TrickSaveMigration : IMigration
	{
		private readonly Contexts _contexts;
		private readonly GameConfig _gameConfig;

		/// <summary>
		/// Field injection fills this after the constructor runs, so the constructor cannot use it.
		/// </summary>
		[Inject]
		private readonly TricksService _tricksService;

		public TrickSaveMigration(Contexts contexts, GameConfig gameConfig)
		{
			_contexts = contexts;
			_gameConfig = gameConfig;
		}

		public void DoMigration(int saveVersion)
		{
			if (Version() > saveVersion)
			{
				MigrateTrickSaves(saveVersion);
			}
		}

		private void MigrateTrickSaves(int saveVersion)
		{
			List<Trick> tricks = new List<Trick>();
			string key;

			foreach (var trick in _gameConfig.trickConfig.Tricks)
			{
				// A trick counts as owned only when its item's Base key holds exactly 1; a missing
				// key reads as 0.
				key = "tbs.item." + trick.ItemId + ".Base";
				if ( 1 == PersistentStorage.GetInt(key, 0))
				{
					tricks.Add(trick);
				}
			}

			foreach (Trick trick in tricks)
			{
				if ( !_tricksService.IsTrickUnlocked(trick.TrickHash, true) )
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
