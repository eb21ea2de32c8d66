/*
 * Runs scene components frame by frame with Frames and EngineLoop.Step and observes them from the
 * outside. It checks ZoneTriger's immediate and late enter and exit handlers, CustomWriterEffect
 * typing out a label and calling back after it finishes, and TransbleSlider animating towards its
 * share.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class SceneScriptTests : EngineTest
    {
        [Fact]
        public void ZoneReportsACharacterWalkingInAndOut()
        {
            GameObject zone = new GameObject("zone");
            BoxCollider box = zone.AddComponent<BoxCollider>();
            box.isTrigger = true;
            // A 4-unit box centred on the origin reaches to x = 2, so the player made at x = 10
            // starts outside it.
            box.size = new Vector3(4f, 4f, 4f);
            ZoneTriger trigger = zone.AddComponent<ZoneTriger>();
            List<string> heard = new List<string>();
            trigger.Register(c => heard.Add("enter " + c.name), false, c => heard.Add("exit " + c.name), false);
            // Handlers registered with true are the late ones; within a frame they are heard after
            // the immediate handlers.
            trigger.Register(c => heard.Add("late enter"), true, c => heard.Add("late exit"), true);

            GameObject player = new GameObject("player");
            player.transform.position = new Vector3(10f, 0f, 0f);
            CharacterController body = player.AddComponent<CharacterController>();
            Frames(2);
            Assert.Empty(heard);

            // Moving by -10 brings the player to the origin, inside the box, and the next frame
            // reports the enter.
            body.Move(new Vector3(-10f, 0f, 0f));
            Frames(1);
            Assert.Equal(new[] { "enter player", "late enter" }, heard);

            heard.Clear();
            body.Move(new Vector3(10f, 0f, 0f));
            Frames(1);
            Assert.Equal(new[] { "exit player", "late exit" }, heard);
        }

        [Fact]
        public void ADelayedZoneHandlerRemovedBeforeTheFrameEndsDoesNotRun()
        {
            GameObject zone = new GameObject("zone");
            zone.AddComponent<BoxCollider>().isTrigger = true;
            ZoneTriger trigger = zone.AddComponent<ZoneTriger>();
            int late = 0;
            ZoneTriger.TrigerNotify onLate = c => late++;
            // The immediate enter handler removes the late handler, and that handler was queued
            // for the same frame's end, so it never runs.
            trigger.Register(c => trigger.Unregister(onLate, null), false, null, false);
            trigger.Register(onLate, true, null, false);

            GameObject player = new GameObject("player");
            // The player is made at the origin, inside the zone, so the enter happens during the
            // first frames.
            player.AddComponent<CharacterController>();
            Frames(2);
            Assert.Equal(0, late);
        }

        [Fact]
        public void NpcTalkTextIsTypedOutThenHandsOn()
        {
            GameObject go = new GameObject("talk");
            UILabel label = go.AddComponent<UILabel>();
            label.text = "Go!";
            CustomWriterEffect writer = go.AddComponent<CustomWriterEffect>();
            writer.charsPerSecond = 1000;
            int handedOn = 0;
            writer.mCallBack = () => handedOn++;

            List<string> shown = new List<string>();
            for (int i = 0; i < 5; i++)
            {
                EngineLoop.Step();
                shown.Add(label.text);
            }
            // The first step still shows the whole text; typing then restarts from one character
            // and adds one each step until the full text shows.
            Assert.Equal(new[] { "Go!", "G", "Go", "Go!", "Go!" }, shown);
            Assert.True(writer.IsFinish);

            // The callback comes between 20 and 40 frames after typing finished, and the label is
            // then hidden.
            Frames(20);
            Assert.Equal(0, handedOn);
            Frames(20);
            Assert.Equal(1, handedOn);
            Assert.True(writer.IsHide);
        }

        [Fact]
        public void SkippingTalkTextShowsAllOfItFirstAndHandsOnSecond()
        {
            GameObject go = new GameObject("talk");
            UILabel label = go.AddComponent<UILabel>();
            label.text = "Long line.";
            CustomWriterEffect writer = go.AddComponent<CustomWriterEffect>();
            writer.charsPerSecond = 1000;
            int handedOn = 0;
            writer.mCallBack = () => handedOn++;
            // Two frames in, only the first character is typed.
            Frames(2);
            Assert.Equal("L", label.text);

            // The first SetFinish only completes the text and does not call back.
            writer.SetFinish();
            Frames(1);
            Assert.Equal("Long line.", label.text);
            Assert.Equal(0, handedOn);

            // The second SetFinish calls back at once, with no frame stepped.
            writer.SetFinish();
            Assert.Equal(1, handedOn);
        }

        [Fact]
        public void ProgressBarFillsTowardsItsShareOverTheDuration()
        {
            GameObject go = Placeholders.Create("bar", typeof(TransbleSlider));
            TransbleSlider bar = go.GetComponent<TransbleSlider>();
            Frames(1);

            bar.Play(500, 1000, 400);
            // The third argument sets the background width to 400.
            Assert.Equal(400, bar.Slider.backgroundWidget.width);
            Assert.Equal(0f, bar.Slider.value);

            EngineLoop.Step(0.25f);
            // The foreground jumps to 500/1000 of 400, which is 200, while the slider value and
            // the label climb towards it, reaching 0.25 and 250 after 0.25 s.
            Assert.Equal(200, bar.Slider.foregroundWidget.width);
            Assert.Equal(0.25f, bar.Slider.value, 3);
            Assert.Equal("250/1000", bar.Label.text);

            EngineLoop.Step(0.25f);
            EngineLoop.Step(0.25f);
            // After 0.75 s in all the value has stopped at the 0.5 share and does not go past it.
            Assert.Equal(0.5f, bar.Slider.value, 3);
            Assert.Equal("500/1000", bar.Label.text);
        }

        [Fact]
        public void ProgressBeyondTheMaximumFillsTheWholeBar()
        {
            GameObject go = Placeholders.Create("bar", typeof(TransbleSlider));
            TransbleSlider bar = go.GetComponent<TransbleSlider>();
            // 1200 of a 1000 maximum ends at a full bar, value 1, rather than beyond it.
            bar.Play(1200, 1000, 100);
            EngineLoop.Step(0.25f);
            EngineLoop.Step(0.25f);
            Assert.Equal(1f, bar.Slider.value, 3);
        }
    }
}
