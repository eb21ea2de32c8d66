/*
 * Sets up and tears down client-wide state around a game play, and carries the parameters a game
 * play is created with. GamePlayGC's Initialize and Destroy mirror each other: one channel's SDK
 * toolbar is hidden, then shown again; the atlas icon lock flag is set, then cleared; the impact
 * effect spawner and bullet trail manager are started, then stopped. The boss tower count is reset
 * at both ends. GamePlayInitParam holds the outland id and main cid that GamePlayCreater reads and
 * may overwrite.
 */
using System;

using UnityEngine;

using CSVData;
using Gameplay;

namespace GameBase
{
#pragma warning disable 0219
#pragma warning disable 0168

    public class GamePlayGC : Actor, ObNPMemberBase
    {
        public GamePlayGC()
        {

        }

        public override void Initialize()
        {
            // The toolbar is hidden before base.Initialize runs, and only for this one channel
            // type.
            if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_Youku)
            {
                YoukuSDKCaller.HideToolbar();
            }
            base.Initialize();
            ResManage.AtlasManager.Instance.SetLockIconFlag(true);

            NetGame.ImpactEffectSpawner.Initialize();
            GameWeapon.BulletTrailManager.StartWorking();
            GameAI.BossQueenTower.ResetTowerCount();
        }

        public override void Destroy()
        {
            if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_Youku)
            {
                YoukuSDKCaller.ShowToolbar();
            }
            ResManage.AtlasManager.Instance.SetLockIconFlag(false);

            NetGame.ImpactEffectSpawner.Destroy();
            GameWeapon.BulletTrailManager.StopWorking();
            // Resetting on both entry and exit leaves the tower count at its starting value on
            // either side of a game play.
            GameAI.BossQueenTower.ResetTowerCount();

            // base.Destroy runs last, after every subsystem started in Initialize has been
            // stopped.
            base.Destroy();
        }
    }
    
    public class GamePlayInitParam
    {
        /// <summary>
        /// The outland id
        /// </summary>
        public int OutlandId
        {
            get { return this.mId; }
            set { this.mId = value; }
        }

        /// <summary>
        /// The main cid of the gameplay
        /// </summary>
        public uint MainCid
        {
            get { return this.mMainCid; }
            set { this.mMainCid = value; }
        }

        /// <summary>
        /// Outland World Type
        /// </summary>
        private int mWorldType;

        private int mId;

        private uint mMainCid;
    }
}
