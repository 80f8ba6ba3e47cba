/*
 * End-to-end tests that run the client against the in-process game server through GameRun and
 * check what four modes put into their scenes: the rank battle, the treasury, the dungeon and the
 * cross-server ranking. Scenes are engine assets, so BuildScenes registers the prefabs the scripts
 * instantiate and hooks scene loading to build only the objects the scripts look up, by scene
 * name. The GameRun tests first call Login, which installs those builders and waits for the lobby,
 * then move scenes with Go or EnterBattle, call the scripts' UI methods and wait with RunUntil for
 * an FSM to reach a state. Var, Str and State read FSMs by object path, and the expected values
 * come from the server's Account data.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using game.baoku;
using game.fuben;
using game.player;
using game.zhandou;
using GameServerStandIn;
using gprotocol;
using gprotocol.logic;
using HutongGames.PlayMaker;
using ProtoBuf;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The rank battle, the treasury, the dungeon and the cross-server ranking.</summary>
public class BattleTests
{
    // ---- what the scenes hold (scenes are engine assets: only the objects the scripts look up) ----

    static readonly string[] SoldierAssets = { "u_moxing", "a_zidanmoxing", "c_jineng", "s_shengyin", "s_zidan_yinxiao", "f_zidan_baozha", "f_zidan_fashe" };

    /// <summary>From now on each scene of these jobs is built when it loads; also the prefabs they instantiate.</summary>
    static void BuildScenes()
    {
        // The card prefab the result panel instantiates per card, with the variables it fills and
        // the bonus icon path it looks up.
        GameObject card = new GameObject("kapai");
        card.AddComponent<RectTransform>();
        Fsm(card, new FsmInt("xingji"), new FsmInt("configId"), new FsmInt("id"), new FsmObject("pingzhi_val"), new FsmObject("jiaosetu_val"), new FsmString("jiacheng_val"), new FsmString("dengji_val"));
        // Path builds the child chain along the slash path under card and returns its last object.
        GameRun.Path(card, "ditu/jiacheng/tubiao").AddComponent<Image>();
        EngineHost.AddResource("kapai", card);
        GameObject effect = new GameObject("shuxing_tisheng");
        effect.AddComponent<RectTransform>();
        EngineHost.AddResource("texiao/shuxing_tisheng", effect);
        GameObject popup = new GameObject("ruotishi_UI");
        // The popup prefab moves to "kaiqi" when opened, which the dungeon test checks on a
        // refused challenge.
        Listen(Fsm(popup, new FsmString("wenzi_neirong")), "kaiqi");
        EngineHost.AddResource("UI/ruotishi_UI", popup);
        GameObject row = new GameObject("xiangmulan");
        row.AddComponent<RectTransform>();
        // One row prefab per ranked player; "init" is the state the ranking test waits for.
        Listen(Fsm(row, new FsmString("player_id"), new FsmString("rank"), new FsmString("name"), new FsmString("aid"), new FsmString("score")), "init");
        EngineHost.AddResource("crossrank/xiangmulan", row);
        // Each scene is built only when it loads; the three battle scenes share one layout.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "zhandou" || scene.name == "jinku_zhandou" || scene.name == "fuben_zhandou") BuildBattle();
            else if (scene.name == "fuben_guanka") BuildDungeonLevels();
            else if (scene.name == "paihangbang") BuildRanking();
        };
    }

    /// <summary>A battle: ten soldiers (the enemy's also carry the box FSM "baoxiangjineng"), names, result panel, scene model.</summary>
    static void BuildBattle()
    {
        // Side 1 is the player and side 2 the opponent, each with five soldiers named
        // wanjia{side}_jiaose{i}.
        for (int side = 1; side <= 2; side++)
            for (int i = 1; i <= 5; i++)
            {
                GameObject soldier = new GameObject("wanjia" + side + "_jiaose" + i);
                PlayMakerFSM fsm = Fsm(soldier, new FsmFloat("u_shengmingzhi"), new FsmFloat("u_shengmingzhi_max"), new FsmFloat("a_gongjili"), new FsmFloat("u_jiangli"), new FsmBool("u_jihuo"), new FsmInt("id"));
                // One FsmGameObject per asset slot, filled by the battle scripts; the tests check
                // u_moxing and s_shengyin by object name.
                foreach (string asset in SoldierAssets)
                    fsm.FsmVariables.AddVariable(new FsmGameObject(asset));
                if (side == 2)
                    Fsm(soldier, new FsmInt("caohua"), new FsmInt("fangpian"), new FsmInt("hongtao"), new FsmInt("heitao")).FsmName = "baoxiangjineng";
            }
        // Gets both players' names and moves to "chushihua" once the battle is set up, which
        // EnterBattle waits for.
        Listen(Fsm(new GameObject("youxi_chushihua"), new FsmString("wanjjia1_mingzi"), new FsmString("wanjjia2_mingzi")), "chushihua");
        // The result panel that moves to "jiesuan_tanchu" and holds the score, coin and gem texts
        // and the treasury level fields.
        GameObject panel = GameRun.Path(new GameObject("zhandou_huabu"), "jiesuan_UI");
        Listen(Fsm(panel, new FsmString("jifenwenzi_jieguo"), new FsmString("jinbiwenzi_jieguo"), new FsmString("baoshiwenzi_jieguo"),
            new FsmInt("jinku_dengji"), new FsmInt("jinku_jindu"), new FsmInt("jinkudengji_xianzhi"), new FsmInt("shuying_panding")), "jiesuan_tanchu");
        // Won cards are added here as children named by kapai_id.
        GameRun.Path(panel, "shengli/yemian/jiaoselan_UI/Viewport/Content");
        // Each position holds a card instance with its attribute effect, checked after a dungeon
        // win.
        for (int i = 1; i <= 5; i++)
            GameRun.Path(panel, "shengli/yemian/duiwu_weizhi/weizhi" + i);
        // Gets the scene model the battle loads, which the dungeon test checks by name.
        Fsm(new GameObject("changjing"), new FsmGameObject("changjing"));
    }

    /// <summary>The dungeon list: the server-facing FSMs, three rows, hidden challenge buttons, the overlay.</summary>
    static void BuildDungeonLevels()
    {
        GameObject server = new GameObject("fuwuduanduijie");
        // FSM 0 gets each dungeon's level, bonus and countdown; FSM 1 gets only the countdowns and
        // has "idle" and "update_daojishi", the state it should be in while ticking.
        PlayMakerFSM shown = Fsm(server), ticking = Fsm(server);
        ticking.AddState("idle");
        ticking.AddState("update_daojishi");
        GameObject canvas = new GameObject("shangcheng_huabu");
        // The overlay whose "direction" float the tests read: 1 and -1 for the two ways it plays.
        GameRun.Path(canvas, "zhezhao_dating").AddComponent<Animator>();
        GameObject buttons = new GameObject("shangtuceng2");
        for (int i = 1; i <= 3; i++)
        {
            foreach (string name in new[] { "level", "jiacheng", "daojishi" })
                shown.FsmVariables.AddVariable(new FsmString("fuben" + i + "_" + name));
            ticking.FsmVariables.AddVariable(new FsmString("fuben" + i + "_daojishi"));
            // The bonus text of each row, which the scripts set next to the FSM variable.
            GameRun.Path(canvas, "fuben1/xiangmu/xiangmu" + i + "/neirong/heilong_jiacheng_wenzi").AddComponent<Text>();
            GameObject button = GameRun.Path(buttons, "taiozhan_anniu" + i);
            Listen(Fsm(button), "anniuchuxian");
            // Buttons start hidden; GameObject.Find only finds active objects, so a cooling
            // dungeon's button is looked up as null until it is shown.
            button.SetActive(false);
        }
    }

    /// <summary>The ranking: the own row, the list, the network mark and the overlay.</summary>
    static void BuildRanking()
    {
        GameObject canvas = new GameObject("zhandou_huabu");
        // The player's own row, which moves to "init" once filled.
        Listen(Fsm(GameRun.Path(canvas, "paohangbang_UI/mianban/wanjia_xinxi/wanjiaxinxi_1"), new FsmString("rank"), new FsmString("name"), new FsmString("aid"), new FsmString("score")), "init");
        // The list that gets one row prefab per ranked player.
        GameRun.Path(canvas, "paohangbang_UI/mianban/liebiao_wanjiamingci/Viewport/Content");
        GameRun.Path(canvas, "zhezhao_huabu").AddComponent<Animator>();
        // The network mark, which the ranking hides once its data has arrived.
        GameRun.Path(new GameObject("huabu"), "wangluo_biaoshi");
    }

    static PlayMakerFSM Fsm(GameObject go, params NamedVariable[] variables)
    {
        PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
        foreach (NamedVariable v in variables)
            fsm.FsmVariables.AddVariable(v);
        return fsm;
    }

    /// <summary>The FSM rests in "idle" and goes to a state named after the event when it gets it.</summary>
    static void Listen(PlayMakerFSM fsm, string eventName)
    {
        fsm.AddState("idle");
        fsm.AddState(eventName);
        // A null source state makes the transition fire from any state, so the FSM moves to the
        // event's state whatever state it is in.
        fsm.AddTransition(null, eventName, eventName);
    }


    static T Var<T>(string objectPath, string name, int fsm = 0) where T : NamedVariable
    {
        // fsm picks among several FSMs on one object in the order the builders added them, e.g. 1
        // for the box FSM or the ticking countdown FSM.
        return (T)GameObject.Find(objectPath).GetComponents<PlayMakerFSM>()[fsm].FsmVariables.GetVariable(name);
    }

    static string Str(string objectPath, string name, int fsm = 0)
    {
        return Var<FsmString>(objectPath, name, fsm).Value;
    }

    static string State(string objectPath)
    {
        return GameObject.Find(objectPath).GetComponent<PlayMakerFSM>().ActiveStateName;
    }

    static T Script<T>(string objectName) where T : Component
    {
        return GameObject.Find(objectName).GetComponent<T>();
    }

    /// <summary>Leaves the current scene for map the way the lobby does, and waits for scene.</summary>
    static void Go(GameRun run, int map, string scene)
    {
        // Posts the event the lobby sends to change scenes, with the target map, then waits for
        // the scene to load.
        Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.ScenePreEnter, map);
        Assert.True(run.InScene(scene));
    }

    /// <summary>Enters a battle from the lobby and waits until the scene's objects are set up ("chushihua").</summary>
    static void EnterBattle(GameRun run, int map, string scene)
    {
        Go(run, map, scene);
        // The scene being loaded is not enough: its objects are set only once the initial FSM
        // reaches "chushihua".
        Assert.True(run.RunUntil(() => State("youxi_chushihua") == "chushihua"));
    }

    static Account Login(GameRun run)
    {
        // Must come before the lobby loads so every later scene is built by the handlers.
        BuildScenes();
        Assert.True(run.InScene("dating"));
        // The server-side account of the logged-in player, so a test can change its data before
        // the client asks for it.
        return run.Server.GetAccount(Global.GetInstance().player_id);
    }

    /// <summary>The stats and assets a soldier object got from a card.</summary>
    static void AssertSoldier(string soldier, CS_Kapai card)
    {
        Assert.Equal(card.kapai_id, Var<FsmInt>(soldier, "id").Value);
        Assert.Equal(card.shengming, Var<FsmFloat>(soldier, "u_shengmingzhi").Value);
        Assert.Equal(card.gongji, Var<FsmFloat>(soldier, "a_gongjili").Value);
        Assert.True(Var<FsmBool>(soldier, "u_jihuo").Value);
        // The model asset is named "jiaose/" plus the model of the card's troop type in the
        // client's table.
        Assert.Equal("jiaose/" + Global.GetInstance().d_crazy_infos[card.bingzhong.ToString()].u_moxing, Var<FsmGameObject>(soldier, "u_moxing").Value.name);
    }

    // ---- the rank battle ----

    [Fact]
    public void RankBattleSetsUpBothTeamsReportsAWinAndALossAndReturnsToTheLobby()
    {
        using (GameRun run = new GameRun())
        {
            Account account = Login(run);
            // TeamSlots(0) gives the card ids of team 0, used to index account.Cards in slot
            // order.
            int[] team = account.TeamSlots(0);
            EnterBattle(run, (int)MapEnum.Zhandou, "zhandou");
            Assert.Equal(account.Player.name, Str("youxi_chushihua", "wanjjia1_mingzi"));
            Assert.Matches("^[a-zA-Z]{5}$", Str("youxi_chushihua", "wanjjia2_mingzi"));   // the "ai_" opponent
            for (int i = 0; i < 5; i++)
            {
                AssertSoldier("wanjia1_jiaose" + (i + 1), account.Cards[team[i]]);
                // The AI opponent's soldiers carry the hit points of the player's own cards, slot
                // by slot.
                Assert.Equal(account.Cards[team[i]].shengming, Var<FsmFloat>("wanjia2_jiaose" + (i + 1), "u_shengmingzhi").Value);
            }

            Script<zhandou>("zhandou").ui_call_shengli();
            Assert.True(run.RunUntil(() => State("zhandou_huabu/jiesuan_UI") == "jiesuan_tanchu"));
            // A win shows +10 score and +100 coins; the loss below shows -5 and -20.
            Assert.Equal("+10", Str("zhandou_huabu/jiesuan_UI", "jifenwenzi_jieguo"));
            Assert.Equal("+100", Str("zhandou_huabu/jiesuan_UI", "jinbiwenzi_jieguo"));

            Script<zhandou>("zhandou").ui_call_backToDating();
            Assert.True(run.InScene("dating"));

            EnterBattle(run, (int)MapEnum.Zhandou, "zhandou");
            Script<zhandou>("zhandou").ui_call_shibai();
            Assert.True(run.RunUntil(() => State("zhandou_huabu/jiesuan_UI") == "jiesuan_tanchu"));
            Assert.Equal("-5", Str("zhandou_huabu/jiesuan_UI", "jifenwenzi_jieguo"));
            Assert.Equal("-20", Str("zhandou_huabu/jiesuan_UI", "jinbiwenzi_jieguo"));
        }
    }

    [Fact]
    public void RankOpponentThatIsAPlayerKeepsItsNameAndBringsItsCards()
    {
        using (GameRun run = new GameRun())
        {
            Account account = Login(run);
            // A second account on the same server is chosen as the opponent instead of an AI.
            Account other = run.Server.CreateAccount();
            EnterBattle(run, (int)MapEnum.Zhandou, "zhandou");
            Assert.Equal(other.Player.name, Str("youxi_chushihua", "wanjjia2_mingzi"));
            int[] team = other.TeamSlots(0);
            for (int i = 0; i < 5; i++)
                AssertSoldier("wanjia2_jiaose" + (i + 1), other.Cards[team[i]]);

            // The same answer with the opponent (same server) listed first: each side keeps its own team.
            ResRankTeamMessage reversed = new ResRankTeamMessage();
            reversed.teamList.Add(new SoilderTeam { player_id = other.Id, serverId = account.Player.serverId, player_name = other.Player.name });
            reversed.teamList.Add(new SoilderTeam { player_id = account.Id, serverId = account.Player.serverId, player_name = account.Player.name });
            MemoryStream data = new MemoryStream();
            Serializer.Serialize(data, reversed);
            // Posts the serialised message as if it came from the network, under the rank module
            // and the team answer command.
            SingletonMonoBehaviour<MessageCenter>.Instance.PostNetMessage(new eProtocalCommand(Modules.RANK, (short)zhandouDataPool.RES_RANK_SOILDET_TEAM), data.ToArray());
            // One frame lets the client handle the posted message.
            EngineHost.Frame();
            Assert.Equal(account.Player.name, Str("youxi_chushihua", "wanjjia1_mingzi"));
            Assert.Equal(other.Player.name, Str("youxi_chushihua", "wanjjia2_mingzi"));
        }
    }

    // ---- the treasury ----

    [Fact]
    public void TreasuryShowsItsBoxesCountsRewardsOfDestroyedBoxesOnAWinAndALossAndReturnsToTheLobby()
    {
        using (GameRun run = new GameRun())
        {
            Account account = Login(run);
            // Two keys for the box attempts below.
            account.Player.keyNum = 2;
            int boxRequests = 0;
            // Counts the box requests the server logs as "(107,11)".
            run.Server.Log = line => { if (line.Contains("(107,11)")) Interlocked.Increment(ref boxRequests); };
            EnterBattle(run, (int)MapEnum.Baoku, "jinku_zhandou");
            Treasury boxes = account.Treasury.Boxes;
            int[] level = { boxes.level1, boxes.level2, boxes.level3, boxes.level4, boxes.level5 };
            int[] hp = { boxes.level1HP, boxes.level2HP, boxes.level3HP, boxes.level4HP, boxes.level5HP };
            string[] cards = { boxes.card1_pinzhi, boxes.card2_pinzhi, boxes.card3_pinzhi, boxes.card4_pinzhi, boxes.card5_pinzhi };
            for (int i = 0; i < 5; i++)
            {
                string box = "wanjia2_jiaose" + (i + 1);
                Assert.Equal(hp[i], Var<FsmFloat>(box, "u_shengmingzhi").Value);
                Assert.Equal(hp[i], Var<FsmFloat>(box, "u_shengmingzhi_max").Value);
                Assert.Equal(level[i], Var<FsmFloat>(box, "u_jiangli").Value);
                Assert.True(Var<FsmBool>(box, "u_jihuo").Value);
                Assert.Equal("jiaose/baoxiang_lv" + level[i], Var<FsmGameObject>(box, "u_moxing").Value.name);
                Assert.Equal("renwushengyin/s_baoxiang" + level[i], Var<FsmGameObject>(box, "s_shengyin").Value.name);
                // A box whose quality list is "1:1" holds one card of the first kind, so its
                // caohua count is 1; all others show 0.
                Assert.Equal(cards[i] == "1:1" ? 1 : 0, Var<FsmInt>(box, "caohua", 1).Value);
            }
            // At least one box has "1:1", so the check above covers a box with a count.
            Assert.Contains("1:1", cards);
            Assert.Equal(account.Player.name, Str("youxi_chushihua", "wanjjia1_mingzi"));
            // The opponent's name is the treasury prefix followed by the boxes' treasury level.
            Assert.Equal("宝库-" + boxes.treasuryLevel, Str("youxi_chushihua", "wanjjia2_mingzi"));
            Assert.Equal(account.Player.treasuryLevel, Var<FsmInt>("zhandou_huabu/jiesuan_UI", "jinku_dengji").Value);
            Assert.Equal(account.Player.maxTreasuryLevel, Var<FsmInt>("zhandou_huabu/jiesuan_UI", "jinkudengji_xianzhi").Value);

            Baoku treasury = Script<Baoku>("Baoku");
            // Box indices are 1-based: 0 and 6 send nothing, 4 and 5 reach the server, giving two
            // requests, two destroyed boxes and 10 progress each, 20 in all.
            foreach (int index in new[] { 0, 4, 6, 5 })
                treasury.ui_call_destroyBox(index);
            Assert.True(run.RunUntil(() => account.BoxesDestroyed == 2 && PlayerManager.GetInstance().player.treasuryLevelProgress == 20));
            Assert.Equal(2, boxRequests);
            // Kept before the win call; the cards it holds are compared with what the panel shows.
            TreasuryRun won = account.Treasury;
            treasury.ui_call_shengli();
            Assert.True(run.RunUntil(() => State("zhandou_huabu/jiesuan_UI") == "jiesuan_tanchu"));
            // The win pays coin4 + coin5 and diamond4 + diamond5, the rewards of the two destroyed
            // boxes.
            Assert.Equal("+" + (boxes.coin4 + boxes.coin5), Str("zhandou_huabu/jiesuan_UI", "jinbiwenzi_jieguo"));
            Assert.Equal("+" + (boxes.diamond4 + boxes.diamond5), Str("zhandou_huabu/jiesuan_UI", "baoshiwenzi_jieguo"));
            Transform shown = GameObject.Find("zhandou_huabu/jiesuan_UI/shengli/yemian/jiaoselan_UI/Viewport/Content").transform;
            // One child per won card, named by its kapai_id, in the same order.
            Assert.Equal(won.Cards.Select(k => k.kapai_id.ToString()), shown.Cast<Transform>().Select(t => t.name));

            treasury.ui_call_backToDating();
            Assert.True(run.InScene("dating"));
            EnterBattle(run, (int)MapEnum.Baoku, "jinku_zhandou");
            // Read after entering again, from the boxes of this entry; destroying box 1 takes
            // progress to 30.
            int coins = account.Treasury.Boxes.coin1;
            Script<Baoku>("Baoku").ui_call_destroyBox(1);
            Assert.True(run.RunUntil(() => account.BoxesDestroyed == 3 && PlayerManager.GetInstance().player.treasuryLevelProgress == 30));
            Script<Baoku>("Baoku").ui_call_shibai();
            Assert.True(run.RunUntil(() => State("zhandou_huabu/jiesuan_UI") == "jiesuan_tanchu"));
            Assert.Equal(coins.ToString(), Str("zhandou_huabu/jiesuan_UI", "jinbiwenzi_jieguo").Substring(1));   // its sign is left as it is
            // No gems after a loss; Substring(1) drops the sign character.
            Assert.Equal("0", Str("zhandou_huabu/jiesuan_UI", "baoshiwenzi_jieguo").Substring(1));
            // A loss adds no cards to the panel.
            Assert.Equal(0, GameObject.Find("zhandou_huabu/jiesuan_UI/shengli/yemian/jiaoselan_UI/Viewport/Content").transform.childCount);
        }
    }

    [Fact]
    public void TreasuryWinThatGetsNoAnswerReturnsToTheLobbyTwoToFiveSecondsLater()
    {
        using (GameRun run = new GameRun())
        {
            Login(run);
            EnterBattle(run, (int)MapEnum.Baoku, "jinku_zhandou");
            run.Server.Stop();
            // Waits until the client sees the dropped connection, so the win's request gets no
            // answer.
            Assert.True(run.RunUntil(() => !SocketManager.Instance.IsConnceted));
            float won = Time.time;
            Script<Baoku>("Baoku").ui_call_shengli();
            Assert.True(run.InScene("dating"));
            // Measured in game time; the upper bound of 5.5 s gives a little room over five
            // seconds.
            Assert.InRange(Time.time - won, 2f, 5.5f);
        }
    }

    [Fact]
    public void TreasuryBoxCountsEachCardQualityOfItsList()
    {
        // Runs without a server: the battle objects are built directly and the manager's data set
        // by hand before initUI.
        EngineHost.Reset();
        BuildBattle();
        PlayerManager.GetInstance().player = new Player { name = "p", treasuryLevel = 2, treasuryLevelProgress = 40, maxTreasuryLevel = 10 };
        BaokuManager manager = BaokuManager.GetInstance();
        manager.soilderTeams = new SoilderTeam { player_name = "p" };
        manager.team1 = new CS_Kapai[0];
        // Each quality string lists kind:count pairs; "1:2,3:1,4:5" gives caohua 2, fangpian 0,
        // hongtao 1, heitao 5, and "2:3" gives fangpian 3.
        manager.treasury = new Treasury { treasuryLevel = 2, card1_pinzhi = "1:2,3:1,4:5", card2_pinzhi = "2:3", card3_pinzhi = "", card4_pinzhi = "", card5_pinzhi = "" };
        manager.initUI();
        int[] counts = new[] { "caohua", "fangpian", "hongtao", "heitao" }.Select(name => Var<FsmInt>("wanjia2_jiaose1", name, 1).Value).ToArray();
        Assert.Equal(new[] { 2, 0, 1, 5 }, counts);
        Assert.Equal(3, Var<FsmInt>("wanjia2_jiaose2", "fangpian", 1).Value);
        // The treasury progress of 40 is shown on the result panel.
        Assert.Equal(40, Var<FsmInt>("zhandou_huabu/jiesuan_UI", "jinku_jindu").Value);
    }

    // ---- the dungeon ----

    static string Clock(int t)
    {
        // Formats seconds as h:mm:ss, e.g. 3722 as "1:02:02".
        return string.Format("{0}:{1:00}:{2:00}", t / 3600, t % 3600 / 60, t % 60);
    }

    static int Seconds(string clock)
    {
        // The reverse of Clock, e.g. "1:02:02" back to 3722.
        return (int)TimeSpan.Parse(clock).TotalSeconds;
    }

    static Animator Overlay(string path)
    {
        return GameObject.Find(path).GetComponent<Animator>();
    }

    [Fact]
    public void DungeonListShowsLevelsAndCountdownsRefusesACoolingDungeonAndReturnsToTheLobby()
    {
        using (GameRun run = new GameRun())
        {
            Account account = Login(run);
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // Dungeon 2 is ready in 3 s and dungeon 3 in 3725 s; dungeon 1 is left ready, so its
            // countdown shows 0:00:00.
            account.Fubens[1].ReadyAt = now + 3;
            account.Fubens[2].ReadyAt = now + 3725;
            Go(run, (int)MapEnum.Fuben_Level, "fuben_guanka");
            // is_update is set once the dungeon data is shown.
            Assert.True(run.RunUntil(() => Singleton<FubenManager>.Instance.is_update));
            Assert.Equal(Global.GetInstance().getLocalInfo("LEVEL") + "-1", Str("fuwuduanduijie", "fuben1_level"));
            Assert.Equal("5%", Str("fuwuduanduijie", "fuben1_jiacheng"));
            Assert.Equal("5%", GameObject.Find("xiangmu1/neirong/heilong_jiacheng_wenzi").GetComponent<Text>().text);
            Assert.Equal("0:00:00", Str("fuwuduanduijie", "fuben1_daojishi"));
            int second = Seconds(Str("fuwuduanduijie", "fuben2_daojishi")), third = Seconds(Str("fuwuduanduijie", "fuben3_daojishi"));
            // The ranges leave room for the seconds that pass before the list is shown.
            Assert.InRange(second, 1, 3);
            Assert.InRange(third, 3720, 3725);
            Assert.Equal("anniuchuxian", State("shangtuceng2/taiozhan_anniu1"));
            // Dungeon 2 is cooling, so its button is hidden and Find does not see it.
            Assert.Null(GameObject.Find("shangtuceng2/taiozhan_anniu2"));
            Assert.Equal(1f, Overlay("shangcheng_huabu/zhezhao_dating").GetFloat("direction"));

            game.UI.Fuben levels = Script<game.UI.Fuben>("Fuben");
            // Asks for a cooling dungeon: the overlay first plays one way (-1) and returns (1)
            // once the challenge is refused.
            levels.UI_CALL_toZhandou("1103");
            Assert.Equal(-1f, Overlay("shangcheng_huabu/zhezhao_dating").GetFloat("direction"));
            Assert.True(run.RunUntil(() => Overlay("shangcheng_huabu/zhezhao_dating").GetFloat("direction") == 1f));
            // Exactly one popup has been created under the canvas, and its text starts with the
            // cooldown message.
            PlayMakerFSM popup = GameObject.Find("shangcheng_huabu").GetComponentsInChildren<PlayMakerFSM>().Single(f => f.FsmVariables.GetVariable("wenzi_neirong") != null);
            Assert.Equal("kaiqi", popup.ActiveStateName);
            Assert.StartsWith("副本冷却中", ((FsmString)popup.FsmVariables.GetVariable("wenzi_neirong")).Value);

            // Waits until dungeon 2's 3 s cooldown has run out and its button is shown.
            Assert.True(run.RunUntil(() => GameObject.Find("shangtuceng2/taiozhan_anniu2") != null, 60));
            Assert.Equal("anniuchuxian", State("shangtuceng2/taiozhan_anniu2"));
            Assert.Equal("0:00:00", Str("fuwuduanduijie", "fuben2_daojishi", 1));
            // Dungeon 3's countdown has dropped by the seconds dungeon 2 needed: with third 3724
            // and second 2 it reads Clock(3722), "1:02:02".
            Assert.Equal(Clock(third - second), Str("fuwuduanduijie", "fuben3_daojishi", 1));
            Assert.Equal("update_daojishi", GameObject.Find("fuwuduanduijie").GetComponents<PlayMakerFSM>()[1].ActiveStateName);

            levels.ui_call_backToDating();
            Assert.True(run.InScene("dating"));
        }
    }

    [Fact]
    public void DungeonBattleNamesTheBossRaisesTheTeamsBonusOnAWinAndLowersItOnALoss()
    {
        using (GameRun run = new GameRun())
        {
            Account account = Login(run);
            CS_Kapai[] team = account.TeamSlots(0).Select(id => account.Cards[id]).ToArray();
            CS_Kapai capped = team[0], raised = team[1], other = team[2];
            // Only bonus type 1 is raised, so the third card keeps 0.
            capped.jiachengzhonglei = raised.jiachengzhonglei = 1;   // dungeon 1 raises bonus type 1
            other.jiachengzhonglei = 2;
            capped.jiachengbi = 0.37f;   // quality 1: at most 40 %
            Go(run, (int)MapEnum.Fuben_Level, "fuben_guanka");
            Assert.True(run.RunUntil(() => Singleton<FubenManager>.Instance.is_update));
            // "1101" starts dungeon 1, whose boss name and scene model are checked below.
            Script<game.UI.Fuben>("Fuben").UI_CALL_toZhandou("1101");
            Assert.True(run.InScene("fuben_zhandou"));
            Assert.True(run.RunUntil(() => State("youxi_chushihua") == "chushihua"));
            Assert.Equal(account.Player.name, Str("youxi_chushihua", "wanjjia1_mingzi"));
            Assert.Equal("独角猪", Str("youxi_chushihua", "wanjjia2_mingzi"));
            Assert.Equal("changjing/changjing1", Var<FsmGameObject>("changjing", "changjing").Value.name);
            for (int i = 0; i < 5; i++)
            {
                AssertSoldier("wanjia1_jiaose" + (i + 1), team[i]);
                // Only the first three enemy positions are active in this dungeon.
                Assert.Equal(i < 3, Var<FsmBool>("wanjia2_jiaose" + (i + 1), "u_jihuo").Value);
            }

            Script<game.UI.FubenZhandou>("FubenZhandou").ui_call_shengli();
            Assert.True(run.RunUntil(() => State("zhandou_huabu/jiesuan_UI") == "jiesuan_tanchu"));
            Assert.Equal(1, Var<FsmInt>("zhandou_huabu/jiesuan_UI", "shuying_panding").Value);
            // A win adds 0.05: 0.37 + 0.05 = 0.42 is capped at 0.40, and 0 rises to 0.05.
            Assert.Equal(0.40, Card(capped).jiachengbi, 4);
            Assert.Equal(0.05, Card(raised).jiachengbi, 4);
            Assert.Equal(0.0, Card(other).jiachengbi, 4);
            AssertSameStats(team);
            Transform[] effects = Enumerable.Range(1, 5).Select(i => GameObject.Find("jiesuan_UI/shengli/yemian/duiwu_weizhi/weizhi" + i).transform.GetChild(0).Find("shuxing_tisheng(Clone)")).ToArray();
            // The attribute effects are hidden at first and shown after 20 frames.
            Assert.All(effects, e => Assert.False(e.gameObject.activeSelf));
            // The bonus texts of the first three cards, whose instances are named by kapai_id
            // under their positions.
            Assert.Equal(new[] { "+40%", "+5%", "+0%" }, team.Take(3).Select((k, i) => Str("jiesuan_UI/shengli/yemian/duiwu_weizhi/weizhi" + (i + 1) + "/" + k.kapai_id, "jiacheng_val")));
            EngineHost.Frames(20);
            Assert.All(effects, e => Assert.True(e.gameObject.activeSelf));

            Script<game.UI.FubenZhandou>("FubenZhandou").ui_call_backToDating();
            Assert.True(run.InScene("dating"));
            ((FsmInt)PlayMakerGlobals.Instance.Variables.GetVariable("yuyan_kongzhi")).Value = 1;
            EnterBattle(run, (int)MapEnum.Fuben_Zhandou_3, "fuben_zhandou");
            Assert.Equal("Elementalist", Str("youxi_chushihua", "wanjjia2_mingzi"));
            Script<game.UI.FubenZhandou>("FubenZhandou").ui_call_shibai();
            Assert.True(run.RunUntil(() => State("zhandou_huabu/jiesuan_UI") == "jiesuan_tanchu"));
            Assert.Equal(0, Var<FsmInt>("zhandou_huabu/jiesuan_UI", "shuying_panding").Value);
            // A loss takes 0.02 off: 0.40 becomes 0.38 and 0.05 becomes 0.03; 0 stays 0.
            Assert.Equal(0.38, Card(capped).jiachengbi, 4);
            Assert.Equal(0.03, Card(raised).jiachengbi, 4);
            Assert.Equal(0.0, Card(other).jiachengbi, 4);
            AssertSameStats(team);
        }
    }

    static CS_Kapai Card(CS_Kapai k)
    {
        // The client's copy of a card, looked up by its id as a string.
        return Global.GetInstance().d_kapai_infos[k.kapai_id.ToString()];
    }

    /// <summary>The client's copies of the team's cards have the bonus and stats the server gave them.</summary>
    static void AssertSameStats(CS_Kapai[] team)
    {
        foreach (CS_Kapai k in team)
        {
            Assert.Equal(k.jiachengbi, Card(k).jiachengbi);
            // Health, attack and healing must match as well as the bonus.
            Assert.Equal(new[] { k.shengming, k.gongji, k.zhiliao }, new[] { Card(k).shengming, Card(k).gongji, Card(k).zhiliao });
        }
    }

    // ---- the cross-server ranking ----

    [Fact]
    public void RankingShowsTheOwnRowAndOneRowPerPlayerUpdatesTheRankAndReturnsToTheLobby()
    {
        using (GameRun run = new GameRun())
        {
            Account account = Login(run);
            Account other = run.Server.CreateAccount();
            // Both have a rank win; 30 points beat 10, so other ranks 1 and the logged-in account
            // 2.
            other.RankWins = account.RankWins = 1;
            other.Player.bonus_points = 30;
            account.Player.bonus_points = 10;
            Go(run, (int)MapEnum.CrossRank, "paihangbang");
            string own = "paohangbang_UI/mianban/wanjia_xinxi/wanjiaxinxi_1";
            Assert.True(run.RunUntil(() => State(own) == "init"));
            Assert.Equal(new[] { "2", account.Player.name, "10" }, new[] { Str(own, "rank"), Str(own, "name"), Str(own, "score") });
            Assert.Equal(2, PlayerManager.GetInstance().player.rank);
            Transform list = GameObject.Find("liebiao_wanjiamingci/Viewport/Content").transform;
            // Rows are named by player id in rank order.
            Assert.Equal(new[] { other.Id.ToString(), account.Id.ToString() }, list.Cast<Transform>().Select(t => t.name));
            PlayMakerFSM first = list.GetChild(0).GetComponent<PlayMakerFSM>();
            Assert.Equal("init", first.ActiveStateName);
            Assert.Equal(new[] { other.Id.ToString(), "1", other.Player.name, "30" },
                new[] { "player_id", "rank", "name", "score" }.Select(name => ((FsmString)first.FsmVariables.GetVariable(name)).Value));
            // transform.Find also finds inactive children, which GameObject.Find would not.
            Assert.False(GameObject.Find("huabu").transform.Find("wangluo_biaoshi").gameObject.activeSelf);

            game.UI.CrossRank ranking = Script<game.UI.CrossRank>("CrossRank");
            ranking.UI_CALL_open_zhezhao();
            Assert.Equal(1f, Overlay("zhandou_huabu/zhezhao_huabu").GetFloat("direction"));
            // Opening the overlay sets direction 1 and plays its start state; closing sets -1.
            Assert.Equal("zhandoukaishi_zhezhao", Overlay("zhandou_huabu/zhezhao_huabu").playedState);
            ranking.UI_CALL_close_zhezhao();
            Assert.Equal(-1f, Overlay("zhandou_huabu/zhezhao_huabu").GetFloat("direction"));

            ranking.ui_call_backToDating();
            Assert.True(run.InScene("dating"));
        }
    }
}
