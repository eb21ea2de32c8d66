/*
 * Checks how DateTimeUtil formats countdowns and follows a calibrated server clock, and how
 * EventCenter handles listeners added or removed while an event is being dispatched. Calibration
 * is static state, so the clock test always restores the local-machine clock in a finally block.
 */
using System;
using System.Collections.Generic;
using GameBase;
using Xunit;

namespace Game.Tests
{
    public class TimeDisplayTests
    {
        /// <summary>
        /// 90061 s is 86400 + 3600 + 60 + 1, so it reads as 1 day, 1 hour, 1 minute and 1 second;
        /// at Second precision the later units are padded to two digits, and at Minute precision
        /// the seconds are dropped and nothing is padded.
        /// </summary>
        [Theory]
        [InlineData(90061u, DateTimeUtil.TimeLanguage.Symbol, DateTimeUtil.TimePrecision.Second, "1:01:01:01")]
        [InlineData(90061u, DateTimeUtil.TimeLanguage.Symbol, DateTimeUtil.TimePrecision.Minute, "1:1:1")]
        [InlineData(3725u, DateTimeUtil.TimeLanguage.Character, DateTimeUtil.TimePrecision.Minute, "1小时2分")]
        [InlineData(65u, DateTimeUtil.TimeLanguage.Symbol, DateTimeUtil.TimePrecision.Second, "1:05")]
        [InlineData(0u, DateTimeUtil.TimeLanguage.Symbol, DateTimeUtil.TimePrecision.Minute, "0")]
        public void CountdownsShowTheirLargestUnitFirst(uint seconds, DateTimeUtil.TimeLanguage language, DateTimeUtil.TimePrecision precision, string expected)
        {
            Assert.Equal(expected, DateTimeUtil.SecondToString(seconds, language, precision));
        }

        [Fact]
        public void ServerTimeFollowsTheCalibratedClock()
        {
            // A server clock set one hour ahead of local UTC, given in milliseconds as the
            // calibration expects.
            long serverMs = (DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3600) * 1000;
            try
            {
                DateTimeUtil.CalibrateServerTimeNow(serverMs);
                // The ±1 s tolerance absorbs a second boundary passing between calibration and
                // reading.
                Assert.InRange(DateTimeUtil.GetServerUnixTimeNow(), serverMs / 1000 - 1, serverMs / 1000 + 1);
                long local = DateTimeUtil.Time2UnixTime_DefaultUTC(DateTime.UtcNow);
                // Converting the same moment to server time adds the one-hour offset, 3600 s, give
                // or take a second.
                Assert.InRange(DateTimeUtil.Time2ServerUnixTime_DefaultUTC(DateTime.UtcNow) - local, 3599, 3601);
            }
            finally
            {
                // Restores the local-machine clock even when an assertion fails, so later tests
                // see the offset removed.
                DateTimeUtil.CalibrateServerTimeByLocalMachine();
            }
        }
    }

    public class EventHubTests
    {
        /// <summary>
        /// The delegate type is the event key, so Trigger&lt;OnScore&gt; reaches only listeners
        /// registered as OnScore.
        /// </summary>
        public delegate void OnScore(int value);

        [Fact]
        public void ListenersChangedDuringADispatchTakeEffectAfterIt()
        {
            EventCenter hub = new EventCenter();
            List<int> leavingHeard = new List<int>(), joiningHeard = new List<int>();
            OnScore joining = value => joiningHeard.Add(value);
            OnScore leaving = null;
            // During its own dispatch this listener removes itself and adds joining; neither
            // change takes effect until the dispatch ends.
            leaving = value => { leavingHeard.Add(value); hub.Unregister(leaving); hub.Register(joining); };
            hub.Register(leaving);

            hub.Trigger<OnScore>(1);
            Assert.Equal(new[] { 1 }, leavingHeard);
            Assert.Empty(joiningHeard);

            hub.Trigger<OnScore>(2);
            Assert.Equal(new[] { 1 }, leavingHeard);
            Assert.Equal(new[] { 2 }, joiningHeard);
        }

        [Fact]
        public void AListenerThatTriggersItsEventAgainStillHasItsLaterChangesQueued()
        {
            EventCenter hub = new EventCenter();
            List<int> joiningHeard = new List<int>();
            OnScore joining = value => joiningHeard.Add(value);
            // A nested Trigger with 2 runs inside the dispatch of 1, and joining is registered
            // after it; joining not hearing 1 shows that this registration was still deferred once
            // the nested dispatch had finished.
            OnScore echoing = value => { if (value == 1) { hub.Trigger<OnScore>(2); hub.Register(joining); } };
            hub.Register(echoing);

            hub.Trigger<OnScore>(1);
            Assert.Empty(joiningHeard);

            hub.Trigger<OnScore>(3);
            Assert.Equal(new[] { 3 }, joiningHeard);
        }

        [Fact]
        public void AnEventReachesOnlyTheListenersOfItsOwnType()
        {
            EventCenter hub = new EventCenter();
            List<int> heard = new List<int>();
            OnScore listener = value => heard.Add(value);
            hub.Register(listener);
            // Registering the same listener twice still delivers 6 only once.
            hub.Register(listener);
            // Action<int> has the same signature as OnScore but is a different key, so nothing is
            // heard.
            hub.Trigger<Action<int>>(5);
            Assert.Empty(heard);
            hub.Trigger<OnScore>(6);
            Assert.Equal(new[] { 6 }, heard);
        }
    }
}
