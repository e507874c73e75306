/*
 * Contract for one versioned migration step, run with a stored save version.
 */
using System;
using Assets.Source.Utils;
using UnityEngine;

namespace Zalvevex.Migration {
    public interface IMigration {
        int Version();

        void DoMigration(int saveVersion);
    }
}
