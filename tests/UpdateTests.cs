/*
 * Runs the client's update controller against a temporary copy of the packaged configs and assets,
 * with a local file server serving the repository's update data. The tests check the states,
 * callbacks and saved files that the controller produces. The constructor copies the streaming
 * assets and points the engine's data and persistent roots into the temporary folder. It also sets
 * the version, auth data, update mode and config host, and Dispose restores those statics and
 * deletes the folder. StartUntil registers the callbacks and starts the controller, and RunUntil
 * then steps the ticker, controller and engine until a condition holds. The last two tests call
 * the version-config and list-diff helpers directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using GameUpdate;
using UnityEngine;
using UnityEngine.StandIn;
using UpdateServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The update flow as GameStart drives it, on a copy of the package's configs and assets and an
    /// empty saved-data folder; the update server stand-in serves data/UpdateServer.
    /// </summary>
    public class UpdateTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder under the system temp path, so saved data never
        /// carries over from one test to the next.
        /// </summary>
        readonly string Root = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Every state the controller reports is recorded in order, so tests can check whether a
        /// state was ever reached.
        /// </summary>
        readonly List<UpdateController.UpdateState> States = new List<UpdateController.UpdateState>();
        /// <summary>
        /// Stays zero until the check-finish callback reports a size, and the download test waits
        /// on that change.
        /// </summary>
        int CheckedSize;
        /// <summary>
        /// Stays null until one of the two registered error callbacks sets it.
        /// </summary>
        UpdateController.ErrorType? Error;
        UpdateController.UpdateParam NewVersion;

        /// <summary>
        /// The repository's update data, served by FileServer and also read directly for the
        /// expected file contents.
        /// </summary>
        string Server { get { return Path.Combine(DataTest.RepoData, "UpdateServer"); } }

        public UpdateTests()
        {
            // Only these two streaming-asset folders are copied, with their relative layout kept,
            // so a test can delete or compare packaged files without touching the repository.
            foreach (string dir in new[] { "BelnoraLocal", "Asset" })
            {
                string from = Path.Combine(DataTest.RepoData, "StreamingAssets", dir);
                foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                {
                    string target = Path.Combine(Root, "data/StreamingAssets", dir, Path.GetRelativePath(from, file));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(file, target);
                }
            }
            // Both roots sit under Root, so Saved and the package paths that the tests compare
            // point at this instance's copy.
            EngineLoop.DataRoot = Path.Combine(Root, "data");
            EngineLoop.PersistentRoot = Path.Combine(Root, "persistent");
            EngineLoop.Reset();
            ProxyDownloader.Clear();
            new GameObject("GlobalCoroutine").AddComponent<GlobalCoroutine>();
            // As GameStart.Awake does.
            ClientDef.ClientVersion.SetVersion(FenbeRio.FenbeRio.Instance.GetVersion(), ClientDef.ClientVersion.DefaultVersion);
            GameBase.AuthIP.Instance.LoadData(true);
            // Tests default to a full hot update from the local file server's default port, and a
            // test that needs another mode sets it before starting.
            ClientDef.UpdateMode = UpdateMode.HOTUPDATE_FULL;
            UpdateConstant.ConfigHost = "http://127.0.0.1:" + FileServer.DefaultPort;
        }

        public void Dispose()
        {
            // Resets each static that the tests change (version, mode, unlock flag and config
            // host) so that the next test starts from defaults, and ignores a failure to delete
            // the folder.
            ClientDef.ClientVersion.SetVersion(FenbeRio.FenbeRio.Instance.GetVersion(), ClientDef.ClientVersion.DefaultVersion);
            ClientDef.UpdateMode = UpdateMode.NONE;
            ClientDef.IsUnlockPachageEnable = false;
            UpdateConstant.ConfigHost = null;
            EngineLoop.Reset();
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }

        /// <summary>
        /// Maps a path relative to the persistent root, where the controller saves configs and
        /// copied assets.
        /// </summary>
        string Saved(string path) { return Path.Combine(Root, "persistent", path); }

        /// <summary>Sets the callbacks as GameStart does, starts, and runs frames until done.</summary>
        void StartUntil(Func<bool> done)
        {
            UpdateController.SetStateProcessCallback((state, progress, cur, max) => States.Add(state));
            UpdateController.SetCheckFinishCallback(size => CheckedSize = size);
            // Both error kinds write the same Error field, and the second argument selects the
            // error type each callback is registered for.
            UpdateController.SetErrorCallback(() => Error = UpdateController.ErrorType.Conn, UpdateController.ErrorType.Conn);
            UpdateController.SetErrorCallback(() => Error = UpdateController.ErrorType.PromptStorage, UpdateController.ErrorType.PromptStorage);
            UpdateController.SetVerErrorCallback(param => NewVersion = param);
            UpdateController.StartWorking();
            RunUntil(done);
        }

        static void RunUntil(Func<bool> done)
        {
            // Steps the ticker, controller and engine on each pass until done holds or ten seconds
            // have passed; a timeout returns quietly and leaves the asserts to report it.
            for (Stopwatch watch = Stopwatch.StartNew(); !done() && watch.Elapsed.TotalSeconds < 10; Thread.Sleep(1))
            {
                GameBase.Ticker.Tick();
                UpdateController.Tick();
                EngineLoop.Step();
            }
        }

        [Fact]
        public void TheDefaultStartReadsThePackagedGlobalConfigAndFinishes()
        {
            // With no update mode, the flow reaches Finish without any server and reads the global
            // config packaged with the client.
            ClientDef.UpdateMode = UpdateMode.NONE;
            StartUntil(() => States.Contains(UpdateController.UpdateState.Finish));
            Assert.Equal(UpdateController.UpdateState.Finish, UpdateController.State);
            Assert.Equal("http://127.0.0.1:9101/", GlobalConfig.Instance.GetAuthById(1).UpdateHost);
        }

        [Fact]
        public void AFirstStartLoadsTheConfigsFromTheServerAndCopiesThePackage()
        {
            // The file server only runs during the start, and the checks after it read what had
            // already been saved.
            using (new FileServer(Server))
                StartUntil(() => States.Contains(UpdateController.UpdateState.Checking));
            Assert.True(File.Exists(Saved("globalconfig.xml")));
            Assert.Equal("V7.0.13", VersionConfig.Instance.CCLst[0].Version);
            Assert.Equal(File.ReadAllText(Path.Combine(Root, "data/StreamingAssets/Asset/notice.txt")), File.ReadAllText(Saved("Asset/notice.txt")));
            Assert.True(File.Exists(Saved("Asset/readme.txt")));
            // The packaged asset list is saved as Global/update.bin, which the download test finds
            // replaced by the server's list.
            Assert.Equal(File.ReadAllText(Path.Combine(Root, "data/StreamingAssets/Asset/assetlist.ini")), File.ReadAllText(Saved("Global/update.bin")));
            Assert.Equal("V7.0.13", PlayerPrefs.GetString("FirstStartGame"));
        }

        [Theory]
        [InlineData(UpdateMode.HOTUPDATE_FULL, 56 + 34)]
        [InlineData(UpdateMode.HOTUPDATE_CORE_BAGS, 56)]
        public void TheCheckReportsTheChangedFilesAndTheConfirmedUpdateDownloadsThem(UpdateMode mode, int size)
        {
            ClientDef.UpdateMode = mode;
            using (new FileServer(Server))
            {
                StartUntil(() => CheckedSize != 0);
                Assert.Equal(size, CheckedSize);
                // Confirms the update that the check reported, as the player's answer to the
                // prompt would.
                UpdateController.ConfigmUpdate();
                RunUntil(() => States.Contains(UpdateController.UpdateState.Finish));
            }
            Assert.Equal(UpdateController.UpdateState.Finish, UpdateController.State);
            Assert.Equal(File.ReadAllText(Path.Combine(Server, "windows/17828/notice.txt")), File.ReadAllText(Saved("Asset/notice.txt")));
            Assert.Equal(mode == UpdateMode.HOTUPDATE_FULL, File.Exists(Saved("Asset/patch.txt")));
            Assert.Equal(File.ReadAllText(Path.Combine(Server, "windows/17828/list.ini")), File.ReadAllText(Saved("Global/update.bin")));
        }

        [Theory]
        [InlineData("6.9.0", true, false, "This version is no longer supported.\nPlease install the new one.")]
        [InlineData("7.0.5", false, true, "A new version is available.")]
        public void AnOlderClientGetsTheForcedOrTheRecommendedNewVersionBox(string version, bool force, bool block, string desc)
        {
            ClientDef.ClientVersion.SetVersion(version, 0);
            using (new FileServer(Server))
                StartUntil(() => NewVersion != null);
            // The flow stops in CheckingNewVersion once the box is raised.
            Assert.Equal(UpdateController.UpdateState.CheckingNewVersion, UpdateController.State);
            Assert.Equal(force, NewVersion.IsForce);
            Assert.Equal(block, NewVersion.IsBlock);
            Assert.Equal(desc, NewVersion.Desc);
            Assert.Equal("http://127.0.0.1:9101/", NewVersion.Url);
        }

        [Fact]
        public void WithoutTheServerTheNetErrorCallbackRuns()
        {
            // With no FileServer running, the config request cannot connect and the Conn callback
            // runs.
            StartUntil(() => Error != null);
            Assert.Equal(UpdateController.ErrorType.Conn, Error);
        }

        [Fact]
        public void AnInstallThatCannotReadThePackagePromptsForStorage()
        {
            // Deleting the packaged asset list makes the package copy fail, and this is reported
            // as PromptStorage rather than a connection error.
            File.Delete(Path.Combine(Root, "data/StreamingAssets/Asset/assetlist.ini"));
            using (new FileServer(Server))
                StartUntil(() => Error != null);
            Assert.Equal(UpdateController.ErrorType.PromptStorage, Error);
        }

        [Fact]
        public void WithTheExpansionPackageUnlockedAndNoPackagePathTheFlowGoesOnFromTheStreamingAssets()
        {
            // With the unlock flag on and no package path set, the flow passes through
            // LoadingExtensionPackage and still copies from the streaming assets.
            ClientDef.IsUnlockPachageEnable = true;
            using (new FileServer(Server))
                StartUntil(() => States.Contains(UpdateController.UpdateState.Checking));
            Assert.Contains(UpdateController.UpdateState.LoadingExtensionPackage, States);
            Assert.Null(Error);
            Assert.True(File.Exists(Saved("Asset/notice.txt")));
        }

        [Fact]
        public void TheAdvertConfigLoadsItsPictureFromTheServer()
        {
            ClientDef.UpdateMode = UpdateMode.NONE;
            using (new FileServer(Server))
            {
                StartUntil(() => States.Contains(UpdateController.UpdateState.Finish));
                // The advert config is loaded after Finish. The login position then gets its
                // picture, a texture one pixel wide, which is also saved under ResourceAdv.
                AdvConfig.Instance.BeginLoadFromWeb();
                AdvPosition position = new GameObject("Adv").AddComponent<AdvPosition>();
                position.PositionName = "login";
                RunUntil(() => position.GetTextureList().Count > 0);
                Assert.Equal(1, position.GetTextureList()[0].width);
            }
            Assert.True(File.Exists(Saved("ResourceAdv/login.png")));
        }

        [Theory]
        [InlineData("6.9.0", true, true)]
        [InlineData("7.0.5", false, true)]
        [InlineData("7.0.13", false, false)]
        [InlineData("7.1.0", false, false)]
        public void TheVersionConfigAsksClientsBelowItsMinimumOrRecommendedVersion(string version, bool belowMin, bool belowRec)
        {
            // Reads the served version config directly, without running the controller.
            VersionConfig.Instance.LoadFromBytes(File.ReadAllBytes(Path.Combine(Server, "upload/news/1513784188096193069/mobile/ios/versionconfig.xml")));
            LimitVersion limit = VersionConfig.Instance.GetMinVersionByChannelId((int)ClientDef.EChannelType.EChannelType_Test);
            ClientVersion client = new ClientVersion();
            client.SetVersion(version, 1);
            // Compare is negative when the client is older. So 6.9.0 is below both limits, 7.0.5
            // is below only the recommended version, and 7.0.13 and 7.1.0 are below neither.
            Assert.Equal(belowMin, client.Compare(limit.MinVersion) < 0);
            Assert.Equal(belowRec, client.Compare(limit.RecVer) < 0);
        }

        [Fact]
        public void TheListDiffTakesChangedAndNewFilesAndTheMissingOnesNotOnDisk()
        {
            // Each line holds a name, a second field and a size. The file "changed" differs in
            // that second field and "new" is absent from the old list, so the diff sums 2 + 4 = 6.
            byte[] list = System.Text.Encoding.UTF8.GetBytes("same,h1,1\nchanged,h2,2\nnew,h3,4\n");
            int size;
            Assert.Equal(new[] { "changed", "new" }, UpdateUtil.CalcDiffFileList(list, System.Text.Encoding.UTF8.GetBytes("same,h1,1\nchanged,h0,2\n"), out size));
            Assert.Equal(6, size);
            Directory.CreateDirectory(Saved("Asset"));
            File.WriteAllText(Saved("Asset/same"), "1");
            // Only "same" is on disk under Asset, and "new" is excluded by the passed list, so
            // "changed" alone counts as missing, with size 2.
            Assert.Equal(new[] { "changed" }, UpdateUtil.CalcMissingFileList(list, out size, new List<string> { "new" }));
            Assert.Equal(2, size);
        }
    }
}
