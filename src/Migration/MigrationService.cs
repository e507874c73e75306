/*
 * Runs every injected migration in list order against a saved version, and turns the app's dotted
 * version string into one comparable integer.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zalvevex.Migration
{
	public class MigrationService
	{
		private readonly List<IMigration> _scripts;

		public MigrationService(List<IMigration> scripts)
		{
			_scripts = scripts;
		}

		public void Run(int saveVersion)
		{
			// Each migration decides for itself whether it applies to saveVersion.
			foreach (var script in _scripts)
			{
				script.DoMigration(saveVersion);
			}
		}

		public int CurrentVersion
		{
			get
			{
				return ParseVersion(Application.version);
			}
		}

		/// <summary>
		/// Needs exactly three numeric parts separated by dots, or it returns 0. "2.5.7" gives
		/// 20507, while "1.3" or "1.a.2" give 0.
		/// </summary>
		public int ParseVersion(string versionString)
		{
			if (string.IsNullOrEmpty(versionString))
			{
				return 0;
			}

			string[] subStrings = versionString.Split(new char[] { '.' });

			if (subStrings == null || subStrings.Length != 3)
			{
				return 0;
			}

			int version = 0;
			int[] versionNumbers = new int[3];

			for (int pos = 0; pos < 3; pos++)
			{
				if (!int.TryParse(subStrings[pos], out versionNumbers[pos]))
				{
					return 0;
				}
			}

			version = versionNumbers[0] * 10000 + versionNumbers[1] * 100 + versionNumbers[2];

			return version;
		}
	}
}
