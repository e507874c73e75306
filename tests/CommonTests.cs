using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Zalvevex;
using Zalvevex.Common;
using Xunit;

namespace Tests
{
    // The game's own classes: pure logic on a reset engine with an empty save in its own folder, the alert queue on the booted game.
    [Collection("Engine")]
    public class CommonTests : IDisposable
    {
        readonly string _oldDataPath = Engine.PersistentDataPath;
        readonly float _oldFrameLength = Engine.FrameLength;
        readonly string _dataPath = Path.Combine(Path.GetTempPath(), "common-tests-" + Guid.NewGuid().ToString("N"));

        public CommonTests()
        {
            Engine.Reset();
            Engine.PersistentDataPath = _dataPath;
            PersistentStorage.Load(false);
        }

        public void Dispose()
        {
            GameHost.ShutDown();
            Engine.FrameLength = _oldFrameLength;
            Engine.PersistentDataPath = _oldDataPath;
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        // Engine memory and PlayerPrefs dropped: only what was written to disk comes back.
        static void Reload()
        {
            Engine.Reset();
            PersistentStorage.Load(false);
        }

        [Fact]
        public void StorageKeepsEveryTypeThroughSaveAndFreshLoadAndGivesDefaultsWhenMissing()
        {
            var date = new DateTime(2021, 3, 4, 5, 6, 7, DateTimeKind.Utc);
            PersistentStorage.SetBool("t.bool", true);
            PersistentStorage.SetInt("t.int", -42);
            PersistentStorage.SetLong("t.long", 1L << 40);
            PersistentStorage.SetString("t.string", "héllo");
            PersistentStorage.SetDate("t.date", date);
            PersistentStorage.SetStringList("t.list", new List<string> { "a", "b" });
            // Objects are kept by reference: a change made after SetObject is saved too.
            var stats = new StatsData();
            PersistentStorage.SetObject("t.stats", stats);
            stats.GetTrickStats("bounce").perfectCount = 3;
            PersistentStorage.SetInt("t.deleted", 1);
            PersistentStorage.Save();
            PersistentStorage.DeleteKey("t.deleted");
            Assert.False(PersistentStorage.HasKey("t.deleted"));
            PersistentStorage.Save();

            Reload();

            Assert.True(PersistentStorage.GetBool("t.bool"));
            Assert.Equal(-42, PersistentStorage.GetInt("t.int"));
            Assert.Equal(1L << 40, PersistentStorage.GetLong("t.long"));
            Assert.Equal("héllo", PersistentStorage.GetString("t.string"));
            Assert.Equal(date, PersistentStorage.GetDate("t.date"));
            Assert.Equal(DateTimeKind.Utc, PersistentStorage.GetDate("t.date").Kind);
            Assert.Equal(new List<string> { "a", "b" }, PersistentStorage.GetStringList("t.list"));
            var loaded = PersistentStorage.GetObject<StatsData>("t.stats");
            Assert.NotSame(stats, loaded);
            Assert.Equal(3, loaded.GetTrickStats("bounce").perfectCount);
            // A key deleted after an earlier save is gone from disk too.
            Assert.False(PersistentStorage.HasKey("t.deleted"));
            Assert.Equal(5, PersistentStorage.GetInt("t.deleted", 5));

            Assert.True(PersistentStorage.GetBool("t.none.bool", true));
            Assert.Equal(7L, PersistentStorage.GetLong("t.none.long", 7L));
            Assert.Null(PersistentStorage.GetString("t.none.string"));
            Assert.Equal(default(DateTime), PersistentStorage.GetDate("t.none.date"));
            Assert.Null(PersistentStorage.GetStringList("t.none.list"));
            Assert.Null(PersistentStorage.GetObject<StatsData>("t.none.stats"));
            // A value of the wrong form reads as the default.
            Assert.Equal(9, PersistentStorage.GetInt("t.string", 9));
        }

        // Push puts an event in front; each runs only when the one before calls next (a second
        // call skips nothing); onDone comes last, also one added while the chain runs.
        [Fact]
        public void EventChainRunsPushedFirstThenQueuedInTurnThenOnDone()
        {
            var queue = new EventChainQueue();
            var log = new List<string>();
            var nexts = new List<Action>();
            foreach (var name in new[] { "a", "b" })
                queue.Enqueue(next => { log.Add(name); nexts.Add(next); });
            queue.Push(new EventChainQueue.ChainedEvent(next => { log.Add("pushed"); nexts.Add(next); }));

            queue.NotifyAll(() => log.Add("done1"));
            Assert.Equal(new[] { "pushed" }, log);
            queue.NotifyAll(() => log.Add("done2"));
            Assert.Equal(new[] { "pushed" }, log);
            nexts[0]();
            nexts[0]();
            Assert.Equal(new[] { "pushed", "a" }, log);
            nexts[1]();
            nexts[2]();

            Assert.Equal(new[] { "pushed", "a", "b", "done1", "done2" }, log);
            Assert.True(queue.IsEmpty);
        }

        // Frames of 0.25 s: a 0.5 s call fires on frame 2, an aborted one never, and only a
        // real-time one runs on while the time scale is 0.
        [Fact]
        public void TimerFiresOnTheFrameLoopAtTheRightFrameAndAbortCancels()
        {
            Engine.FrameLength = 0.25f;
            var fired = new List<string>();
            Timer.InvokeDelayed(0.5f, () => fired.Add("half"));
            var aborted = Timer.InvokeDelayed(0.25f, () => fired.Add("aborted"));
            aborted.Abort();

            Engine.Step();
            Assert.Empty(fired);
            Engine.Step();
            Assert.Equal(new[] { "half" }, fired);

            Time.timeScale = 0f;
            Timer.InvokeDelayed(0.25f, () => fired.Add("scaled"));
            Timer.InvokeDelayed(0.25f, () => fired.Add("real"), true);
            Engine.Step(3);
            Assert.Equal(new[] { "half", "real" }, fired);
        }

        class WaitingAlert : Alert
        {
            readonly string _name;
            readonly List<string> _log;
            public Action Close;

            public WaitingAlert(string name, List<string> log)
            {
                _name = name;
                _log = log;
            }

            public override void Show(Action completed = null)
            {
                _log.Add(_name);
                Close = completed;
            }
        }

        // Pushed alerts come before queued ones; the next shows only when the one before closes,
        // one queued meanwhile is shown too, and ShowAll's callback waits for the last.
        [Fact]
        public void AlertManagerShowsQueuedAlertsOneAfterAnother()
        {
            GameRun.Boot();
            var manager = Manager<AlertManager>.Instance;
            var log = new List<string>();
            var first = new WaitingAlert("queued1", log);
            var second = new WaitingAlert("queued2", log);
            var pushed = new WaitingAlert("pushed", log);
            var late = new WaitingAlert("late", log);
            manager.EnqueueAlert(first);
            manager.EnqueueAlert(second);
            manager.PushAlert(pushed);

            manager.ShowAll(() => log.Add("done"));
            Assert.Equal(new[] { "pushed" }, log);
            pushed.Close();
            manager.EnqueueAlert(late);
            first.Close();
            Assert.Equal(new[] { "pushed", "queued1", "queued2" }, log);
            second.Close();
            late.Close();

            Assert.Equal(new[] { "pushed", "queued1", "queued2", "late", "done" }, log);
            Assert.True(manager.IsEmpty);
        }

        // Texts come from Resources/Localization; an unknown system language falls back to
        // English, and a missing key gives the default text or else the key.
        [Theory]
        [InlineData(SystemLanguage.English, "Cancel", null, "Cancel")]
        [InlineData(SystemLanguage.German, "Confirm_Buy", null, "Confirm purchase")]
        [InlineData(SystemLanguage.English, "no_such_key", null, "no_such_key")]
        [InlineData(SystemLanguage.English, "no_such_key", "Fallback", "Fallback")]
        public void LocalizationFallsBackToEnglishThenDefaultThenKey(SystemLanguage system, string key, string defaultText, string expected)
        {
            var before = Engine.Language;
            Engine.Language = system;
            try
            {
                Assert.Equal(expected, LocalizationManager.GetLocalizedText(key, defaultText));
            }
            finally
            {
                Engine.Language = before;
            }
        }
    }
}
