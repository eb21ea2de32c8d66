/*
 * Gives each test a fresh engine loop over its own temporary data folder, reset before and after
 * the test; Frames steps that loop a given count of times, and the assembly's tests run one at a
 * time because EngineLoop's roots and state are static.
 */
using System;
using System.IO;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Every test starts from a fresh player (no objects, time zero) with its own data folder.
    /// </summary>
    public abstract class EngineTest : IDisposable
    {
        protected readonly string DataRoot = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected EngineTest()
        {
            Directory.CreateDirectory(DataRoot);
            EngineLoop.DataRoot = DataRoot;
            EngineLoop.PersistentRoot = null;
            EngineLoop.Reset();
        }

        protected static void Frames(int count)
        {
            for (int i = 0; i < count; i++) EngineLoop.Step();
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            // A folder already gone or still in use raises an IOException, which is swallowed so
            // cleanup never fails the test.
            try { Directory.Delete(DataRoot, true); } catch (IOException) { }
        }
    }
}
