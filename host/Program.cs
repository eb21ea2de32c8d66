// The example host: it does the engine's part and no more. It points the engine stand-in at the data
// folder, says what each scene the game loads holds (scenes are engine assets, so their objects are
// made here, each with blank children for the references its scripts declare), loads the boot scene
// and runs frames until the game quits or the frame limit, echoing the game's log; at the end it names
// the screens left open. It stands in for the touch screen too: each window behaviour gets a child per
// member of its GroupKey carrying a UIMessageTriger, and lines read from standard input click, press,
// type and wait (see Command).
//
//   dotnet run --project host [-- --frames N] [--data DIR] [--update-mode MODE] [--config-host URL] [< input]
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

public static class Program
{
    static int Main(string[] args)
    {
        int frames = int.MaxValue;
        string data = "data";
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--frames") frames = int.Parse(args[++i]);
            else if (args[i] == "--data") data = args[++i];
            else if (args[i] == "--update-mode") ClientDef.UpdateMode = Enum.Parse<GameUpdate.UpdateMode>(args[++i]);
            else if (args[i] == "--config-host") GameUpdate.UpdateConstant.ConfigHost = args[++i];
        }
        EngineLoop.DataRoot = data;
        EngineLoop.LogWriter = Console.Out;
        RegisterScenes();
        SceneManager.LoadScene(BootScene);
        s_FrameLimit = frames;
        new Thread(ReadInput) { IsBackground = true }.Start();
        while (true)
        {
            // Piped input runs frames where it waits, up to its end; a console's lines come between frames.
            string line;
            while (Console.IsInputRedirected ? s_Lines.TryTake(out line, Timeout.Infinite) : s_Lines.TryTake(out line))
            {
                Command(line);
            }
            if (!Frame()) break;
        }
        int ran = s_Frames;
        Console.WriteLine(EngineLoop.QuitRequested ? "The game quit after " + ran + " frames." : "Stopped after " + ran + " frames.");
        foreach (UISystem.UIBehavior screen in UnityEngine.Object.FindObjectsOfType<UISystem.UIBehavior>())
        {
            Console.WriteLine("Open screen: " + screen.GetType().Name);
        }
        return 0;
    }

    public const string BootScene = "Boot";

    static readonly BlockingCollection<string> s_Lines = new BlockingCollection<string>();
    static int s_FrameLimit = int.MaxValue;
    static int s_Frames;

    static void ReadInput()
    {
        for (string line = Console.In.ReadLine(); line != null; line = Console.In.ReadLine())
        {
            s_Lines.Add(line);
        }
        s_Lines.CompleteAdding();
    }

    /// <summary>Runs one frame, with a pause so a reply over loopback can arrive between frames; false
    /// once the game quit or the frame limit is reached.</summary>
    static bool Frame()
    {
        if (s_Frames >= s_FrameLimit || !EngineLoop.Step()) return false;
        s_Frames++;
        Thread.Sleep(1);
        return true;
    }

    /// <summary>Runs one line of input, as a player's touch or key would come between frames:
    /// <c>click PATH [INT]</c> (OnClick; the int goes with the UIMessageTriger's ParamType.Int),
    /// <c>press PATH</c> / <c>release PATH</c> (OnPress true/false), <c>type PATH TEXT</c> (the UIInput's
    /// value), <c>key NAME</c> (a KeyCode held for one frame; <c>key NAME down</c> / <c>up</c> holds or lets go
    /// of it: Mouse0 is the fire button the weapons read), <c>axis NAME VALUE</c> (an axis the game reads
    /// with Input.GetAxis, kept until set again: Horizontal/Vertical move, Mouse X/Mouse Y turn the view),
    /// <c>wait N</c> (frames) and <c>screens</c>
    /// (each open window behaviour with the text of its shown labels). A path names the first active
    /// object found by it from any object (<c>LoginBhvr/OnLoginBtnClick</c>); # starts a comment.</summary>
    public static void Command(string line)
    {
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        try
        {
            if (words[0] == "wait")
            {
                for (int n = int.Parse(words[1]); n > 0 && Frame(); n--)
                {
                }
                return;
            }
            if (words[0] == "key")
            {
                KeyCode key = Enum.Parse<KeyCode>(words[1]);
                Input.SetKey(key, words.Length < 3 || words[2] == "down");
                if (words.Length > 2) return;
                Frame();
                Input.SetKey(key, false);
                return;
            }
            if (words[0] == "axis")
            {
                // The axis name may hold a space (Mouse X): the value is the last word.
                string rest = line.Trim().Substring(words[0].Length).Trim();
                int cut = rest.LastIndexOf(' ');
                Input.SetAxis(rest.Substring(0, cut), float.Parse(rest.Substring(cut + 1), System.Globalization.CultureInfo.InvariantCulture));
                return;
            }
            if (words[0] == "screens")
            {
                foreach (UISystem.UIBehavior screen in UnityEngine.Object.FindObjectsOfType<UISystem.UIBehavior>())
                {
                    Console.WriteLine("Screen " + screen.GetType().Name);
                    foreach (UILabel label in screen.GetComponentsInChildren<UILabel>())
                    {
                        if (label.text.Length > 0) Console.WriteLine("  " + label.name + ": " + label.text);
                    }
                }
                return;
            }
            if (Array.IndexOf(new[] { "click", "press", "release", "type" }, words[0]) < 0)
            {
                Console.WriteLine("Unknown command: " + line);
                return;
            }
            foreach (RowPlace row in UnityEngine.Object.FindObjectsOfType<RowPlace>())
            {
                row.LateUpdate();
            }
            GameObject target = GameObject.Find(words[1]);
            if (target == null)
            {
                Console.WriteLine("No active object at " + words[1]);
            }
            else if (words[0] == "click")
            {
                if (words.Length > 2)
                {
                    UIMessageTriger triger = target.GetComponent<UIMessageTriger>();
                    triger.paramType = UIMessageTriger.ParamType.Int;
                    triger.param = int.Parse(words[2]);
                }
                target.SendMessage("OnClick");
            }
            else if (words[0] == "press" || words[0] == "release")
            {
                target.SendMessage("OnPress", words[0] == "press");
            }
            else
            {
                target.GetComponent<UIInput>().value = words.Length > 2 ? words[2] : string.Empty;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is NullReferenceException)
        {
            Console.WriteLine("Bad command: " + line + " (" + e.Message + ")");
        }
    }

    /// <summary>What each scene the game loads holds.</summary>
    public static void RegisterScenes()
    {
        // The boot scene: the object the game starts from, and the one its coroutines run on.
        EngineLoop.RegisterScene(BootScene, () =>
        {
            Placeholders.Create("GlobalCoroutine", typeof(GlobalCoroutine));
            Placeholders.Create("GameStart", typeof(GameStart));
        });
        // The opening scene (wide and 4:3 layouts): the loading driver, the frame driver, the level
        // loader, the camera and the 2D/3D UI roots holding every window's behaviour.
        EngineLoop.RegisterScene(SceneConfig.OpeningScene, BuildOpeningScene);
        EngineLoop.RegisterScene(SceneConfig.OpeningScene_n, BuildOpeningScene);
        // The login and hall levels: their art is engine assets; the UI stays on the kept roots.
        EngineLoop.RegisterScene(SceneConfig.LoginScene, () => { });
        EngineLoop.RegisterScene(SceneConfig.HallScene, () => { });
        RegisterLevelScenes();
        RegisterPvpScenes();
    }

    /// <summary>The map table that names the level scenes (MapCSV's MapName column).</summary>
    const string MapTable = "StreamingAssets/AssetBundles/CSV/CSVTables.unity3d/tables/map.csv";

    /// <summary>
    /// The level scenes the map table names. Each holds what the level's code looks for when its
    /// map has loaded, one of a kind: the player's start point (PlayerStartPointManager), an enemy
    /// start point (NpcSpawnPointHost, spawning npc 10201 as group 1, three at 1 s apart after a
    /// 1 s delay), a pickup point (ScenePickupStartPointHost), a friend point (FriendAiPos, where
    /// the HUD's friend button calls a friend) and a default zone with one point where the waves of
    /// NpcStepList spawn (AIPosZone, AIPosPoint); the art is engine assets.
    /// </summary>
    static void RegisterLevelScenes()
    {
        string table = System.IO.Path.Combine(EngineLoop.DataRoot, MapTable);
        if (!System.IO.File.Exists(table)) return;
        string[] header = System.IO.File.ReadLines(table).First().Split(',');
        int column = Array.IndexOf(header, "MapName");
        foreach (string row in System.IO.File.ReadLines(table).Skip(1).Where(r => r.Trim().Length > 0))
        {
            EngineLoop.RegisterScene(row.Split(',')[column], BuildLevelScene);
        }
    }

    /// <summary>The PvP outland table: each outland's map (MapId) and its spawn points (PosPointCount).</summary>
    const string PvpOutlandTable = "StreamingAssets/AssetBundles/CSV/CSVTables.unity3d/tables/PVPOutland.csv";

    /// <summary>
    /// The PvP level scenes (the maps PVPOutland names, loaded as VostokBigMap): each holds the
    /// spawn points NetPosPointManager.Load looks for, PosPointCount of them, the first half camp 0
    /// and the rest camp 1, numbered from 1 in each camp and 2 m apart; NetGameLevel makes the
    /// match's actors itself. The art is engine assets.
    /// </summary>
    static void RegisterPvpScenes()
    {
        string outlands = System.IO.Path.Combine(EngineLoop.DataRoot, PvpOutlandTable);
        string maps = System.IO.Path.Combine(EngineLoop.DataRoot, MapTable);
        if (!System.IO.File.Exists(outlands) || !System.IO.File.Exists(maps)) return;
        string[] outlandHeader = System.IO.File.ReadLines(outlands).First().Split(',');
        string[] mapHeader = System.IO.File.ReadLines(maps).First().Split(',');
        foreach (string[] outland in System.IO.File.ReadLines(outlands).Skip(1).Where(r => r.Trim().Length > 0).Select(r => r.Split(',')))
        {
            string mapId = outland[Array.IndexOf(outlandHeader, "MapId")];
            int count = int.Parse(outland[Array.IndexOf(outlandHeader, "PosPointCount")]);
            string[] map = System.IO.File.ReadLines(maps).Skip(1).Select(r => r.Split(',')).FirstOrDefault(r => r[Array.IndexOf(mapHeader, "Id")] == mapId);
            if (map == null) continue;
            EngineLoop.RegisterScene(map[Array.IndexOf(mapHeader, "MapName")], () =>
            {
                for (int i = 0; i < count; i++)
                {
                    NetPosPoint point = Placeholders.Create("NetPosPoint", typeof(NetPosPoint)).GetComponent<NetPosPoint>();
                    point.Camp = i < count / 2 ? NetPosPoint.PosPointCamp.Camp00 : NetPosPoint.PosPointCamp.Camp01;
                    point.Id = i % (count / 2) + 1;
                    point.transform.position = new Vector3(2f * (i % (count / 2)), 0f, i < count / 2 ? 0f : 20f);
                }
            });
        }
    }

    static void BuildLevelScene()
    {
        Placeholders.Create("StartPoint", typeof(StartPoint));
        NpcStartPoint enemy = Placeholders.Create("NpcStartPoint", typeof(NpcStartPoint)).GetComponent<NpcStartPoint>();
        enemy.transform.position = new Vector3(0f, 0f, 10f);
        enemy.Id = 1;
        enemy.StartGroupId = 1;
        enemy.NpcId = 10201;
        enemy.MaxSpawnCount = 3;
        enemy.SpawnInterval = 1f;
        enemy.DelayTime = 1f;
        PickupStartPoint pickup = Placeholders.Create("PickupStartPoint", typeof(PickupStartPoint)).GetComponent<PickupStartPoint>();
        pickup.transform.position = new Vector3(2f, 0f, 2f);
        pickup.Id = 1;
        pickup.StartGroupId = 1;
        pickup.PickupDropGroupId = 1;
        Placeholders.Create("FriendAiPos", typeof(FriendAiPos)).GetComponent<FriendAiPos>().PointId = 1;
        AIPosZone zone = Placeholders.Create("AIPosZone", typeof(BoxCollider), typeof(AIPosZone)).GetComponent<AIPosZone>();
        zone.DefaultZone = true;
        AIPosPoint wave = Placeholders.Create("AIPosPoint", typeof(AIPosPoint)).GetComponent<AIPosPoint>();
        wave.transform.parent = zone.transform;
        wave.transform.position = new Vector3(0f, 0f, 12f);
        // The level's turret, found by GotoTurretAction through its TurretController, the control its usable part hands the input to.
        GameObject turret = new GameObject("Turret");
        turret.transform.position = new Vector3(-2f, 0f, 2f);
        turret.AddComponent<InteractiveTurret>().WeaponController = turret.AddComponent<TurretController>();
    }

    static void BuildOpeningScene()
    {
        // The cameras the game keeps across scene loads (CameraRoot, with the children Cameras.Load finds).
        GameObject cameras = new GameObject("CameraRoot");
        GameObject camera = Placeholders.Create("Main Camera", typeof(Camera), typeof(Animation));
        camera.tag = "MainCamera";
        camera.transform.SetParent(cameras.transform, false);
        Placeholders.Create("WeaponCameraRoot", typeof(Animation)).transform.SetParent(cameras.transform, false);
        Placeholders.Create("DisplayCamera", typeof(Camera)).transform.SetParent(cameras.transform, false);
        cameras.AddComponent<GameBase.CameraRoot>();
        Placeholders.Create("EventMonitor", typeof(GameBase.EventMonitor));
        Placeholders.Create("LevelLoader", typeof(GameBase.LevelLoader));
        GameBase.Loading loading = Placeholders.Create("Loading", typeof(GameBase.Loading)).GetComponent<GameBase.Loading>();
        // A window is a BehaviourLocator<window, behaviour> (or a BhvrViewBase); its behaviour is what the scene holds.
        Type[] behaviours = typeof(UISystem.UIBehavior).Assembly.GetTypes()
            .Select(t => t.BaseType)
            .Where(b => b != null && b.IsGenericType && (b.GetGenericTypeDefinition() == typeof(Gameplay.BehaviourLocator<,>)
                || b.GetGenericTypeDefinition() == typeof(Gameplay.BhvrViewBase<,>)))
            .Select(b => b.GetGenericArguments()[1]).Where(t => !t.IsGenericParameter).Distinct()
            .OrderBy(t => t.FullName, StringComparer.Ordinal).ToArray();
        foreach (Type behaviour in behaviours)
        {
            GameObject window = Placeholders.Create(behaviour.Name, behaviour);
            window.transform.SetParent(loading.GameUIRoot2D.transform, false);
            // The prefab's widgets: a child per member of the behaviour's GroupKey, named after it,
            // whose trigger sends that member to the behaviour. Where a button field has the member's
            // name (MenuBhvr.CloseMenuWin), its child is the widget.
            Type groupKey = behaviour.GetNestedType("GroupKey");
            foreach (string member in groupKey != null && groupKey.IsEnum ? Enum.GetNames(groupKey) : new string[0])
            {
                Transform widget = window.transform.Find(member);
                if (widget == null)
                {
                    widget = new GameObject(member).transform;
                    widget.SetParent(window.transform, false);
                }
                widget.gameObject.AddComponent<UIMessageTriger>().groupKey = Convert.ToInt32(Enum.Parse(groupKey, member));
            }
        }
        PrefabData(loading.GameUIRoot2D);
    }

    /// <summary>The lists' rows, by the window or frame that holds the list (and the list's field, where
    /// the window's lists show different rows).</summary>
    static readonly (Type list, Type row, string field)[] s_Rows =
    {
        (typeof(ChooseZoneFrame), typeof(ChooseZoneItem), null),
        (typeof(UISystem.Mailbhvr), typeof(MailWinItem), null),
        (typeof(UISystem.MainMapBhvr), typeof(MapItem), null),
        (typeof(UISystem.VipFeatBhvr), typeof(VipFeatureDescItem), null),
        (typeof(UISystem.FriendsBhvr), typeof(FriendEndlessItem), null),
        (typeof(ShopBhvr), typeof(ShopItem), null),
        (typeof(ShopBhvr), typeof(EndlessPairItem), null),
        (typeof(MercenaryChooseBhvr), typeof(MercenaryChooseItem), null),
        (typeof(UISystem.BagBhvr), typeof(EquipInfoBoxs), null),
        (typeof(ChooseEquipBhvr), typeof(ChooseEquipItem), null),
        (typeof(ImageChangeBhvr), typeof(EquipInfoBox), null),
        (typeof(UISystem.HeadIconBhvr), typeof(UIGridChildItem), null),
        (typeof(UISystem.HeadBackBhvr), typeof(UIGridChildItem), null),
        (typeof(PKRankBhvr), typeof(PKRankItem), nameof(PKRankBhvr.RankList)),
        (typeof(PKRankBhvr), typeof(NoEndRankItem), nameof(PKRankBhvr.ChallengeList)),
        (typeof(UISystem.RobRecordBhvr), typeof(PVPLootRecordItem), null),
        (typeof(UISystem.MessageBhvr), typeof(MessageItem), null),
        (typeof(NoEndTotalRewardBhvr), typeof(NoEndTotalRewardItem), null),
        (typeof(UISystem.TaskBhvr), typeof(TaskItem), null),
        (typeof(ArenaRecordsBhvr), typeof(ArenaRecordItem), null),
        (typeof(UISystem.DayShopBhvr), typeof(DailyBizShopItem), null),
        (typeof(PVPSettleBhvr), typeof(PVPSettleVictoryItem), nameof(PVPSettleBhvr.LeftList)),
        (typeof(PVPSettleBhvr), typeof(PVPSettleFailItem), nameof(PVPSettleBhvr.RightList)),
    };

    /// <summary>
    /// What the window prefabs set beyond blank widgets, where the code reads it: the login screen's
    /// account panels by the index its login actions use, the panels it opens hidden at first, each
    /// endless list in a clipped scroll view, the lists' row prefabs (the shop's gift bags in pairs, the head
    /// and frame rows' icon, the rank rows' rank icons), the shop's tab toggles by the enums that index them
    /// (its day shop tab reads the first only), each opening its tab, the component rows of the
    /// component-up windows, the customer service window's question line, the in-level target message's label, the talk window's talkers,
    /// and each window's tab toggles as one group.
    /// </summary>
    static void PrefabData(GameObject root)
    {
        foreach (EndlessList list in root.GetComponentsInChildren<EndlessList>(true))
        {
            list.gameObject.AddComponent<UIPanel>();
            list.gameObject.AddComponent<UIScrollView>();
            list.ItemPrefab = RowPrefab(list) ?? list.ItemPrefab;
        }
        foreach (NormalList list in root.GetComponentsInChildren<NormalList>(true))
        {
            list.mItemPrefab = RowPrefab(list) ?? list.mItemPrefab;
        }
        UISystem.LoginBhvr login = root.GetComponentInChildren<UISystem.LoginBhvr>();
        login.AccountDetailObjs = new[] { login.LoginAndRegPanel.gameObject, login.AccountDetail1Channel1Guest.gameObject, login.LoginAndRegPanel.gameObject };
        foreach (GameObject hidden in new[] { login.LoginAndRegPanel.gameObject, login.AccountDetail1Channel1Guest.gameObject, login.MessageboxObj, login.ZoneListObj, login.ChoosZonePanel.gameObject })
        {
            hidden.SetActive(false);
        }
        ShopBhvr shop = root.GetComponentsInChildren<ShopBhvr>(true)[0];
        // Each tab's toggle carries the trigger of the tab it opens (the int a ShopPanel.CheckType).
        shop.ChoosePanleToggle = Toggles(shop, "ChoosePanleToggle", Enum.GetNames(typeof(Gameplay.ShopPanel.CheckType)).Length, 1, (int)ShopBhvr.GroupKey.OnTabClick);
        shop.toggleGiftBag = Toggles(shop, "toggleGiftBag", Enum.GetNames(typeof(EItemGiftBagTpye)).Length, 2);
        shop.BizShopToggle = Toggles(shop, "BizShopToggle", 1, 3);
        // The message box keeps each message up a while (NotifyMessageBox.Tick closes it after ShowTime seconds).
        root.GetComponentsInChildren<UISystem.NotifyMessageBoxBhvr>(true)[0].ShowTime = 3f;
        // The exchange's two money labels (0 the count, 1 the cost) and the weekly screen's difficulty tabs (one per DifficutyLevel).
        UISystem.MoneyChangeCoinBhvr exchange = root.GetComponentsInChildren<UISystem.MoneyChangeCoinBhvr>(true)[0];
        exchange.MoneyText = Enumerable.Range(0, 2).Select(i => Child(exchange, "MoneyText" + i, typeof(UILabel)).GetComponent<UILabel>()).ToList();
        WeeklyActFBBhvr weekly = root.GetComponentsInChildren<WeeklyActFBBhvr>(true)[0];
        // Each difficulty tab carries its trigger (the int a DifficutyLevel), the first on as the window opens.
        weekly.DifficultyToggles = Toggles(weekly, "DifficultyToggles", Enum.GetNames(typeof(Gameplay.WeeklyActData.DifficutyLevel)).Length, 4, (int)WeeklyActFBBhvr.GroupKey.OnDifficultyClick);
        weekly.DifficultyToggles[0].value = true;
        // The head and frame rows show their icon (the windows fill the row's sprite).
        root.GetComponentsInChildren<UISystem.HeadIconBhvr>(true)[0].NormalList.mItemPrefab.AddComponent<UISprite>();
        root.GetComponentsInChildren<UISystem.HeadBackBhvr>(true)[0].NormalList.mItemPrefab.AddComponent<UISprite>();
        // The rank rows' rank icons, one per rank they mark (the power and PK ranks the first four, the challenge ranks the first three).
        PKRankBhvr ranks = root.GetComponentsInChildren<PKRankBhvr>(true)[0];
        PKRankItem rank = ranks.RankList.ItemPrefab.GetComponent<PKRankItem>();
        rank.rankIcon = Enumerable.Range(0, 4).Select(i => Child(rank, "rankIcon" + i)).ToArray();
        NoEndRankItem challenge = ranks.ChallengeList.ItemPrefab.GetComponent<NoEndRankItem>();
        challenge.rankIcon = Enumerable.Range(0, 3).Select(i => Child(challenge, "rankIcon" + i)).ToArray();
        // The component rows of an equipment's and a mercenary's component-up, one per hole (EEquipHole).
        EquipCompUpBhvr compUp = root.GetComponentsInChildren<EquipCompUpBhvr>(true)[0];
        compUp.Components = Enumerable.Range(0, (int)EEquipHole.E_EquipHole_Limit).Select(i => Child(compUp, "Components" + i, typeof(EquipCompUpItem)).GetComponent<EquipCompUpItem>()).ToArray();
        MercenaryStrengthBhvr strength = root.GetComponentsInChildren<MercenaryStrengthBhvr>(true)[0];
        strength.EquipComponents = Enumerable.Range(0, (int)EEquipHole.E_EquipHole_Limit).Select(i => Child(strength, "EquipComponents" + i, typeof(MercenaryContainerItem)).GetComponent<MercenaryContainerItem>()).ToArray();
        // The arena's challengers, one per opponent the arena list holds (ConstData.DEFAULT_ARENA_OF_FIGHT_SHOWCOUNT).
        ArenaBhvr arena = root.GetComponentsInChildren<ArenaBhvr>(true)[0];
        arena.Challengers = Enumerable.Range(0, (int)ConstData.DEFAULT_ARENA_OF_FIGHT_SHOWCOUNT).Select(i => Child(arena, "Challengers" + i, typeof(ArenaPlayerInfoItem)).GetComponent<ArenaPlayerInfoItem>()).ToArray();
        // The customer service window's question line (its list's size comes from the prefab).
        UISystem.CustomerServiceBhvr service = root.GetComponentsInChildren<UISystem.CustomerServiceBhvr>(true)[0];
        GameObject line = Placeholders.Create("SendInput0", typeof(UIInput));
        line.transform.SetParent(service.transform, false);
        service.SendInputList = new List<UIInput> { line.GetComponent<UIInput>() };
        // The target messages' label (the message table's messages all use font index 0).
        UISystem.TargetShowBhvr targets = root.GetComponentsInChildren<UISystem.TargetShowBhvr>(true)[0];
        GameObject message = Placeholders.Create("Label0", typeof(UILabel));
        message.transform.SetParent(targets.transform, false);
        targets.Labels = new[] { message.GetComponent<UILabel>() };
        // The talk window's talkers, one per NPCTalkScript.EPos, each typing on its own label.
        UISystem.TalkBhvr talk = root.GetComponentsInChildren<UISystem.TalkBhvr>(true)[0];
        talk.Talkers = Enumerable.Range(0, (int)NPCTalkScript.EPos.ELimit).Select(i => Placeholders.Create("Talker" + i, typeof(NPCTalkScript)).GetComponent<NPCTalkScript>()).ToArray();
        foreach (NPCTalkScript talker in talk.Talkers)
        {
            talker.Pos = (NPCTalkScript.EPos)Array.IndexOf(talk.Talkers, talker);
            talker.WriterEffector.gameObject.AddComponent<UILabel>();
            talker.transform.SetParent(talk.transform, false);
        }
        // The gift bag list's row is a pair of bags.
        EndlessPairItem bags = shop.gitfBagList.ItemPrefab.GetComponent<EndlessPairItem>();
        bags.Items = Enumerable.Range(0, 2).Select(i => (EndlessItem)Placeholders.Create(nameof(GiftBagShopItem), typeof(GiftBagShopItem)).GetComponent<GiftBagShopItem>()).ToList();
        bags.Items.ForEach(bag => bag.transform.SetParent(bags.transform, false));
        // The new-item window's layout: the item's icon, grade and name, and a star per equipment star (ClientConstData.Max_Equip_Star).
        NewWeaponBhvr newItem = root.GetComponentsInChildren<NewWeaponBhvr>(true)[0];
        NewWeaponBhvr.NewItemDetail detail = new NewWeaponBhvr.NewItemDetail();
        detail.WeapoinIcon = Child(newItem, "WeapoinIcon", typeof(UISprite)).GetComponent<UISprite>();
        detail.Grade = Child(newItem, "Grade", typeof(UISprite)).GetComponent<UISprite>();
        detail.Name = Child(newItem, "Name", typeof(UILabel)).GetComponent<UILabel>();
        detail.Stars = Enumerable.Range(0, (int)ClientConstData.Max_Equip_Star).Select(i => Child(newItem, "Stars" + i)).ToArray();
        newItem.newItemDetail = new[] { detail };
        // The recharge window's entries, one per product of the recharge table: its money and price
        // labels and its buy button, whose trigger sends the entry's place.
        UISystem.DefrayBhvr defray = root.GetComponentsInChildren<UISystem.DefrayBhvr>(true)[0];
        for (int i = 0; i < CSVData.InAppDefray.Instance.Products.Count; i++)
        {
            UISystem.DefrayBhvr.ItemInfo product = new UISystem.DefrayBhvr.ItemInfo();
            product.BuyCountText = Child(defray, "BuyCountText" + i, typeof(UILabel)).GetComponent<UILabel>();
            product.NeedMoneyCountText = Child(defray, "NeedMoneyCountText" + i, typeof(UILabel)).GetComponent<UILabel>();
            product.BuyBtn = Child(defray, "BuyBtn" + i, typeof(UIButton), typeof(UIMessageTriger)).GetComponent<UIButton>();
            UIMessageTriger buy = product.BuyBtn.GetComponent<UIMessageTriger>();
            buy.groupKey = (int)UISystem.DefrayBhvr.GroupKey.OnClickBuyBtn;
            buy.paramType = UIMessageTriger.ParamType.Int;
            buy.param = i;
            defray.ItemInfoList.Add(product);
        }
        // The chat window's line (ChatItem): the name label, portrait and VIP icon of the others' side (0)
        // and the player's own (1), the pop beside the name, and the label and face its text is laid out with.
        UISystem.ChatBhvr chat = root.GetComponentsInChildren<UISystem.ChatBhvr>(true)[0];
        ChatItem chatItem = Child(chat, nameof(ChatItem), typeof(ChatItem)).GetComponent<ChatItem>();
        Transform[] sides = { chatItem.OtherInfo.transform, chatItem.SelfInfo.transform };
        chatItem.NameLabel = Enumerable.Range(0, 2).Select(i => Child(sides[i], "NameLabel" + i, typeof(UILabel)).GetComponent<UILabel>()).ToArray();
        chatItem.Portraits = Enumerable.Range(0, 2).Select(i => Child(sides[i], "Portraits" + i, typeof(UISprite)).GetComponent<UISprite>()).ToArray();
        chatItem.VipIcon = Enumerable.Range(0, 2).Select(i => Child(sides[i], "VipIcon" + i, typeof(UISprite)).GetComponent<UISprite>()).ToArray();
        Child(chatItem.Pop.transform, "Bubble");
        chatItem.LabelPrefab.AddComponent<UILabel>();
        chatItem.SpritePrefab.AddComponent<UISprite>();
        chatItem.gameObject.SetActive(false);
        chat.ChatItemPrefab = chatItem.gameObject;
        // The head combination's heads, which no table or reply names: the item table's heads (armour
        // of the head order, as the head window lists them), each with its owned, not owned and worn marks.
        UISystem.HeadIconZuHeBhvr combo = root.GetComponentsInChildren<UISystem.HeadIconZuHeBhvr>(true)[0];
        combo.ItemTyIdList = CSVData.ItemBaseCsv.Instance.Dic.Values.Where(item => item.classId == (uint)CSVData.ClassId.Armor && item.order == (uint)EEquipOrder.E_EquipOrder_Head).Select(item => (int)item.id).ToList();
        combo.GetHeadIconList = Enumerable.Range(0, combo.ItemTyIdList.Count).Select(i => Child(combo, "GetHeadIconList" + i)).ToList();
        combo.NoGetHeadIconList = Enumerable.Range(0, combo.ItemTyIdList.Count).Select(i => Child(combo, "NoGetHeadIconList" + i)).ToList();
        combo.TickList = Enumerable.Range(0, combo.ItemTyIdList.Count).Select(i => Child(combo, "TickList" + i)).ToList();
        // The head property window's labels, one per HeadPropertyWindow.HeadProperty.
        UISystem.HeadPropertyBhvr properties = root.GetComponentsInChildren<UISystem.HeadPropertyBhvr>(true)[0];
        properties.HeadIconProperty = Enumerable.Range(0, Enum.GetNames(typeof(Gameplay.HeadPropertyWindow.HeadProperty)).Length).Select(i => Child(properties, "HeadIconProperty" + i, typeof(UILabel)).GetComponent<UILabel>()).ToList();
        // A window's tab toggles (a toggle array or list of its behaviour) are one group, as a prefab's are;
        // those no line above grouped get a group of their own.
        int group = root.GetComponentsInChildren<UIToggle>(true).Max(toggle => toggle.group);
        foreach (UISystem.UIBehavior window in root.GetComponentsInChildren<UISystem.UIBehavior>(true))
        {
            foreach (IEnumerable<UIToggle> tabs in window.GetType().GetFields().Select(field => field.GetValue(window)).OfType<IEnumerable<UIToggle>>())
            {
                group++;
                foreach (UIToggle toggle in tabs.Where(toggle => toggle.group == 0))
                {
                    toggle.group = group;
                }
            }
        }
    }

    /// <summary>A placeholder widget holding the given scripts, a child of the window.</summary>
    static GameObject Child(Component window, string name, params Type[] scripts)
    {
        GameObject child = Placeholders.Create(name, scripts);
        child.transform.SetParent(window.transform, false);
        return child;
    }

    /// <summary>A tab row: count toggles of the group, children of the window named after the field;
    /// with a trigger, each carries the window's GroupKey member and its place as the int.</summary>
    static UIToggle[] Toggles(Component window, string name, int count, int group, int trigger = -1)
    {
        UIToggle[] toggles = new UIToggle[count];
        for (int i = 0; i < count; i++)
        {
            GameObject toggle = new GameObject(name + i);
            toggle.transform.SetParent(window.transform, false);
            toggles[i] = toggle.AddComponent<UIToggle>();
            toggles[i].group = group;
            if (trigger < 0) continue;
            UIMessageTriger tab = toggle.AddComponent<UIMessageTriger>();
            tab.groupKey = trigger;
            tab.paramType = UIMessageTriger.ParamType.Int;
            tab.param = i;
        }
        return toggles;
    }

    /// <summary>Names a shown row of a list by its place among the list's shown rows (ROW(Clone)0, 1...), each
    /// frame and before a command's path is looked up, whatever rows the list made, dropped or reused before.</summary>
    sealed class RowPlace : MonoBehaviour
    {
        public string Row;

        public void LateUpdate()
        {
            int place = 0;
            foreach (Transform row in transform.parent)
            {
                if (row == transform) break;
                if (row.gameObject.activeSelf) place++;
            }
            name = Row + place;
        }
    }

    /// <summary>The row prefab of a list (a hidden child holding the row's script), null where none is named.</summary>
    static GameObject RowPrefab(Component list)
    {
        Type row = s_Rows.FirstOrDefault(r => list.gameObject.GetComponentInParent(r.list) != null && list is EndlessList == typeof(EndlessItem).IsAssignableFrom(r.row)
            && (r.field == null || r.field == list.name)).row;
        if (row == null) return null;
        GameObject prefab = Placeholders.Create(row.Name, row);
        prefab.transform.SetParent(list.transform, false);
        prefab.AddComponent<RowPlace>().Row = row.Name + "(Clone)";
        // The row's buttons: a child per handler the row declares (public, no parameters, named On...,
        // but the row's own OnClick), whose UIButtonMessage sends it to the row.
        foreach (System.Reflection.MethodInfo handler in row.GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)
            .Where(m => m.Name.StartsWith("On") && m.Name != "OnClick" && !m.IsVirtual && m.ReturnType == typeof(void) && m.GetParameters().Length == 0))
        {
            GameObject button = new GameObject(handler.Name);
            button.transform.SetParent(prefab.transform, false);
            UIButtonMessage message = button.AddComponent<UIButtonMessage>();
            message.target = prefab;
            message.functionName = handler.Name;
        }
        prefab.SetActive(false);
        return prefab;
    }
}
