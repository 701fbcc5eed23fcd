// Events (GEventM), timers (Timer, TimerG), TJson and Currency. Nothing in the game calls
// these yet, so each test drives them the way a caller's Update would, one frame at a time.
using System;
using System.Collections.Generic;
using LitJson;
using RENNOTIA;
using UnityEngine;
using Xunit;

namespace FENDEZA.Tests
{
    public class UtilityTests
    {
        /// <summary>
        /// Steps the engine one frame and then calls update, n times over, so a caller's Update
        /// sees each frame in turn. The TimerG test below counts 60 frames as one second, and the
        /// timer counts in this file fit that rate.
        /// </summary>
        static void Frames(int n, Action update)
        {
            for (int i = 0; i < n; i++) { Engine.Frame(); update(); }
        }

        /// <summary>
        /// Empties GEventM's run queue by calling RunData_Get until it returns null, running each
        /// event as it comes out. Each run is recorded as its owner, plus ":" and the first run
        /// argument when there is one. For example, a RunNewEvent(7, 5) run for "coin" is recorded
        /// as "coin:5".
        /// </summary>
        static List<string> RunQueued()
        {
            var ran = new List<string>();
            GEvent e;
            while ((e = GEventM.I.RunData_Get()) != null) { e.Run(); ran.Add(e._event._owner + (e._event._runArgs == null ? "" : ":" + e._event._runArgs[0])); }
            return ran;
        }

        [Fact]
        public void EventsQueueTheirRunsOncePerOwnerAndFunctionUntilTheOwnerIsRemoved()
        {
            GEventM.Dispose();
            GEventM m = GEventM.I;
            int calls = 0;
            Action<GEvent> fn = e => calls++;
            m.AddEvent("coin", 7, fn);
            m.AddEvent("coin", 7, fn);           // same owner, id and function: kept once
            m.AddEvent("coin", "harvest", fn);   // by name: apart from id 7
            m.AddEvent("coin", "harvest", fn);
            // A second owner on the same id 7 gets its own lambda, so each run of id 7 queues one
            // entry per owner.
            m.AddEvent("menu", 7, e => calls++);
            Assert.True(m.IsEnableEvent("coin"));
            // Turning "coin" off changes what IsEnableEvent reports, but the asserts at 47 show
            // that coin's id-7 runs are still queued and run.
            m.EnableEvent("coin", false);
            Assert.False(m.IsEnableEvent("coin"));

            m.RunEvent(7);
            // RunNewEvent queues the same owners as RunEvent but carries 5 as the first run
            // argument.
            m.RunNewEvent(7, 5);
            m.RunEvent(8);                       // no such event: nothing queued
            // Runs come out in registration order, and RunEvent's runs come before RunNewEvent's.
            // Four calls means one per queued entry: the duplicate at 36 added no second run, and
            // the "harvest" entries do not answer id 7.
            Assert.Equal(new[] { "coin", "menu", "coin:5", "menu:5" }, RunQueued());
            Assert.Equal(4, calls);

            // Removing the owner takes away all of its entries, so IsEnableEvent turns false and
            // only "menu" is left on id 7.
            m.RemoveEventByOwner("coin");
            Assert.False(m.IsEnableEvent("coin"));
            m.RunEvent(7);
            Assert.Equal(new[] { "menu" }, RunQueued());
        }

        [Fact]
        public void TimerCountsDownBySecondsPausesContinuesAndTotals()
        {
            var t = new Timer(3);
            int seconds = 0, finished = 0;
            Action<Timer> second = x => seconds++;
            t.AddSecondEvent(second);
            // The same delegate is added twice, yet seconds rises once per elapsed second, so it
            // is held only once.
            t.AddSecondEvent(second);
            t.AddFinishEvent(x => finished++);
            t.Start();
            // 150 frames is 2.5 s. Two whole seconds have ticked, so two second events fired and
            // _countTime is 3 − 2 = 1.
            Frames(150, t.CountTime);
            Assert.Equal(2, seconds);
            Assert.Equal(1f, t._countTime);
            t.Pause();
            // While the timer is paused, 120 frames pass with no tick.
            Frames(120, t.CountTime);
            Assert.Equal(2, seconds);
            t.Continue();
            // The third second ends the countdown. It fires the finish event instead of a second
            // event, so seconds stays at 2. Counting stops and _countTime goes back to the
            // starting 3.
            Frames(60, t.CountTime);
            Assert.Equal(2, seconds);
            Assert.Equal(1, finished);
            Assert.False(t._isCount);
            Assert.Equal(3f, t._countTime);

            var total = new Timer();
            total.AddSecondEvent(second);
            total.Start();
            // Without a duration, TotalTime counts up. 150 frames (2.5 s) gives TotalTimes 2, and
            // the shared second delegate fires twice more, reaching 4.
            Frames(150, total.TotalTime);
            Assert.Equal(2f, total.TotalTimes);
            Assert.Equal(4, seconds);
        }

        [Fact]
        public void TimerHelpersDescribeCountdownsAndCompareWithNow()
        {
            // 90061 = 86400 + 3600 + 60 + 1, so there is one of each unit. At 91 and 92, units
            // whose count is zero are left out, and 0 seconds gives an empty string.
            Assert.Equal("1天1小时1分1秒", Timer.GetCountTimeDes(90061));
            Assert.Equal("1小时1分", Timer.GetCountTimeDes(3660));
            Assert.Equal("1天", Timer.GetCountTimeDes(86400));
            Assert.Equal("", Timer.GetCountTimeDes(0));

            DateTime now = DateTime.Now;
            Assert.True(Timer.IsToday(now, now.Date));
            Assert.False(Timer.IsToday(now, now.Date.AddDays(-1)));
            Assert.Equal(new DateTime(2030, 1, 2, 3, 4, 5), Timer.ListToTime(new List<int> { 2030, 1, 2, 3, 4, 5 }));
            // ListToTime reads year, month, day, hour, minute and second. A −1 in the date fields
            // takes today's date, and a list shorter than six gives a default DateTime.
            Assert.Equal(now.Date.AddHours(5), Timer.ListToTime(new List<int> { -1, -1, -1, 5, 0, 0 }));
            Assert.Equal(new DateTime(), Timer.ListToTime(new List<int> { 2030 }));
            // The list overload checks that now lies between the two times. An hour from now is
            // still in the future, so the DateTime overload at 102 answers false.
            Assert.True(Timer.IsInCanDoTime(new List<int> { now.Year - 1, 1, 1, 0, 0, 0 }, new List<int> { now.Year + 1, 1, 1, 0, 0, 0 }));
            Assert.False(Timer.IsInCanDoTime(now.AddHours(1), now.AddHours(2)));
            // A time one day and one minute back allows a refresh, while now does not.
            Assert.True(Timer.CanRefreshDo(now.AddDays(-1).AddMinutes(-1)));
            Assert.False(Timer.CanRefreshDo(now));
        }

        [Fact]
        public void TimerGRunsByIntervalInOrderOfNextTimeUntilItsCountOrRemoval()
        {
            var g = new TimerG();
            int a = 0, b = 0, c = 0;
            // Each call passes interval, run count, callback and first delay. A 0 count runs
            // without limit (see 128). A −1 delay makes the first run wait one interval. That is
            // why the list is sorted by next time: tb at 0.25, ta at 0.5, tc at 2.
            TimerG.TimerGDate ta = g.Add(1f, 3, d => a++, 0.5f);
            TimerG.TimerGDate tb = g.Add(0.25f, 0, d => b++, -1f);
            TimerG.TimerGDate tc = g.Add(2f, 0, d => c++, -1f);
            Assert.Equal(new[] { tb, ta, tc }, g._timerGs);

            g.Remove(tc);
            // After one second, a has run once at 0.5, and b has run three or four times depending
            // on frame rounding.
            Frames(60, g.Update);                // 1 s: a at 0.5, b every 0.25
            Assert.Equal(1, a);
            Assert.InRange(b, 3, 4);
            // By 3.5 s, a has run at 0.5, 1.5 and 2.5, used up its count of 3 and left the list.
            // tc was removed before it could run.
            Frames(150, g.Update);               // 3.5 s: a ran out after 3 runs, c never ran
            Assert.Equal(3, a);
            Assert.InRange(b, 13, 14);
            Assert.Equal(0, c);
            Assert.Equal(new[] { tb }, g._timerGs);

            int z = 0;
            // With a zero interval the callback runs once per Update. It removes itself only after
            // ten runs, so three frames give exactly 3.
            g.Add(0f, 0, d => { if (++z > 9) g.Remove(d); });   // no interval, run forever: once a frame
            Frames(3, g.Update);
            Assert.Equal(3, z);
        }

        [Fact]
        public void TJsonReadsEachKeyAndLeavesTargetsAloneWhenItIsAbsent()
        {
            var when = new DateTime(2026, 5, 1, 8, 0, 0);
            string crop = JsonMapper.ToJson(new Crop(10050001, when));
            var json = new TJson(JsonMapper.ToObject("{\"d\":1.5,\"i\":3,\"s\":\"x\",\"b\":true,\"ia\":[1,2],\"fa\":[0.5,1.25],"
                + "\"sa\":[\"p\"],\"sd\":{\"k\":\"v\"},\"id\":{\"k\":2},\"fd\":{\"k\":6.5},\"crops\":{\"plot1\":" + crop + "}}"));
            double d = 0; int i = 0; string s = null; bool b = false;
            int[] ia = null; float[] fa = null; string[] sa = null;
            // Each dictionary starts with an "old" entry. The asserts at 153–156 show that loading
            // replaces the whole contents instead of merging.
            var sd = new Dictionary<string, string> { { "old", "" } };
            var id = new Dictionary<string, int> { { "old", 0 } };
            var fd = new Dictionary<string, float> { { "old", 0 } };
            var crops = new Dictionary<string, Crop> { { "old", null } };
            json.LoadData(ref d, "d"); json.LoadData(ref i, "i"); json.LoadData(ref s, "s"); json.LoadData(ref b, "b");
            json.LoadData(ref ia, "ia"); json.LoadData(ref fa, "fa"); json.LoadData(ref sa, "sa");
            json.LoadData(ref sd, "sd"); json.LoadData(ref id, "id"); json.LoadData(ref fd, "fd"); json.LoadData(ref crops, "crops");
            Assert.Equal((1.5, 3, "x", true), (d, i, s, b));
            Assert.Equal(new[] { 1, 2 }, ia);
            Assert.Equal(new[] { 0.5f, 1.25f }, fa);
            Assert.Equal(new[] { "p" }, sa);
            Assert.Equal(new Dictionary<string, string> { { "k", "v" } }, sd);
            Assert.Equal(new Dictionary<string, int> { { "k", 2 } }, id);
            Assert.Equal(new Dictionary<string, float> { { "k", 6.5f } }, fd);
            Assert.Equal("plot1", Assert.Single(crops).Key);
            // The nested Crop round-trips through JsonMapper with its seed id and plant time, and
            // its times comes back as 3.
            Assert.Equal((10050001, when, 3), (crops["plot1"].seedID, crops["plot1"].plantTime, crops["plot1"].times));

            // A key that is absent leaves every target as it was: values, array lengths and
            // dictionary counts all stay the same.
            json.LoadData(ref d, "no"); json.LoadData(ref i, "no"); json.LoadData(ref s, "no"); json.LoadData(ref b, "no");
            json.LoadData(ref ia, "no"); json.LoadData(ref fa, "no"); json.LoadData(ref sa, "no");
            json.LoadData(ref sd, "no"); json.LoadData(ref id, "no"); json.LoadData(ref fd, "no"); json.LoadData(ref crops, "no");
            Assert.Equal((1.5, 3, "x", true), (d, i, s, b));
            Assert.Equal((2, 2, 1), (ia.Length, fa.Length, sa.Length));
            Assert.Equal((1, 1, 1, 1), (sd.Count, id.Count, fd.Count, crops.Count));

            var whole = new TJson(JsonMapper.ToObject("{\"d\":4,\"fa\":[2],\"fd\":{\"k\":3}}"));   // another file, whole numbers
            json.LoadData(ref d, "d");   // still its own file
            Assert.Equal(1.5, d);
            whole.LoadData(ref d, "d"); whole.LoadData(ref fa, "fa"); whole.LoadData(ref fd, "fd");
            // Whole numbers such as 4, [2] and {"k":3} still load into double and float targets.
            // Each TJson reads only the data it was built from.
            Assert.Equal((4.0, 2f, 3f), (d, fa[0], fd["k"]));
        }

        [Fact]
        public void CurrencyAddAndMinusChangeTheBalanceAndSaveIt()
        {
            // Game, TPath and GameProfile are set up in this order before Currency is touched,
            // since the balance lives on GameProfile.Profile.
            Game.Fresh();
            TPath.Init();
            GameProfile.Init();
            Currency.Add(50);
            Currency.Minus(20);
            Assert.Equal(30, GameProfile.Profile.Currency);
            // Clearing Profile and reloading it from the save path shows that Add and Minus wrote
            // 50 − 20 = 30 to disk.
            GameProfile.Profile = null;
            Assert.True(GameProfile.LoadProfile(TPath.Sys_persistentDataPath + "Save/GameProfile"));
            Assert.Equal(30, GameProfile.Profile.Currency);
        }
    }
}
