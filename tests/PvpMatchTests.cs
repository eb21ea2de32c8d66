using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using GameBase;
using Gameplay;
using NetGame;
using NetGame.GamePlay;
using NetGame.Player;
using ShareCode.AC;
using UnityEngine;
using UISystem;
using UnityEngine.StandIn;
using Util;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A PvP match over the arena server stand-in, started in-process with the game server. The
    /// game's client joins it as the program does: from the hall opened on a character logged in
    /// through the game server, the game server's naming of the arena (the ArenaNamePacket the
    /// player's PvP state handles) loads the outland's map as VostokBigMap, and the map's scene,
    /// loaded as LevelLoader loads it from the atlas switch's callback (the switch itself stops at
    /// hidden atlas types), connects the arena level. The other player is a test client made of
    /// the game's own classes (its messages written and read with Util.RPCStreamMaker/Parser and
    /// the Gameplay message classes, RPCs in NetMessageManager's layout).
    /// </summary>
    public class PvpMatchTests : ServerTest
    {
        const uint RoomId = 7;
        const uint RoomHash = 99;
        const uint OtherCid = 4242;

        /// <summary>The arena server, started for the room's outland (no message tells it the outland).</summary>
        ArenaServer.Server Arena;


        public override void Dispose()
        {
            if (NetMessageManager.Instance != null)
            {
                NetMessageManager.Instance.Close();
            }
            if (Arena != null)
            {
                Arena.Dispose();
            }
            base.Dispose();
        }


        /// <summary>
        /// The hall on a logged-in character, then the match the game server names for the room
        /// (outland 5001 on the depot map, unless told another): the arena map loads and the client
        /// joins the arena.
        /// </summary>
        NetGameLevel EnterMatch(uint outland = 5001, string map = "depot")
        {
            OpenHall("pvp1", "Pvp");
            SwitchCalledBack();
            CharacterPvpData pvp = GameContext.GetInstance().GetPvp();
            pvp.OutlandId = outland;
            Arena = new ArenaServer.Server(RepoData, ArenaServer.Server.DefaultPort, (int)pvp.OutlandId);
            pvp.roomId = RoomId;
            ArenaNamePacket arena = new ArenaNamePacket();
            arena.Nick = ArenaServer.Server.Address;
            arena.Index = ArenaServer.Server.DefaultPort;
            arena.Color = RoomHash;
            pvp.EnterPvpRoomProceser(arena);
            Assert.Equal(new LevelInfo(LevelType.VostokBigMap, map), SwitchCalledBack());
            // The map's load loads the outland's gameplay prefab (GameFlow's GamePlayLoader), then
            // connects the arena on its own time: the game client is the room's first player
            // (camp A) once its pawn came, before the other logs in.
            NetGameLevel level = GameFlow.GetNetGameLevel();
            Assert.True(Until(() => level.GetNetActors<NetPlayerPawn>().Count == 1));
            Assert.NotNull(GameObject.Find("pvp_" + outland + "(Clone)"));
            return level;
        }

        /// <summary>
        /// Both players' actors reach both clients; the battle begins; the game client's pawn moves
        /// and its weapon reports hits. The pawn's own Tick stops at NetPlayerPawnBase.UpdateMovement
        /// (line 639: the impulse time ConstantTable.nif(94140) starts above zero and a curve never
        /// set is read), and the weapon has no fire mode (WeaponPropertyStaticLoader finds no row:
        /// the arena is told no loadout, and the equip/item.csv and equip/item_gun.csv tables it
        /// reads are not in the data), so the test makes the calls their ticks make:
        /// SendSimulateMove, and NetWeaponBase.SendFireDamage as NetWeapFireInstant makes it on a
        /// hit. Each hit takes the other's whole health; the other player revives each time, until
        /// camp A reaches the outland's kill target (50) and both get the settlement; the round's
        /// result notice and the settle view say the game client's camp won, and the settle view's
        /// close goes back to the hall, which leaves the arena.
        /// </summary>
        [Fact]
        public void TwoClientsOfARoomPlayAMatchToItsSettlement()
        {
            NetGameLevel level = EnterMatch();
            // Alone in the room: the game play replicated whole (New), still preparing.
            Assert.True(Until(() => level.GetNetActors<NetPlayerPawn>().Count == 1 && NetGamePlay.Instance != null && NetGamePlay.Instance.IsNetDataReady));
            Assert.Equal(GamePlayModeState.Prepairing, NetGamePlay.Instance.ModeState);
            using (TestClient other = new TestClient(RoomHash, RoomId, OtherCid))
            {
                // The room full, the battle begins (the changed blocks only: Increment).
                Assert.True(Until(() => level.GetNetActors<NetPlayerPawn>().Count(p => p.IsNetDataReady) == 2 && NetGamePlay.Instance.ModeState == GamePlayModeState.Battling));
                NetPlayerPawn mine = level.GetNetActors<NetPlayerPawn>().Single(p => p.IsMainChar);
                NetPlayerPawn theirs = level.GetNetActors<NetPlayerPawn>().Single(p => !p.IsMainChar);
                Assert.Equal(OtherCid, theirs.Cid);

                mine.SendSimulateMove(new Vector3(1f, 0f, 0f), false);
                Assert.True(Until(() => other.Has(mine.ActorId, PRCFuncProtocol.RPC_AC_Move_Start)));
                other.Call(theirs.ActorId, PRCFuncProtocol.RPC_CA_Move_ChangeState, (byte)CharMoveState.Crouch, (byte)PhysicsState.Land);
                Assert.True(Until(() => theirs.MoveParam.moveState == CharMoveState.Crouch));

                NetGame.Weapon.NetWeapon weapon = level.GetNetActors<NetGame.Weapon.NetWeapon>().Single(w => w.Owner == mine);
                for (int kill = 1; kill <= 50; kill++)
                {
                    NetGame.Damage.DamageInfo hit = NetGame.Damage.DamageInfo.Pop();
                    hit.Attacker = mine;
                    hit.Weapon = weapon;
                    hit.Damage = SecureInt.GetValue(theirs.PropertyDyn.Target);
                    hit.HitboxPos = HitBoxPos.Head;
                    weapon.SendFireDamage(theirs, hit);
                    Assert.True(Until(() => theirs.IsDead()));
                    if (kill < 50)
                    {
                        other.Call(theirs.ActorId, PRCFuncProtocol.RPC_CA_Respawn);
                        Assert.True(Until(() => !theirs.IsDead() && SecureInt.GetValue(theirs.PropertyDyn.Target) > 0));
                    }
                }
                Assert.True(Until(() => other.Settlement != null && NetGamePlay.Instance.ModeState == GamePlayModeState.Finishing));
                // The other's settlement: camp A (0) won; mine 50 kills, theirs 50 deaths and 49
                // respawns; its rewards by PVPArena's section 1 (no score): no kills, a loss.
                RPCStreamParser settle = new RPCStreamParser(other.Settlement);
                int winner, count, kills, deaths, respawns, feats, rankExp, danPoints;
                uint cid;
                settle.Out(out winner).Out(out count).Out(out cid).Out(out kills).Out(out deaths).Out(out respawns);
                Assert.Equal((0, 2, GameContext.GetCharacterData().CharacterCid, 50, 0, 0), (winner, count, cid, kills, deaths, respawns));
                settle.Out(out cid).Out(out kills).Out(out deaths).Out(out respawns).Out(out feats).Out(out rankExp).Out(out danPoints);
                Assert.Equal((OtherCid, 0, 50, 49, 0, -20, -20), (cid, kills, deaths, respawns, feats, rankExp, danPoints));
                // The game client reads the winning camp; its loop over the player records starts
                // at ConstantTable.GetInt(92140) (NetGamePlayTeam.cs:71), so it reads no record and
                // its rewards come from the records' bytes. So the settle view's rows (made from the
                // records, NetGameStatisticTeam.GetLeftCampDataList/GetRightCampDataList) list no player.
                Assert.Equal(0, ((NetGameStatisticTeam)NetGameStatistic.Instance).VictoryCampIndex);

                Assert.True(Until(() => Open<PvpSettleView>()));
                Assert.Equal("Success", BehaviourLocator<PvpResultNotifyView, PVPResultNotifyBhvr>.GetInstance().GetBhvr().ResultText.text);
                Assert.Equal("Success", BehaviourLocator<PvpSettleView, PVPSettleBhvr>.GetInstance().GetBhvr().ResultText.text);
                Input("click PVPResultNotifyBhvr/OnClose");
                Assert.False(Open<PvpResultNotifyView>());
                Input("click PVPSettleBhvr/OnClose");
                Assert.True(Until(() => NetMessageManager.Instance == null && Arena.RoomCount == 1));
            }
            Assert.True(Until(() => Arena.RoomCount == 0));
        }

        /// <summary>
        /// The program's own join: Ann's quick match fills Bob's (PvpRoomTests' second client) and the
        /// game server begins it; its ArenaNamePacket takes Ann's client through EnterArena to the
        /// room outland's map and, from the switch's callback, to the arena and into the battle with
        /// Bob's arena client. The arena's login and join carry no outland (ArenaLoginParam: hash,
        /// room and cid), so the arena is started for the outland the room's detail names.
        /// </summary>
        [Fact]
        public void TheRoomsBeginOnTheGameServerTakesItsPlayersIntoTheArenasMatch()
        {
            OpenHall("ann", "Ann");
            SwitchCalledBack();
            CharacterPvpData pvp = GameContext.GetInstance().GetPvp();
            BehaviourLocator<PvpEntryView, PvpEntryBhvr>.GetInstance().OpenWindow();
            using (PvpRoomTests.OtherClient bob = new PvpRoomTests.OtherClient())
            {
                bob.Send(new ArenaSettingsPacket { Flag1 = (byte)pvp.teamMode, Flag2 = (byte)pvp.PvpMode, Flag3 = (byte)pvp.PlayMode,
                    Flag4 = (byte)pvp.PlayMenu, Flag5 = (byte)pvp.FireMode });
                Input("click PvpEntryBhvr/OnQuickMatch");
                Assert.True(bob.Pump(() => bob.Arena != null && pvp.RoomHash == bob.Arena.Color));
                Arena = new ArenaServer.Server(RepoData, bob.Arena.Index, (int)pvp.OutlandId);
                Assert.Equal(new LevelInfo(LevelType.VostokBigMap, "depot"), SwitchCalledBack());
                uint bobCid = pvp.GetLeftMembers().Values.Concat(pvp.GetRightMembers().Values).Single(p => p.IsUsing && p.cid != GameContext.GetCharacterData().CharacterCid).cid;
                using (TestClient other = new TestClient(bob.Arena.Color, pvp.roomId, bobCid))
                {
                    Assert.Equal(bobCid, Battle(GameFlow.GetNetGameLevel()).theirs.Cid);
                }
            }
        }

        /// <summary>
        /// The match's HUD: the map's arrival opens its desktop (UIManager.SwitchPVPDesktop: HP, prompt,
        /// kill news, map name) and the game play its mode's (the kill count with the outland's target,
        /// the radar the outland shows). The game client's player has health and is hit by the other:
        /// its HP display follows the HP the arena replicates for it (the stand-in's start, 30 down,
        /// then none), and is back at the start once it revives. Its kill of the other is the news in
        /// the self and enemy colours and opens the kill streak.
        /// </summary>
        [Fact]
        public void TheMatchsHudShowsTheMapTheTargetTheMainPlayersHpAndItsKills()
        {
            NetGameLevel level = EnterMatch();
            using (TestClient other = new TestClient(RoomHash, RoomId, OtherCid))
            {
                (NetPlayerPawn mine, NetPlayerPawn theirs) = Battle(level);
                Assert.True(Until(() => NetShortcut.GetMainChar() == mine));
                Assert.True(Open<PvpHpView>() && Open<PvpPromptView>() && Open<PvpScrollView>() && Open<PvpSceneNameView>() && Open<PvpCountView>() && Open<PvpRadarView>());
                Assert.Equal("Rail Depot", BehaviourLocator<PvpSceneNameView, PVPSceneNameBhvr>.GetInstance().GetBhvr().SceneName.text);
                Assert.Equal("50", BehaviourLocator<PvpCountView, PVPCountBhvr>.GetInstance().GetBhvr().TargetText.text);

                int start = SecureInt.GetValue(mine.PropertyDyn.Target);
                Assert.True(start > 30);
                NetGame.Weapon.NetWeapon gun = level.GetNetActors<NetGame.Weapon.NetWeapon>().Single(w => w.Owner == theirs);
                PVPHPBhvr hp = BehaviourLocator<PvpHpView, PVPHPBhvr>.GetInstance().GetBhvr();
                int left = start;
                foreach (int damage in new[] { 30, start - 30 })
                {
                    other.Call(gun.ActorId, PRCFuncProtocol.RPC_CA_FireDamage_WeaponBase, mine.ActorId, Vector3.zero, Vector3.forward, (float)damage, (sbyte)0,
                        theirs.ActorId, gun.ActorId, 0, (byte)HitBoxPos.Body, 0, 0L, 0f);
                    left -= damage;
                    Assert.True(Until(() => hp.HPText.text.StartsWith(left + "/") && mine.IsDead() == (left == 0)));
                }
                mine.CallServer(PRCFuncProtocol.RPC_CA_Respawn);
                Assert.True(Until(() => !mine.IsDead() && hp.HPText.text.StartsWith(start + "/")));

                Hit(mine, theirs, start);
                PvpScrollView news = BehaviourLocator<PvpScrollView, PVPScrollBhvr>.GetInstance();
                Assert.True(Until(() => theirs.IsDead() && news.Entries.Count == 2));
                NameTag kill = news.Entries[1];
                Assert.Equal((PvpScrollView.NameColor.self, PvpScrollView.NameColor.enemy), (kill.PrimaryColor, kill.SecondaryColor));
                Assert.True(Open<PvpComboKillView>());
                Assert.Equal(1, BehaviourLocator<PvpComboKillView, PVPComboKillBhvr>.GetInstance().ComboKillCount);
            }
        }

        /// <summary>The battle begun between the game client and the test client; their pawns.</summary>
        static (NetPlayerPawn mine, NetPlayerPawn theirs) Battle(NetGameLevel level)
        {
            Assert.True(Until(() => level.GetNetActors<NetPlayerPawn>().Count(p => p.IsNetDataReady) == 2 && NetGamePlay.Instance.ModeState == GamePlayModeState.Battling));
            return (level.GetNetActors<NetPlayerPawn>().Single(p => p.IsMainChar), level.GetNetActors<NetPlayerPawn>().Single(p => !p.IsMainChar));
        }

        static void Hit(NetPlayerPawn attacker, NetPlayerPawn suffer, int damage)
        {
            NetGame.Weapon.NetWeapon weapon = attacker.GameLevel.GetNetActors<NetGame.Weapon.NetWeapon>().Single(w => w.Owner == attacker);
            NetGame.Damage.DamageInfo hit = NetGame.Damage.DamageInfo.Pop();
            hit.Attacker = attacker;
            hit.Weapon = weapon;
            hit.Damage = damage;
            weapon.SendFireDamage(suffer, hit);
        }

        /// <summary>
        /// Team revive: a dead player comes back only when it asks while dead, on the next spawn
        /// point of its camp (camp B's half of the outland's 16 points), told to every client; a
        /// hit on the dead counts nothing.
        /// </summary>
        [Fact]
        public void TheDeadReviveOnTheirCampsNextPointAndTakeNoHits()
        {
            NetGameLevel level = EnterMatch();
            using (TestClient other = new TestClient(RoomHash, RoomId, OtherCid))
            {
                (NetPlayerPawn mine, NetPlayerPawn theirs) = Battle(level);
                Assert.True(Until(() => theirs.PosPointId == 9));
                other.Call(theirs.ActorId, PRCFuncProtocol.RPC_CA_Respawn);
                other.Sync();
                int health = SecureInt.GetValue(theirs.PropertyDyn.Target);
                Hit(mine, theirs, health);
                Assert.True(Until(() => theirs.IsDead()));
                Hit(mine, theirs, health);
                // The second hit is handled once a later call of the game client's reaches the other.
                mine.SendSimulateMove(Vector3.forward, false);
                Assert.True(Until(() => other.Has(mine.ActorId, PRCFuncProtocol.RPC_AC_Move_Start)));
                other.Call(theirs.ActorId, PRCFuncProtocol.RPC_CA_Respawn);
                Assert.True(Until(() => !theirs.IsDead()));
                Assert.Equal(10, theirs.PosPointId);
                Assert.Equal(1, other.Count(theirs.ActorId, PRCFuncProtocol.RPC_AC_PlayerDead));
                // The test client hears the revive on its own connection, after the game client may.
                Assert.True(Until(() => other.Count(theirs.ActorId, PRCFuncProtocol.RPC_AC_PlayerAlive) == 2));
            }
        }

        /// <summary>
        /// A match of a mode with no team statistic (outland 5002, PersonRevive, on the rooftop
        /// map): the pause menu's quit takes the player back to the hall, and the arena's
        /// confirmation closes the connection and drops every actor of the match, its game play too.
        /// </summary>
        [Fact]
        public void QuittingAMatchWithoutATeamStatisticClosesTheArena()
        {
            NetGameLevel level = EnterMatch(5002, "rooftop");
            using (TestClient other = new TestClient(RoomHash, RoomId, OtherCid))
            {
                Battle(level);
                Assert.Null(NetGamePlay.Instance.GameStatistic);
                Input("key Escape");
                Assert.True(Until(() => Open<PvpPauseView>()));
                Input("click PVPPauseBhvr/OnQuit");
                Assert.True(Until(() => NetMessageManager.Instance == null && level.NetActors.Count == 0));
            }
        }

        /// <summary>
        /// The game client's camera follows its player's view: the main player is out of
        /// first-person view (NetPlayerPawnBase.RefreshView with behind view off), so the camera
        /// root sits 3 m behind its eyes along the view, as ThirdPersonCameraMode puts it.
        /// </summary>
        [Fact]
        public void TheCameraSitsBehindTheMainPlayerOutOfFirstPersonView()
        {
            NetGameLevel level = EnterMatch();
            using (TestClient other = new TestClient(RoomHash, RoomId, OtherCid))
            {
                NetPlayerPawn mine = Battle(level).mine;
                Assert.False(mine.FirstView);
                Assert.True(Until(() => Mathf.Abs(Vector3.Dot(mine.GetEyePosition() - Cameras.CachedCameraRootTransform.position,
                    NetPlayerCmd.Instance.Controller.InputData.viewRotation * Vector3.forward) - 3f) < 0.01f));
            }
        }

        /// <summary>
        /// The right button held on a weapon with drag-to-look (as BringUp sets it for a prop item),
        /// with no left click and no scripted fire trigger, fires the weapon's normal mode. The
        /// weapon's own tick never samples the input: the level's Tick stops at the main pawn's
        /// UpdateMovement (line 639) before it comes to the weapon, and the weapon stays Hidden
        /// (NetWeapon.WeaponTick returns at line 799), the pawn's switch to it waiting for the
        /// appearance the weapon of item 0 never gets. So the test makes the call
        /// HandleFireInput makes, __tickFiring.
        /// </summary>
        [Fact]
        public void TheRightButtonDraggingToLookFiresTheNormalMode()
        {
            NetGameLevel level = EnterMatch();
            using (TestClient other = new TestClient(RoomHash, RoomId, OtherCid))
            {
                NetPlayerPawn mine = Battle(level).mine;
                NetGame.Weapon.NetWeapon weapon = level.GetNetActors<NetGame.Weapon.NetWeapon>().Single(w => w.Owner == mine);
                Assert.Equal((int)NetGame.Weapon.EFireMode.MODE_NORMAL, weapon.CurrentMode);
                InputManager.Instance.HasDragToLook = true;
                // The stand-in's KeyCode names no Mouse1: the right button is the one after Mouse0.
                UnityEngine.Input.SetKey(KeyCode.Mouse0 + 1, true);
                Assert.True(Until(() => InputManager.Instance.GetKey(BindingKeyEnum.BK_RIGHT)));
                bool[] fire = new bool[(int)NetGame.Weapon.EFireMode.MODE_NUM];
                typeof(NetGame.Weapon.NetWeapon).GetMethod("__tickFiring", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(weapon, new object[] { fire });
                UnityEngine.Input.SetKey(KeyCode.Mouse0 + 1, false);
                InputManager.Instance.HasDragToLook = false;
                Assert.True(fire[(int)NetGame.Weapon.EFireMode.MODE_NORMAL]);
            }
        }

        /// <summary>
        /// The main player's jump goes with its move: the jump button's request makes the player
        /// controller jump the pawn, and the move the pawn then sends (Move_Start, which the test
        /// client gets as it is sent: velocity, position, jump) says it is jumping. The pawn's Tick
        /// stops at UpdateMovement (line 639) before SyncPhysicsState, so the test makes that call,
        /// with the velocity the controller's ApplyMovement sets for a move.
        /// </summary>
        [Fact]
        public void TheMainPlayersJumpGoesWithItsMove()
        {
            NetGameLevel level = EnterMatch();
            using (TestClient other = new TestClient(RoomHash, RoomId, OtherCid))
            {
                NetPlayerPawn mine = Battle(level).mine;
                CrosshairState.Instance.JumpRequested = true;
                bool jumped = Until(() => mine.CharMotor.inputJump);
                CrosshairState.Instance.JumpRequested = false;
                Assert.True(jumped);
                mine.SetVelocity(Vector3.forward);
                typeof(NetPlayerPawnBase).GetMethod("SyncPhysicsState", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mine, null);
                Assert.True(Until(() => other.Has(mine.ActorId, PRCFuncProtocol.RPC_AC_Move_Start)));
                byte[] args;
                lock (other) args = other.Calls.First(c => c.actor == mine.ActorId && c.func == PRCFuncProtocol.RPC_AC_Move_Start).args;
                Vector3 velocity, position;
                bool isJump;
                new RPCStreamParser(args).Out(out velocity).Out(out position).Out(out isJump);
                Assert.True(isJump);
            }
        }

        /// <summary>
        /// A player whose connection drops mid-battle leaves: the other client loses its actors (its
        /// weapon gone is no main player's weapon gone) and wins the match; a login with a hash that
        /// is not the room's is refused.
        /// </summary>
        [Fact]
        public void APlayerWhoDropsOutLosesTheMatchAndAStrangerIsRefused()
        {
            NetGameLevel level = EnterMatch();
            int mainWeaponsDestroyed = 0;
            NetGame.Event.OnNetMainCharWeaponDestroy count = weapon => mainWeaponsDestroyed++;
            EventCenter.Instance.Register(count);
            using (TestClient other = new TestClient(RoomHash, RoomId, OtherCid))
            {
                Battle(level);
                Assert.Throws<Xunit.Sdk.EqualException>(() => new TestClient(RoomHash + 1, RoomId, OtherCid + 1));
            }
            Assert.True(Until(() => level.GetNetActors<NetPlayerPawn>().Count == 1 && NetGamePlay.Instance.ModeState == GamePlayModeState.Finishing));
            // The leaver's weapon went with it, and it was not the main player's.
            EventCenter.Instance.Unregister(count);
            Assert.Single(level.GetNetActors<NetGame.Weapon.NetWeapon>());
            Assert.Equal(0, mainWeaponsDestroyed);
            Assert.True(Until(() => ((NetGameStatisticTeam)NetGameStatistic.Instance).VictoryCampIndex == 0));
        }

        /// <summary>
        /// The second player: a client of the arena written with the game's classes.
        /// </summary>
        sealed class TestClient : IDisposable
        {
            readonly TcpClient mClient = new TcpClient();
            readonly NetworkStream mStream;

            public readonly List<SpawnActorMessage> Spawned = new List<SpawnActorMessage>();
            public readonly List<(uint actor, PRCFuncProtocol func, byte[] args)> Calls = new List<(uint, PRCFuncProtocol, byte[])>();
            public readonly Dictionary<uint, byte[]> Data = new Dictionary<uint, byte[]>();
            public byte[] Settlement;

            int mPongs;

            /// <summary>Waits until the server has handled what this client sent (its pong to a ping).</summary>
            public void Sync()
            {
                int pongs = mPongs;
                Send(C2AProtocol.P_CA_Ping, m => { });
                Assert.True(Until(() => mPongs > pongs));
            }

            public bool Has(uint actor, PRCFuncProtocol func)
            {
                return Count(actor, func) > 0;
            }

            public int Count(uint actor, PRCFuncProtocol func)
            {
                lock (this) return Calls.Count(c => c.actor == actor && c.func == func);
            }

            public TestClient(uint hash, uint roomId, uint cid)
            {
                mClient.Connect(ArenaServer.Server.Address, ArenaServer.Server.DefaultPort);
                mStream = mClient.GetStream();
                Send(C2AProtocol.P_CA_Login, m => m.In(hash).In(roomId).In(cid));
                Expect(A2CProtocol.P_AC_Welcome);
                Send(C2AProtocol.P_CA_JoinGame, m => { });
                new System.Threading.Thread(ReadAll) { IsBackground = true }.Start();
            }

            public void Send(C2AProtocol code, Action<RPCStreamMaker> write)
            {
                byte[] buffer = new byte[1024];
                RPCStreamMaker maker = new RPCStreamMaker(buffer);
                write(maker.InZero(4));
                new RPCStreamMaker(buffer, 0, 4).In((ushort)code).In((ushort)maker.GetCurLength());
                mStream.Write(buffer, 0, maker.GetCurLength());
            }

            /// <summary>Calls function func on actor with args, as NetMessageManager.SendRPC writes it.</summary>
            public void Call(uint actor, PRCFuncProtocol func, params object[] args)
            {
                Send(C2AProtocol.P_CA_RPC, m =>
                {
                    m.In((ushort)RPCType.C2A).InZero(14).In(actor).In((byte)args.Length).In((ushort)func);
                    foreach (object arg in args) m.In(arg.GetType(), arg);
                });
            }

            (A2CProtocol, byte[]) ReadOne()
            {
                byte[] head = Read(4);
                ushort code, length;
                new RPCStreamParser(head).Out(out code).Out(out length);
                return ((A2CProtocol)code, Read(length - 4));
            }

            void Expect(A2CProtocol code)
            {
                Assert.Equal(code, ReadOne().Item1);
            }

            byte[] Read(int count)
            {
                byte[] buffer = new byte[count];
                for (int read = 0; read < count;)
                {
                    int n = mStream.Read(buffer, read, count - read);
                    if (n == 0) throw new System.IO.IOException("closed");
                    read += n;
                }
                return buffer;
            }

            void ReadAll()
            {
                try
                {
                    while (true)
                    {
                        (A2CProtocol code, byte[] body) = ReadOne();
                        lock (this)
                        {
                            if (code == A2CProtocol.P_AC_CreateNetActor)
                            {
                                SpawnActorMessage spawn = new SpawnActorMessage();
                                spawn.Write(body);
                                Spawned.Add(spawn);
                            }
                            else if (code == A2CProtocol.P_AC_RPC)
                            {
                                RPCStreamParser parser = new RPCStreamParser(body);
                                ushort sender, func;
                                uint actor;
                                byte count;
                                parser.Out(out sender).Pop(14).Out(out actor).Out(out count).Out(out func);
                                Calls.Add((actor, (PRCFuncProtocol)func, body.Skip(23).ToArray()));
                            }
                            else if (code == A2CProtocol.P_AC_Pong)
                            {
                                mPongs++;
                            }
                            else if (code == A2CProtocol.P_AC_RespondSettleNotify)
                            {
                                Settlement = body;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            public void Dispose()
            {
                mClient.Close();
            }
        }
    }
}
