/*
 * Boots the game through the host's scenes and checks what the startup produces: the tables and
 * the login window, the version-check outcomes against a local copy of the update server, the box
 * shown when that server cannot be reached, and the mobile-data prompt. BootAgainstServer rewrites
 * the copied version config, switches on full hot-update mode, points the config host at a
 * FileServer that serves the copy, and boots. It restores both settings afterwards.
 * GameStartRuleTests skips the boot. It builds a LoadingBar and a _MessageBox from hand-made
 * widgets and checks their display and button rules directly.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Gameplay;
using GameUpdate;
using UISystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UpdateServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The boot as the host runs it: its scenes, the repository's data, frames until a condition holds.
    /// </summary>
    public class BootTests : DataTest
    {
        [Fact]
        public void TheBootLoadsTheTablesAndTheOpeningSceneAndOpensTheLoginWindow()
        {
            // Boot keeps stepping frames until the login window is active, with a 20-second limit,
            // so the checks below run on a finished boot.
            Assert.True(Boot(LoginOpen));
            Assert.NotNull(CSVTableBundle.Load("uiresource"));
            Assert.True(Localization.localizationHasBeenSet);
            Assert.False(BehaviourLocator<LoadingWindow, LoadingBhvr>.GetInstance().isActive);
        }

        /// <summary>Boots in the full-update mode against a copy of the update server whose
        /// version limits are set here.</summary>
        bool BootAgainstServer(string minVersion, string recVersion, string block, Func<bool> done)
        {
            // Persistent is the per-test temporary folder, so the copied server is deleted
            // together with it in Dispose.
            string server = System.IO.Path.Combine(Persistent, "server");
            CopyTree(System.IO.Path.Combine(RepoData, "UpdateServer"), server);
            string config = System.IO.Path.Combine(server, "upload/news/1513784188096193069/mobile/ios/versionconfig.xml");
            // Each Replace only matches the exact attribute text shown. If the file held other
            // values, that limit would stay unchanged and nothing would report it.
            System.IO.File.WriteAllText(config, System.IO.File.ReadAllText(config)
                .Replace("MinVersion=\"7.0.0\"", "MinVersion=\"" + minVersion + "\"")
                .Replace("RecVer=\"7.0.13\"", "RecVer=\"" + recVersion + "\"")
                .Replace("IsBlock=\"1\"", "IsBlock=\"" + block + "\""));
            ClientDef.UpdateMode = UpdateMode.HOTUPDATE_FULL;
            // The config host uses FileServer's default port, the same port the FileServer started
            // below listens on.
            UpdateConstant.ConfigHost = "http://127.0.0.1:" + FileServer.DefaultPort;
            // The finally block puts the update mode and host back even if Boot throws, so later
            // tests in the process boot with no update check.
            try
            {
                // The file server is disposed as soon as Boot returns, so any request made after
                // the boot finds no server.
                using (new FileServer(server))
                {
                    return Boot(done);
                }
            }
            finally
            {
                ClientDef.UpdateMode = UpdateMode.NONE;
                UpdateConstant.ConfigHost = null;
            }
        }

        /// <summary>
        /// Copies every file under the source, at any depth, to the same relative path under the
        /// target. File.Copy is called without overwrite, so copying into a folder that already
        /// holds those files throws.
        /// </summary>
        internal static void CopyTree(string from, string to)
        {
            foreach (string file in System.IO.Directory.GetFiles(from, "*", System.IO.SearchOption.AllDirectories))
            {
                string target = System.IO.Path.Combine(to, System.IO.Path.GetRelativePath(from, file));
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(target));
                System.IO.File.Copy(file, target);
            }
        }

        /// <summary>Show binds the box's first button to its callback.</summary>
        static bool Shown(Func<GameStart, GameStart._MessageBox> box)
        {
            // A box counts as shown only once GameStart exists and the box's first button has been
            // bound to HandleButtonMessage.
            return GameStart.Instance != null && box(GameStart.Instance).Buttons[0].Message.functionName == "HandleButtonMessage";
        }

        static void Click(GameStart._MessageBox box, int button)
        {
            // Sends OnClick to the GameObject that carries the button's UIButtonMessage, as a real
            // tap would.
            box.Buttons[button].Message.gameObject.SendMessage("OnClick");
        }

        [Fact]
        public void AClientBelowTheMinimumVersionGetsTheForcedBoxWhoseExitQuits()
        {
            // A minimum version of 99.0.0 is above the client's own version, so the forced box
            // appears. Its button 1 exits the game.
            Assert.True(BootAgainstServer("99.0.0", "99.0.0", "1", () => Shown(g => g.NewVerMessageBox)));
            Assert.Equal(VersionConfig.Instance.GetMinVersionByChannelId(0).ForceDesc, GameStart.Instance.NewVerMessageBox.Content.text);
            Click(GameStart.Instance.NewVerMessageBox, 1);
            Assert.True(EngineLoop.QuitRequested);
        }

        [Fact]
        public void ABlockingRecommendationWaitsForTheBoxAndIgnoringItGoesOn()
        {
            // The minimum passes but the recommended version of 99.0.0 does not, and IsBlock is 1.
            // The update controller stays in CheckingNewVersion until the box is answered.
            Assert.True(BootAgainstServer("7.0.0", "99.0.0", "1", () => Shown(g => g.NewVerMessageBox)));
            Assert.Equal(UpdateController.UpdateState.CheckingNewVersion, UpdateController.State);
            Click(GameStart.Instance.NewVerMessageBox, 1);
            Assert.False(Shown(g => g.NewVerMessageBox));
            Assert.NotEqual(UpdateController.UpdateState.CheckingNewVersion, UpdateController.State);
        }

        [Fact]
        public void AnOpenRecommendationOnlyShowsANoticeAndTheUpdateGoesOn()
        {
            // With IsBlock 0, the same recommendation only shows the normal box, and the update
            // continues without waiting for it.
            Assert.True(BootAgainstServer("7.0.0", "99.0.0", "0", () => Shown(g => g.NormalMessageBox)));
            Assert.NotEqual(UpdateController.UpdateState.CheckingNewVersion, UpdateController.State);
            Assert.False(Shown(g => g.NewVerMessageBox));
        }

        [Fact]
        public void WithoutTheUpdateServerTheNetErrorBoxOffersReconnectAndExit()
        {
            ClientDef.UpdateMode = UpdateMode.HOTUPDATE_FULL;
            // No FileServer is started in this test, so the config request to this host fails and
            // the boot ends on the net-error box.
            UpdateConstant.ConfigHost = "http://127.0.0.1:9";
            try
            {
                Assert.True(Boot(() => Shown(g => g.NormalMessageBox)));
            }
            finally
            {
                ClientDef.UpdateMode = UpdateMode.NONE;
                UpdateConstant.ConfigHost = null;
            }
            // The click comes after the settings are restored. The box is already on screen, and
            // its button 1 exits.
            Click(GameStart.Instance.NormalMessageBox, 1);
            Assert.True(EngineLoop.QuitRequested);
        }

        [Fact]
        public void TheDownloaderAskingAboutMobileDataShowsTheWifiBox()
        {
            Assert.True(Boot(() => GameStart.Instance != null));
            // Raises the SDK listener's event directly, as the downloader would, to ask for the
            // cellular dialog.
            CommonSDKListener.eventSetCellularDialogVisible(true);
            Assert.True(Shown(g => g.NormalMessageBox));
            Click(GameStart.Instance.NormalMessageBox, 1);
            Assert.False(Shown(g => g.NormalMessageBox));
        }
    }

    public class GameStartRuleTests : EngineTest
    {
        static T Widget<T>(string name) where T : Component
        {
            return new GameObject(name).AddComponent<T>();
        }

        static GameStart.LoadingBar Bar()
        {
            GameStart.LoadingBar bar = new GameStart.LoadingBar();
            bar.Sliders = new[] { Widget<UISlider>("slider") };
            bar.Labels = new[] { Widget<UILabel>("stage"), Widget<UILabel>("detail") };
            // There are five stage texts and five install tips, picked by stage type. Labels[0]
            // shows the stage text and Labels[1] shows the detail.
            bar.LoadingTexts = new[] { "install", "check", "update", "load", "package" };
            bar.InstallTips = new[] { "t0", "t1", "t2", "t3", "t4" };
            return bar;
        }

        /// <summary>
        /// Worked rows: LoadPackage at 0.5 shows "50%". Checking at 2 is capped, showing "100%"
        /// with the slider at 1. Updating at 2048 of 4096 shows "2/4", the byte counts divided by
        /// 1024. Installing picks a tip and sets its own slider value, so its progress is not shown
        /// as given.
        /// </summary>
        [Theory]
        [InlineData(GameStart.LoadingBar.Type.LoadPackage, 0.5f, 0, 0, "package", "50%", 0.5f)]
        [InlineData(GameStart.LoadingBar.Type.Checking, 2f, 0, 0, "check", "100%", 1f)]
        [InlineData(GameStart.LoadingBar.Type.Updating, 0.25f, 2048, 4096, "update", "2/4", 0.25f)]
        [InlineData(GameStart.LoadingBar.Type.Installing, 0.25f, 0, 0, "install", "t0", 0.25f)]
        [InlineData(GameStart.LoadingBar.Type.Installing, 0.5f, 0, 0, "install", "t1", 0.4f)]
        [InlineData(GameStart.LoadingBar.Type.Installing, 1f, 0, 0, "install", "t0", 0.2f)]
        public void TheBarShowsEachStageInItsOwnForm(GameStart.LoadingBar.Type type, float progress, int cur, int max, string stage, string detail, float slider)
        {
            GameStart.LoadingBar bar = Bar();
            bar.SetProgress(type, progress, cur, max);
            Assert.Equal(stage, bar.Labels[0].text);
            Assert.Equal(detail, bar.Labels[1].text);
            // The slider value is compared to three decimal places, because float arithmetic may
            // not give these values exactly.
            Assert.Equal(slider, bar.Sliders[0].value, 3);
        }

        static GameStart._MessageBox Box()
        {
            GameStart._MessageBox box = new GameStart._MessageBox();
            box.RootObj = new GameObject("box");
            box.Caption = Widget<UILabel>("caption");
            box.Content = Widget<UILabel>("content");
            box.Suffix = Widget<UILabel>("suffix");
            // The Buttons array comes already sized from _MessageBox. The tests use indices 0 and
            // 1, so it needs at least two entries.
            for (int i = 0; i < box.Buttons.Length; i++)
            {
                box.Buttons[i].Button = new GameObject("button" + i);
                box.Buttons[i].Text = Widget<UILabel>("text" + i);
                box.Buttons[i].Message = box.Buttons[i].Button.AddComponent<UIButtonMessage>();
            }
            return box;
        }

        static void Click(GameStart._MessageBox box, int button)
        {
            // DontRequireReceiver lets a click on an unbound button do nothing, without an error
            // about a missing receiver.
            box.Buttons[button].Button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }

        [Fact]
        public void TheOneButtonBoxHidesTheRightButtonAndHandsItsParamToTheCallback()
        {
            GameStart._MessageBox box = Box();
            object got = null;
            // The content passes a literal backslash followed by r. The shown text must contain a
            // real carriage return, so Show turns that escape into the control character.
            box.Show("caption", "a\\rb", "suffix", "ok", param => got = param, "left");
            Assert.True(box.RootObj.activeSelf);
            Assert.Equal("a\rb", box.Content.text);
            Assert.True(box.Buttons[0].Button.activeSelf);
            Assert.False(box.Buttons[1].Button.activeSelf);
            Click(box, 0);
            Assert.Equal("left", got);
        }

        [Fact]
        public void TheTwoButtonBoxCallsEachSideAndAHiddenBoxCallsNothing()
        {
            GameStart._MessageBox box = Box();
            object got = null;
            // Each side has its own callback and parameter, 1 on the left and 2 on the right. The
            // order of clicks shows which callback receives which value.
            box.Show("caption", "content", "suffix", "left", param => got = param, 1, "right", param => got = param, 2);
            Assert.True(box.Buttons[1].Button.activeSelf);
            Click(box, 1);
            Assert.Equal(2, got);
            Click(box, 0);
            Assert.Equal(1, got);

            // After Hide, clicking the left button must leave got null, so a hidden box calls none
            // of its callbacks.
            box.Hide();
            got = null;
            Click(box, 0);
            Assert.False(box.RootObj.activeSelf);
            Assert.Null(got);
        }
    }
}
