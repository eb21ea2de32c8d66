/*
 * Runs one full boot of the game in full hot-update mode against a local file server that serves a
 * copied update tree with one extra file added to its list. Boot pumps the engine loop until a
 * condition holds or twenty seconds pass. The test uses it twice: first to reach the update
 * prompt, then, after clicking that prompt's button, to reach an active login window. Static
 * update settings are set before the boot and reset afterward.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Gameplay;
using GameUpdate;
using UISystem;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UpdateServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A first start in an update mode as a new user makes it: the host's boot against the update server
    /// stand-in serving a copy of data/UpdateServer whose list names one more file.
    /// </summary>
    public class UpdateModeStartTests : DataTest
    {
        /// <summary>
        /// Returns done() checked once more after the loop, so a condition met on the last step
        /// still counts; a timeout returns false instead of throwing.
        /// </summary>
        static bool Boot(Func<bool> done)
        {
            for (Stopwatch watch = Stopwatch.StartNew(); !done() && watch.Elapsed.TotalSeconds < 20; Thread.Sleep(1))
            {
                EngineLoop.Step();
            }
            return done();
        }

        [Fact]
        public void AFirstFullUpdateStartDownloadsTheNewFileLoadsTheSavedTablesAndOpensTheLoginWindow()
        {
            string server = Path.Combine(Persistent, "server");
            BootTests.CopyTree(Path.Combine(RepoData, "UpdateServer"), server);
            byte[] added = System.Text.Encoding.UTF8.GetBytes("made for the try");
            File.WriteAllBytes(Path.Combine(server, "windows/17828/added.txt"), added);
            // Each list entry is name, SHA-1 of the bytes, and length, here added.txt,<hash>,16.
            File.AppendAllText(Path.Combine(server, "windows/17828/list.ini"),
                "added.txt," + FenbeRio.FenbeRio.Instance.ComputeSHA1HashByBytes(added) + "," + added.Length + "\n");
            // Both settings are static, so the finally block restores them for later tests.
            ClientDef.UpdateMode = UpdateMode.HOTUPDATE_FULL;
            UpdateConstant.ConfigHost = "http://127.0.0.1:" + FileServer.DefaultPort;
            bool loginOpen;
            try
            {
                using (new FileServer(server))
                {
                    Program.RegisterScenes();
                    SceneManager.LoadScene(Program.BootScene);
                    // The result is ignored here; a timeout shows up as the asserts below failing
                    // or hitting a null instance.
                    Boot(() => GameStart.Instance != null && GameStart.Instance.NormalMessageBox.Buttons[0].Message.functionName == "HandleButtonMessage");
                    Assert.Equal(UpdateController.UpdateState.Checking, UpdateController.State);
                    // The bar shows the check's progress (UpdateProgress(0, 0) counts as whole).
                    Assert.Equal("100%", GameStart.Instance.ProgressBar.Labels[1].text);
                    // Sending OnClick to the first button's target stands in for the user
                    // confirming the prompt.
                    GameStart.Instance.NormalMessageBox.Buttons[0].Message.gameObject.SendMessage("OnClick");
                    loginOpen = Boot(() => BehaviourLocator<LoginWindow, LoginBhvr>.GetInstance() != null
                        && BehaviourLocator<LoginWindow, LoginBhvr>.GetInstance().isActive);
                }
            }
            finally
            {
                ClientDef.UpdateMode = UpdateMode.NONE;
                UpdateConstant.ConfigHost = null;
            }
            // The checks below read only local files, after the server has been disposed.
            Assert.Equal(added, File.ReadAllBytes(Path.Combine(Persistent, "Asset/added.txt")));
            Assert.True(File.Exists(Path.Combine(Persistent, "Asset/CSV/CSVTables.unity3d/MainAsset.asset")));
            Assert.NotNull(CSVTableBundle.Load("uiresource"));
            Assert.True(loginOpen);
        }
    }
}
