using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using Gameplay;
using UISystem;
using System.IO;
using System.Reflection;
using ResKit;
using ResManage;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Runs on the repository's data folder, as the host does; saved state goes to a temporary folder.
    /// </summary>
    public abstract class DataTest : IDisposable
    {
        protected readonly string Persistent = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        public static string RepoData
        {
            get
            {
                string dir = AppContext.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "Game.sln"))) dir = Path.GetDirectoryName(dir);
                return Path.Combine(dir, "data");
            }
        }

        protected DataTest()
        {
            EngineLoop.DataRoot = RepoData;
            EngineLoop.PersistentRoot = Persistent;
            EngineLoop.Reset();
            GameUpdate.ProxyDownloader.Clear();
            DropEarlierWindows();
        }

        /// <summary>
        /// The windows, the event hub's handlers, the loads and the cache live in statics made once a
        /// process; an earlier boot's are dropped so each test's boot starts as a new process does.
        /// </summary>
        protected static void DropEarlierWindows()
        {
            const BindingFlags Static = BindingFlags.Static | BindingFlags.NonPublic;
            var windows = (IDictionary)typeof(UISystem.UIManager).GetField("mWindowDic", Static).GetValue(null);
            foreach (object window in windows.Values)
            {
                Type type = window.GetType();
                while (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(Gameplay.BehaviourLocator<,>)) type = type.BaseType;
                type.GetField("_win", Static).SetValue(null, null);
            }
            windows.Clear();
            ((IDictionary)typeof(UISystem.UIManager).GetField("mTypeDic", Static).GetValue(null)).Clear();
            ((IDictionary)typeof(GameBase.EventCenter).GetField("mEvents", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(GameBase.EventCenter.Instance)).Clear();
            // The loads in flight and the cache: the atlases and bundles a boot loads again.
            ((IList)typeof(GameBase.Ticker).GetField("mHandlers", Static).GetValue(null)).Clear();
            ((IDictionary)typeof(ObjCache).GetField("mItemDic", Static).GetValue(null)).Clear();
            ((IList)typeof(ObjCache).GetField("mTempCacheDicList", Static).GetValue(null)).Clear();
            typeof(ObjCache).GetField("mTempCacheDic", Static).SetValue(null, null);
            typeof(AtlasManager).GetField("instance", Static).SetValue(null, null);
            // The game's clock: a level left paused (its end, the revive offer) would keep the
            // engine's time scale at 0, and the boot's timed waits would never end.
            TimeSource.ResetAll();
            // The newbie guide's steps: a step posted by an earlier test (a training level's end)
            // would show the guide mask over the next character's windows.
            typeof(NewbieGuide).GetField("mInstance", Static).SetValue(null, null);
            // An earlier level, whose objects went with the engine's reset: its pickups' pools, and its
            // actors, which the login level's load would destroy again (a load stopped half-way, as a
            // mercenary's at its weapon's item, leaves a weapon whose Destroy throws).
            typeof(Gameplay.PickupDropper).GetField("mInstance", Static).SetValue(null, null);
            typeof(Gameplay.GameFlow).GetField("switchRegistry", Static).SetValue(null, null);
            // The level counters' events not yet sent (an earlier test's kills would go with the next result),
            // and a send that an earlier test's settlement left unfinished.
            ((IDictionary)typeof(CounterTrigger).GetField("tempEvent", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(CounterTrigger.Instance)).Clear();
            typeof(CounterTrigger).GetField("isSending", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(CounterTrigger.Instance, false);
        }

        /// <summary>Boots as the host does (its scenes) and runs frames in real time until done, at most 20 s.</summary>
        protected static bool Boot(Func<bool> done)
        {
            Program.RegisterScenes();
            SceneManager.LoadScene(Program.BootScene);
            for (Stopwatch watch = Stopwatch.StartNew(); !done() && watch.Elapsed.TotalSeconds < 20; Thread.Sleep(1))
            {
                EngineLoop.Step();
            }
            return done();
        }

        protected static bool LoginOpen()
        {
            return BehaviourLocator<LoginWindow, LoginBhvr>.GetInstance() != null
                && BehaviourLocator<LoginWindow, LoginBhvr>.GetInstance().isActive;
        }

        /// <summary>Runs frames (and the game's ticker, as GameStart.Update does) until done or the limit.</summary>
        protected static void RunUntil(Func<bool> done, int limit = 300)
        {
            for (int i = 0; i < limit && !done(); i++)
            {
                GameBase.Ticker.Tick();
                EngineLoop.Step();
            }
        }

        public virtual void Dispose()
        {
            EngineLoop.Reset();
            try { Directory.Delete(Persistent, true); } catch (IOException) { }
        }
    }

    public class DataLoadTests : DataTest
    {
        const string CSVBundleURI = "b:CSV/CSVTables.unity3d/MainAsset";
        const string TextAssetURI = "b:CSV/CSVTables.unity3d/TextAsset";

        [Fact]
        public void TheTableBundleLoadsAsBootAsksForItAndAnswersByRowAndColumn()
        {
            string atlas = null, bundle = null;
            bool done = false;
            ObjCache.StartDownload(new[] { CSVBundleURI, TextAssetURI }, () =>
            {
                CSVTableBundle.Initialize(ObjCache.GetObj(CSVBundleURI));
                CSVTable table = CSVTableBundle.Load("uiresource");
                atlas = table[1]["atlasname"];
                bundle = table[1][ClientDef.UIDirName];
                TextManager.Instance.LocalTextContainer = (TextContainer)ObjCache.GetObj(TextAssetURI);
                done = true;
            }, null, ObjCache.CacheType.CacheFrame, ABContainer.GetABPathType(ResGroup.Static), false);
            RunUntil(() => done);

            Assert.Equal("LoginAtlas", atlas);
            Assert.Equal("b:ui/cn/login.unity3d/LoginAtlas", bundle);
            Assert.Equal("b:ui/cn/login.unity3d/LoginAtlas", UIResCsv.Instance.GetBundleByName("LoginAtlas"));
            Assert.Equal(3u, CSVData.ItemBaseCsv.Instance.GetItemData(12011).grade);
            Assert.Equal(2, TextManager.Instance.LocalTextContainer.Languages.Count);
        }

        [Fact]
        public void TheFontBundleLoadsBeforeItsCallback()
        {
            bool called = false;
            FontManager.Instance.LoadFont(() => called = true);
            RunUntil(() => called);
            Assert.True(called);
            Assert.NotNull(FontManager.Instance.GetFontByName("UIFontMain"));
        }
    }

    public class AtlasLoadTests : DataTest
    {
        [Fact]
        public void AnAtlasContainerBundleHandsItsAtlasesToTheManager()
        {
            bool called = false;
            AtlasManager.Instance.LoadAtlasByType(AtlasManager.AtlasType.EFirstRecharge, () => called = true);
            RunUntil(() => called);
            Assert.NotNull(AtlasManager.Instance.GetAtlasRefByName("FirstRechargeAtlas", null));
        }
    }

    public class DataRuleTests : DataTest
    {
        [Theory]
        [InlineData("12", 5, 12)]
        [InlineData("", 5, 5)]
        [InlineData("x1", 5, 5)]
        [InlineData(null, 7, 7)]
        public void NumbersFallBackToTheDefaultOnEmptyOrBadCells(string cell, int fallback, int expected)
        {
            Assert.Equal(expected, CastUtil.ParseInt(cell, fallback));
        }

        [Fact]
        public void AMissingTableRowOrColumnReadsAsAbsent()
        {
            CSVTable table = ScriptableObject.CreateInstance<CSVTable>();
            typeof(CSVTable).GetField("text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(table, "***comment\nid,name\n3,\"a, b\"\n");
            Assert.True(table.IsExistKey(3));
            Assert.False(table.IsExistKey(4));
            Assert.Null(table[4]);
            Assert.Equal("a, b", table[3]["name"]);
            Assert.Null(table[3]["missing"]);
        }

        [Fact]
        public void AnUnknownTableNameGivesNull()
        {
            CSVTableBundle bundle = ScriptableObject.CreateInstance<CSVTableBundle>();
            bundle.tables = new System.Collections.Generic.List<CSVTable>();
            CSVTableBundle.Initialize(bundle);
            Assert.Null(CSVTableBundle.Load("no_such_table"));
        }

        [Theory]
        [InlineData("b:CSV/CSVTables.unity3d/MainAsset", ResType.AssetsBundle, "CSV/CSVTables.unity3d", "MainAsset")]
        [InlineData("b://ui/cn/baseui.unity3d/BaseUIRoot", ResType.AssetsBundle, "ui/cn/baseui.unity3d", "BaseUIRoot")]
        [InlineData("UIFontcn", ResType.Resource, "UIFontcn", null)]
        public void ResourceUrisSplitIntoKindPathAndName(string uri, ResType type, string path, string name)
        {
            ResURI parsed = new ResURI(uri);
            Assert.True(parsed.mValid);
            Assert.Equal(type, parsed.mType);
            Assert.Equal(path, parsed.mPath);
            Assert.Equal(name, parsed.mName);
        }
    }
}
