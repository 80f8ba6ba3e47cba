/*
 * Drives the lobby scene end to end. Each test starts the game through GameRun against its own
 * GameServer and waits for the "dating" scene. It then calls the lobby script's methods directly
 * and compares client state (Global, DatingManager, PlayMaker variables, scene objects) with the
 * server's Account. AddPrefabs registers the prefab resources before any frame runs, and
 * BuildLobby, hooked to sceneLoaded, builds the lobby hierarchy with the FSM states and variables
 * the scripts look up. Node and Fsm are the two builders everything else relies on, while Var,
 * Popup and the other one-line lookups read results back by path. Asynchronous replies are awaited
 * with RunUntil, and Requests swaps in the server's Log callback so Handled can check which
 * requests were served.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using game.achievement;
using game.player;
using game.team;
using GameServerStandIn;
using gprotocol.logic;
using HutongGames.PlayMaker;
using listener;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using DatingScript = game.dating.dating;

/// <summary>
/// Holds no instance state: every test creates its own GameRun in a using block, so Dispose closes
/// the socket, resets the engine and stops the server that run started, even when an assertion
/// fails.
/// </summary>
public class LobbyTests
{
    // ---- the lobby scene and the prefabs it loads, as its scripts look them up ----

    /// <summary>Starts the game and reaches the lobby; prepare, when given, sets up the account this start logs into.</summary>
    static GameRun Lobby(Action<Account> prepare = null)
    {
        // With a prepare callback, start is false so GameScenes.Install waits until the account
        // exists and its id is on disk; without one the constructor installs the scenes at once.
        GameRun run = new GameRun(null, null, prepare == null);
        if (prepare != null)
        {
            // The account is created on the server before the game runs, so prepare can change its
            // data before the client first reads it.
            Account account = run.Server.CreateAccount();
            prepare(account);
            // The id is written as the raw bytes of BitConverter.GetBytes into player.bytes under
            // the run's data path, which is how this start is pointed at the prepared account.
            File.WriteAllBytes(Path.Combine(run.DataPath, "player.bytes"), BitConverter.GetBytes(account.Id));
            GameScenes.Install();
        }
        // Registered before any frame runs, because InScene below is the first call that pumps
        // frames.
        AddPrefabs();
        // BuildLobby is raised for every scene load and ignores all but "dating", so the lobby
        // objects exist when InScene sees the scene become active.
        SceneManager.sceneLoaded += BuildLobby;
        // InScene pumps up to 400 frames; on failure the run is disposed before Assert.Fail so its
        // server and socket are not left behind.
        if (!run.InScene("dating"))
        {
            run.Dispose();
            Assert.Fail("the lobby was not reached");
        }
        return run;
    }

    /// <summary>
    /// Each prefab is a bare object tree with only the FSMs, variables and components the lobby
    /// scripts use, registered under the resource name they load it by, some with a UI/ prefix.
    /// </summary>
    static void AddPrefabs()
    {
        GameObject kapai = Node(null, "kapai", typeof(RectTransform), typeof(CanvasGroup));
        // Spec example: states idle and State 1, with idle first; ints xingji, configId and id,
        // objects pingzhi_val and jiaosetu_val, and strings jiacheng_val and dengji_val, which the
        // card checks read back through Var.
        Fsm(kapai, "init", "idle,State 1", "i:xingji,i:configId,i:id,o:pingzhi_val,o:jiaosetu_val,s:jiacheng_val,s:dengji_val");
        Fsm(kapai, "xuanzhong", "", "g:from_pos");
        // The last entry holds '>', so it adds a transition on event_xuanzhongka to gaibianyanse.
        // This is the card's third FSM, which the team tests read as
        // GetComponents<PlayMakerFSM>()[2] and expect in 状态 2 or tongzhi_enterteam.
        Fsm(kapai, "xuanzhongxianshi", "idle,gaibianyanse,gaibianyanse3,状态 2,tongzhi_enterteam,event_xuanzhongka>gaibianyanse", "");
        Node(kapai.transform, "ditu", typeof(Image));
        Node(kapai.transform, "ditu/jiacheng/tubiao", typeof(Image));
        Node(kapai.transform, "ditu/dengji_wenzi", typeof(Text));
        EngineHost.AddResource("kapai", kapai);

        GameObject soldier = Node(null, "wanjia1_jiaose1");
        // The int id is what the team tests read back from the soldier placed under a slot.
        Fsm(soldier, "FSM", "idle,destroy_all", "g:u_moxing,g:a_zidanmoxing,g:c_jineng,g:s_shengyin,g:s_zidan_yinxiao,g:f_zidan_baozha,g:f_zidan_fashe,i:id");
        EngineHost.AddResource("wanjia1_jiaose1", soldier);

        GameObject tip = Node(null, "ruotishi_UI");
        Fsm(tip, "FSM", "idle,shown,kaiqi>shown", "s:wenzi_neirong");
        EngineHost.AddResource("UI/ruotishi_UI", tip);

        // The two button paths let the lobby's jiegu FSM be handed a button of the popup copy; the
        // selling test checks queding_anniu gets a non-null value.
        GameObject confirm = Node(null, "queren_tishi_UI");
        Fsm(confirm, "FSM", "idle,shown,kaiqi>shown", "s:wenzi_neirong");
        Node(confirm.transform, "queren/ditu/queding_anniu");
        Node(confirm.transform, "queren/ditu/quxiao_anniu");
        EngineHost.AddResource("UI/queren_tishi_UI", confirm);

        GameObject rename = Node(null, "mingzi_zhiding", typeof(RectTransform));
        Fsm(rename, "kongzhi", "open,closed,guanbi>closed", "");
        Node(rename.transform, "wanjiashurulan/Text_Name_Exists", typeof(Text));
        Node(rename.transform, "wanjiashurulan/mingzishurukuang/Text", typeof(Text));
        // Node returns the button object, so this FSM sits on the button and carries the bool the
        // rename test reads as isSensitive_name.
        Fsm(Node(rename.transform, "wanjiashurulan/queding_anniu"), "FSM", "", "b:isSensitive_name");
        EngineHost.AddResource("UI/mingzi_zhiding", rename);
        rename.AddComponent<PlayerNameCheck>();   // after it became an asset: only its copies wake

        // The reward popup needs a rongqi container; the achievement test expects exactly one
        // child there and reads zhcn_biaoti.
        GameObject reward = Node(null, "jiangli_wupin_UI", typeof(RectTransform));
        Fsm(reward, "FSM", "idle,shown,kaiqi>shown", "s:usen_biaoti,s:zhcn_biaoti");
        Node(reward.transform, "jiangli/wupinzhanshi/wupin/rongqi");
        EngineHost.AddResource("UI/jiangli_wupin_UI", reward);
    }

    /// <summary>
    /// Builds the lobby objects the dating script finds by name and path, as a sceneLoaded handler,
    /// so they are in place when the scene is reported loaded.
    /// </summary>
    static void BuildLobby(Scene scene, LoadSceneMode mode)
    {
        // The handler stays subscribed for every later load (LoadingScene, the map scenes), and
        // this check leaves those scenes untouched.
        if (scene.name != "dating")
            return;
        GameObject huabu = Node(null, "dating_huabu");
        Fsm(huabu, "FSM", "idle,ready,faded,chushihua>ready,huiduzhezhaoguan>faded", "");
        // The overlay animator starts inactive; the battle and overlay tests read its playedState
        // and its direction parameter.
        Node(huabu.transform, "zhezhao_dating", typeof(Animator)).SetActive(false);
        GameObject shanglan = Node(huabu.transform, "shanglan_UI");
        // Global_Update_money>money lets the money update event move the panel into money, the
        // state the first test expects after entry.
        Fsm(shanglan, "FSM", "idle,update_time,money,Global_Update_money>money", "s:money1_val,s:money2_val,s:bonus_points,s:jinkudengji_val,s:name_val,s:rank_val,s:keynum_val,s:time_val");
        Fsm(Node(shanglan.transform, "shezhi"), "FSM", "", "s:player_id");
        GameObject list = Node(huabu.transform, "jiaoselan_UI", typeof(ScrollRect));
        // Card copies are parented under Viewport/Content, where Content() and Card(id) look for
        // them by child name.
        Node(list.transform, "Viewport/Content");
        GameObject info = Node(huabu.transform, "xinxi_UI");
        Fsm(info, "FSM", "idle,init_xingji,init_jingyan", "s:mingzi_dengji_val,i:xingji_val,s:shengming_val,s:gongjili_val,o:tubiao_xia,o:jiachengtu_val,s:jiacheng_val,o:jiaosetu_val,o:pingzhi_val,f:jingyanzhiAdd,f:jingyanzhiCur");
        Node(info.transform, "beijingkuang").SetActive(false);
        Fsm(Node(huabu.transform, "biaojia_UI"), "FSM", "", "s:gold");
        Node(huabu.transform, "xialan_UI/wanjiaxinxi/paiming_wenzi", typeof(Text));
        GameObject start = Node(huabu.transform, "xialan_UI/zhandou_anniu");
        Fsm(start, "kaizhan_anniu", "Idle,kaizhan", "");
        Fsm(start, "qiyong", "idle,on,qiyong>on", "");
        Fsm(Node(huabu.transform, "xialan_UI/jiegu_anniu"), "jiegu_kaiqi", "kaiqi,jiegu_guanbi,creat_ruotishi", "g:queding_anniu,g:quxiao_anniu");
        // Ten achievement rows, each ending in the Text the achievement test reads as row(i).
        for (int i = 1; i <= 10; i++)
            Node(huabu.transform, "chengjiu_UI/mianban/chuangkou/liebiao_jiangli/Viewport/Content/chengjiuxiangmu" + i + "/diankuang/wancheng_wenzi", typeof(Text));

        // Three teams of five slots at paths such as duiwu_2/danwei1, which Slot(2, 1) resolves.
        GameObject teams = Node(null, "duiwu");
        Node(teams.transform, "beijing");
        for (int team = 1; team <= 3; team++)
            for (int index = 1; index <= 5; index++)
            {
                GameObject slot = Node(teams.transform, "duiwu_" + team + "/danwei" + index);
                // Each slot is tagged by its team. xuxiankuang is expected hidden while a soldier
                // occupies the slot and active again once it leaves, and beiguang4 starts
                // inactive.
                slot.tag = "duiwu_" + team + "_danwei";
                Node(slot.transform, "xuxiankuang");
                Node(slot.transform, "beiguang4").SetActive(false);
            }
        Fsm(Node(null, "eventManager"), "FSM", "idle,init_team_data", "s:team_shengmingzhi,s:team_gongjizhi");
        // The grey overlay starts fully transparent, so the fade test's alpha values are measured
        // from 0.
        Node(null, "huiduzhezhao", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);
        // The plain root "huabu" is where the selling test expects the confirmation popup, through
        // Popup("huabu", "queren_tishi_UI").
        Node(null, "huabu");

        // "dating" is the scene's own object carrying DatingScript and AchievementState. It gets a
        // Button, whose onClick the language test invokes, and its card list is pointed at the
        // scroll view built above.
        GameObject lobby = GameObject.Find("dating");
        lobby.AddComponent<Button>();
        lobby.GetComponent<DatingScript>().card_list_Object = list;
    }

    /// <summary>The object at path under parent (null: a root), made with its missing parents, then given the components.</summary>
    static GameObject Node(Transform parent, string path, params Type[] components)
    {
        // Unlike GameRun.Path, a null parent makes the first part a new root without looking for
        // an existing one, so two Node(null, "x") calls give two separate roots.
        GameObject go = null;
        foreach (string part in path.Split('/'))
        {
            // Later parts reuse an existing child of that name, which is how several paths share
            // one parent such as dating_huabu or duiwu_1.
            Transform next = parent == null ? null : parent.Find(part);
            if (next == null)
            {
                next = new GameObject(part).transform;
                next.SetParent(parent);
            }
            parent = next;
            go = next.gameObject;
        }
        // Components go on the last object of the path only; the parents made along the way are
        // plain objects.
        foreach (Type component in components)
            go.AddComponent(component);
        return go;
    }

    /// <summary>An FSM: states "a,b" (it starts in the first), "event>state" transitions, variables "s:name" (s/i/f/b/g/o: string, int, float, bool, GameObject, Object).</summary>
    static PlayMakerFSM Fsm(GameObject go, string name, string states, string variables)
    {
        // Every call adds another PlayMakerFSM, so an object's FSMs keep call order. Var's fsm
        // index and GetComponents<PlayMakerFSM>()[2] depend on that order.
        PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
        fsm.FsmName = name;
        // Entries without '>' are added as states in list order. "a>b" adds a transition on event
        // a to state b, with null as the first argument. For example, "idle,shown,kaiqi>shown"
        // gives states idle and shown plus the kaiqi transition.
        foreach (string s in states.Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] transition = s.Split('>');
            if (transition.Length == 2)
                fsm.AddTransition(null, transition[0], transition[1]);
            else
                fsm.AddState(s);
        }
        // Each variable is a type letter, a colon and a name. Substring(2) drops the first two
        // characters, so "s:wenzi_neirong" becomes an FsmString named wenzi_neirong. Any letter
        // other than s, i, f, b or g falls through to FsmObject.
        foreach (string v in variables.Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            string n = v.Substring(2);
            fsm.FsmVariables.AddVariable(v[0] == 's' ? new FsmString(n) { Value = "" } : v[0] == 'i' ? new FsmInt(n) : v[0] == 'f' ? new FsmFloat(n)
                : v[0] == 'b' ? new FsmBool(n) : v[0] == 'g' ? new FsmGameObject(n) : new FsmObject(n));
        }
        return fsm;
    }

    /// <summary>
    /// Reads the named variable of the object's fsm-th PlayMakerFSM as ToString text, so the tests
    /// compare ints, floats and bools as strings such as "1", "0" or "True".
    /// </summary>
    static string Var(GameObject go, string name, int fsm = 0) => go.GetComponents<PlayMakerFSM>()[fsm].FsmVariables.GetVariable(name).ToString();
    static string Var(string path, string name) => Var(GameObject.Find(path), name);
    static string GlobalVar(string name) => PlayMakerGlobals.Instance.Variables.GetVariable(name).ToString();
    /// <summary>
    /// Sets the global yuyan_kongzhi int. The tests pair 0 with Zh texts and 1 with English ones
    /// such as "Guard - Level 1".
    /// </summary>
    static void Language(int value) => ((FsmInt)PlayMakerGlobals.Instance.Variables.GetVariable("yuyan_kongzhi")).Value = value;
    /// <summary>
    /// Expected texts are looked up by key in Global's d_local_infos, so the assertions follow the
    /// loaded tables instead of spelling the texts out.
    /// </summary>
    static string Zh(string key) => Global.GetInstance().d_local_infos[key].CH_Simp;
    static string En(string key) => Global.GetInstance().d_local_infos[key].EN;

    static DatingScript Dating() => GameObject.Find("dating").GetComponent<DatingScript>();
    static Transform Content() => GameObject.Find("dating_huabu/jiaoselan_UI/Viewport/Content").transform;
    /// <summary>
    /// A card's list entry is the Content child named by its id; the null-conditional returns null
    /// once that entry is destroyed, which the fusion and selling tests assert.
    /// </summary>
    static GameObject Card(int id) => Content().Find(id.ToString())?.gameObject;
    static Transform Slot(int team, int index) => GameObject.Find("duiwu").transform.Find("duiwu_" + team + "/danwei" + index);
    static Dictionary<string, CS_Kapai> Cards => Global.GetInstance().d_kapai_infos;
    /// <summary>
    /// team_kapais is one flat array. The tests treat indexes 0 to 4 as team 1 and 5 onward as team
    /// 2, so slot (2,1) is index 5.
    /// </summary>
    static CS_Kapai[] Slots => DatingManager.GetInstance().team_kapais;
    /// <summary>
    /// Looks up the server account by the player id the client holds, so the two sides can be
    /// compared directly.
    /// </summary>
    static Account Account(GameRun run) => run.Server.GetAccount(Global.GetInstance().player_id);

    /// <summary>The text of the last popup made from prefab under parent, or null.</summary>
    static string Popup(string parent, string prefab = "ruotishi_UI")
    {
        // Cast walks the direct children of parent in order, and LastOrDefault takes the newest
        // one whose name starts with prefab (copies carry a (Clone) suffix); its wenzi_neirong is
        // the text returned.
        Transform popup = GameObject.Find(parent).transform.Cast<Transform>().LastOrDefault(t => t.name.StartsWith(prefab));
        return popup == null ? null : Var(popup.gameObject, "wenzi_neirong");
    }

    /// <summary>Every request the server handles from now on, one line each: "[account] (m,c) -> (m,c) ...".</summary>
    static List<string> Requests(GameRun run)
    {
        List<string> lines = new List<string>();
        // Assigning Log replaces any earlier callback, so only requests handled after this call
        // are recorded; the writer and Handled both lock the list so a callback on another thread
        // cannot race the reads.
        run.Server.Log = line => { lock (lines) lines.Add(line); };
        return lines;
    }

    static bool Handled(List<string> lines, string text)
    {
        // Matches by substring. For example, "(104,3) -> (104,501) (104,502)" pins one request
        // together with the two replies it produced, in that order.
        lock (lines) return lines.Exists(line => line.Contains(text));
    }

    /// <summary>Asks the server for a new card of the unit type, as the game posts it, and returns it once it is in the list.</summary>
    static int NewCard(GameRun run, int unitType)
    {
        // The keys are snapshotted first, so the new card is recognised as a key absent before the
        // event with the requested bingzhong.
        HashSet<string> before = new HashSet<string>(Cards.Keys);
        // The request goes through the listener event as the game posts it, not straight to the
        // server, and the reply arrives over later frames.
        Singleton<ListenerManager>.Instance.PostEvent(eGameLogicEventType.KapaiNewInfo, unitType);
        // The wait also requires the list entry, so callers can use Card(newId) immediately after
        // this returns.
        Assert.True(run.RunUntil(() => Cards.Keys.Any(k => !before.Contains(k) && Cards[k].bingzhong == unitType && Card(int.Parse(k)) != null)));
        return int.Parse(Cards.Keys.First(k => !before.Contains(k) && Cards[k].bingzhong == unitType));
    }

    // ---- the lobby builds on entry ----

    [Fact]
    public void LobbyBuildsTheCardListTeamsAndPlayerPanelFromTheServer()
    {
        // Uses the default account, whose first team holds five cards checked one by one against
        // the list, the slot soldier and the team totals.
        using (GameRun run = Lobby())
        {
            Account account = Account(run);
            Transform content = Content();
            Assert.Equal(account.Cards.Count, content.childCount);
            // TeamSlots(0) gives team 1's card ids in slot order; position i maps to Slots[i] and
            // Slot(1, i + 1).
            int[] team = account.TeamSlots(0);
            int life = 0, attack = 0;
            for (int i = 0; i < 5; i++)
            {
                CS_Kapai card = account.Cards[team[i]];
                GameObject go = Card(card.kapai_id);
                Assert.False(go.activeSelf);   // in a team: not in the list
                Assert.Equal(" 等级 1", Var(go, "dengji_val"));
                Assert.Equal(card.bingzhong.ToString(), Var(go, "configId"));
                Assert.Equal(card.kapai_id, Slots[i].kapai_id);
                Transform slot = Slot(1, i + 1);
                Assert.Equal(card.kapai_id.ToString(), Var(slot.Find("wanjia1_jiaose").gameObject, "id"));
                Assert.False(slot.Find("xuxiankuang").gameObject.activeSelf);
                // Team totals are plain sums: five cards with 100 shengming each would have to
                // show "500" in team_shengmingzhi.
                life += card.shengming;
                attack += card.gongji;
            }
            // Only indexes 0 to 4 are filled; teams 2 and 3 start empty, and only team 1's
            // container is active.
            Assert.All(Slots.Skip(5), Assert.Null);
            Assert.True(Slot(1, 1).parent.gameObject.activeSelf);
            Assert.False(Slot(2, 1).parent.gameObject.activeSelf);
            Assert.False(Slot(3, 1).parent.gameObject.activeSelf);
            Assert.Equal(life.ToString(), Var("eventManager", "team_shengmingzhi"));
            Assert.Equal(attack.ToString(), Var("eventManager", "team_gongjizhi"));
            Assert.Equal("init_team_data", GameObject.Find("eventManager").GetComponent<PlayMakerFSM>().ActiveStateName);
            Assert.Equal("ready", GameObject.Find("dating_huabu").GetComponent<PlayMakerFSM>().ActiveStateName);
            Assert.True(GameObject.Find("dating_huabu/zhezhao_dating") != null);

            const string panel = "dating_huabu/shanglan_UI";
            Assert.Equal(account.Player.money1.ToString(), Var(panel, "money1_val"));
            Assert.Equal(account.Player.money2.ToString(), Var(panel, "money2_val"));
            Assert.Equal(account.Player.name, Var(panel, "name_val"));
            // The rank text is compared with the Chinese table because the language starts at 0.
            Assert.Equal(Zh("NOT_INTO_RANKINKS"), Var(panel, "rank_val"));
            Assert.Equal("1", Var(panel, "keynum_val"));
            Assert.Equal("Lv-1", Var(panel, "jinkudengji_val"));
            Assert.Equal("money", GameObject.Find(panel).GetComponent<PlayMakerFSM>().ActiveStateName);
            Assert.True(GameObject.Find("dating_huabu/mingzi_zhiding") != null);   // not renamed yet

            // Called by hand here; the variable then holds "ID:" followed by the account id, for
            // example "ID:5".
            Dating().SetPlayerIdOnShezhi();
            Assert.Equal("ID:" + account.Id, Var(panel + "/shezhi", "player_id"));
        }
    }

    // ---- a selected card's info ----

    [Fact]
    public void SelectingACardShowsItsInfoInTheCurrentLanguage()
    {
        using (GameRun run = Lobby())
        {
            // Cards are picked by bingzhong code; the starting cards must include a 1013 and,
            // below, a 1011, or First throws.
            CS_Kapai priest = Cards.Values.First(k => k.bingzhong == 1013);
            DatingScript dating = Dating();
            // Selection comes first and init_xinxiUIData second, so the info panel is filled from
            // the card just selected.
            dating.setSoildForXuanzhong(Card(priest.kapai_id));
            dating.init_xinxiUIData();

            GameObject info = GameObject.Find("dating_huabu/xinxi_UI");
            Assert.True(info.transform.Find("beijingkuang").gameObject.activeSelf);
            Assert.Equal("牧师 - 等级 1", Var(info, "mingzi_dengji_val"));
            Assert.Equal("1", Var(info, "xingji_val"));
            Assert.Equal(priest.shengming.ToString(), Var(info, "shengming_val"));
            Assert.Equal(priest.zhiliao.ToString(), Var(info, "gongjili_val"));   // a priest shows healing
            Assert.StartsWith("tubiao/huifumofa_64", Var(info, "tubiao_xia"));
            // The bonus icon follows jiachengzhonglei: 1 expects the gongjili icon and any other
            // value the shengming icon. StartsWith allows any suffix after the path.
            Assert.StartsWith(priest.jiachengzhonglei == 1 ? "tubiao/gongjili_64" : "tubiao/shengming_64", Var(info, "jiachengtu_val"));
            Assert.Equal("+0%", Var(info, "jiacheng_val"));
            Assert.Equal("0", Var(info, "jingyanzhiCur"));
            Assert.Equal("1", GlobalVar("level_cur"));
            Assert.Equal("10", GlobalVar("level_max"));
            Assert.Equal("init_xingji", info.GetComponent<PlayMakerFSM>().ActiveStateName);

            // The language switches without re-entering the lobby, and the next fill must already
            // produce English text.
            Language(1);
            CS_Kapai guard = Cards.Values.First(k => k.bingzhong == 1011);
            dating.setSoildForXuanzhong(Card(guard.kapai_id));
            dating.init_xinxiUIData();
            Assert.Equal("Guard - Level 1", Var(info, "mingzi_dengji_val"));
            Assert.Equal(guard.gongji.ToString(), Var(info, "gongjili_val"));
            Assert.StartsWith("tubiao/gongjili_64", Var(info, "tubiao_xia"));
        }
    }

    // ---- new cards from the server, filtered by class ----

    [Fact]
    public void CardsTheServerCreatesJoinTheListAndTheClassFilterShowsOnlyTheirClass()
    {
        using (GameRun run = Lobby())
        {
            // Team ids are read before new cards arrive, so the filter checks can show team
            // members never return to the list.
            int[] team = Account(run).TeamSlots(0);
            int archer = NewCard(run, 1012);
            int mage = NewCard(run, 1014);
            Assert.True(Account(run).Cards.ContainsKey(archer));
            // 1012 belongs to dalei 2, the class selected below; the 1014 card must be in another
            // class, because it hides.
            Assert.Equal(2, Cards[archer.ToString()].dalei);
            Assert.True(Card(archer).activeSelf);
            Assert.True(Card(mage).activeSelf);

            // shaixuanKapai(2) keeps only class 2 visible and shaixuanKapai(0) shows every class
            // again; each change is awaited because entries update over frames.
            Dating().shaixuanKapai(2);
            Assert.True(run.RunUntil(() => !Card(mage).activeSelf));
            Assert.True(Card(archer).activeSelf);
            Assert.All(team, id => Assert.False(Card(id).activeSelf));

            Dating().shaixuanKapai(0);
            Assert.True(run.RunUntil(() => Card(mage).activeSelf));
            Assert.True(Card(archer).activeSelf);
            Assert.All(team, id => Assert.False(Card(id).activeSelf));   // team members stay out of the list
        }
    }

    // ---- team slots, the per-class limit, saving ----

    [Fact]
    public void SoldiersGoIntoTeamSlotsUpToTheClassLimitAndASavedTeamComesBackFromTheServer()
    {
        using (GameRun run = Lobby())
        {
            DatingScript dating = Dating();
            // A second 1013 card, next to the one team 1 already holds.
            int priest = NewCard(run, 1013);
            GameObject card = Card(priest);

            // team 1 already has its one priest
            dating.setSoildIdForTeam(card);
            // Entering a team is four calls in this order: card, step kind, target slot, then
            // allowIn. Slot (1,5) must be refused under the per-class limit, leaving the popup and
            // the card FSM in 状态 2.
            dating.setSoildStepForTeam(DatingScript.Step_EnterTeam);
            dating.setDanweiObject(Slot(1, 5).gameObject);
            dating.allowIn(card);
            Assert.Equal(Zh("TOO_MANAY_SOILDER"), Popup("dating_huabu"));
            Assert.Equal("状态 2", card.GetComponents<PlayMakerFSM>()[2].ActiveStateName);

            // qiehuanTeam takes a team container. Team ids here run 1 to 3, while
            // Account.CurrentTeamId counts from 0, so team 2 is saved as 1.
            dating.qiehuanTeam(Slot(2, 1).parent.gameObject);
            Assert.Equal(2, dating.getTeamId());
            Assert.True(Slot(2, 1).parent.gameObject.activeSelf);
            Assert.False(Slot(1, 1).parent.gameObject.activeSelf);

            dating.setSoildIdForTeam(card);
            dating.setSoildStepForTeam(DatingScript.Step_EnterTeam);
            dating.setDanweiObject(Slot(2, 1).gameObject);
            dating.allowIn(card);
            Assert.Equal("tongzhi_enterteam", card.GetComponents<PlayMakerFSM>()[2].ActiveStateName);
            // After allowIn accepts, these three calls place the soldier, hide the list entry and
            // update the totals; slot (2,1) lands in Slots[5].
            dating.createSoilder();
            dating.hideSoilder();
            dating.teamInOrOut(true);
            Assert.Equal(priest, Slots[5].kapai_id);
            Assert.Equal(priest.ToString(), Var(Slot(2, 1).Find("wanjia1_jiaose").gameObject, "id"));
            Assert.False(card.activeSelf);
            Assert.Equal(Cards[priest.ToString()].shengming.ToString(), Var("eventManager", "team_shengmingzhi"));
            // JudgeTeam is false while the current team has a member, and true again once it is
            // empty below and for the empty team 3 later.
            Assert.False(dating.JudgeTeam());

            // back() saves the team: the server must end with team index 1 as "id,0,0,0,0", empty
            // slots written as 0.
            dating.back();
            Assert.True(run.RunUntil(() => SoilderTeamManager.GetInstance().soilderTeams[1].soilderIds == priest + ",0,0,0,0"));
            Assert.Equal(priest + ",0,0,0,0", Account(run).Teams[1].soilderIds);
            Assert.Equal(1, Account(run).CurrentTeamId);

            GameObject soldier = Slot(2, 1).Find("wanjia1_jiaose").gameObject;
            // Leaving mirrors entering, with the soldier object instead of the card and
            // Step_LeaveTeam; the list entry must reappear and the totals drop to "0".
            dating.setSoildIdForTeam(soldier);
            dating.setSoildStepForTeam(DatingScript.Step_LeaveTeam);
            dating.setDanweiObject(Slot(2, 1).gameObject);
            dating.destroySoilderInTeam();
            dating.showSoilder();
            dating.teamInOrOut(false);
            Assert.Null(Slots[5]);
            Assert.Null(Slot(2, 1).Find("wanjia1_jiaose"));
            Assert.True(card.activeSelf);
            Assert.Equal("0", Var("eventManager", "team_shengmingzhi"));
            Assert.True(dating.JudgeTeam());
        }
    }

    /// <summary>
    /// Runs without a game, using a bare DatingManager. For 1011 with limit 3, the card is allowed
    /// with 0, 1 or 2 units of 1011 in team 2 and refused at 3. It stays allowed in team 1, and a
    /// different unit type stays allowed in team 2.
    /// </summary>
    [Theory]
    [InlineData(1011, 3)]
    [InlineData(1014, 2)]
    [InlineData(1015, 1)]
    public void ATeamTakesUnitsOfAClassUpToTheClassLimit(int unitType, int limit)
    {
        // Config is loaded before the manager is built; no scene or server is involved.
        ConfigDataManager.GetInstance().loadAllConfig();
        DatingManager manager = new DatingManager();
        CS_Kapai card = new CS_Kapai { kapai_id = 99, bingzhong = unitType };
        for (int n = 0; n < limit; n++)
        {
            Assert.True(manager.isAllowIn(card, 2));
            // Filling from index 5 puts the units in team 2, the team passed to isAllowIn.
            manager.team_kapais[5 + n] = new CS_Kapai { kapai_id = n + 1, bingzhong = unitType };
        }
        Assert.False(manager.isAllowIn(card, 2));
        Assert.True(manager.isAllowIn(card, 1));
        Assert.True(manager.isAllowIn(new CS_Kapai { kapai_id = 98, bingzhong = unitType == 1011 ? 1012 : 1011 }, 2));
    }

    // ---- fusion ----

    [Fact]
    public void FusingACardIntoTheSelectedOneRaisesItsLevelForItsGoldAndTheServerTakesTheFedCard()
    {
        using (GameRun run = Lobby())
        {
            DatingScript dating = Dating();
            // Hooked before NewCard, so the fusion request is recorded along with everything after
            // it.
            List<string> requests = Requests(run);
            int fed = NewCard(run, 1011);
            // main is another 1011 card, so fed and main share a unit type.
            CS_Kapai main = Cards.Values.First(k => k.bingzhong == 1011 && k.kapai_id != fed);
            int life = main.shengming;
            int money = Account(run).Player.money1;
            GameObject info = GameObject.Find("dating_huabu/xinxi_UI");

            dating.setSoildForXuanzhong(Card(main.kapai_id));
            dating.init_xinxiUIData();
            // The fed card is set both as team card and fusion card. init_xinxiUIData_ronghe then
            // previews level 2 while main's own s_dengji stays 1, and _leave restores the level 1
            // text.
            dating.setSoildIdForTeam(Card(fed));
            dating.setSoildIdForRonghe(Card(fed));
            dating.init_xinxiUIData_ronghe();
            Assert.Equal("卫兵 - 等级 2", Var(info, "mingzi_dengji_val"));   // preview only
            Assert.NotEqual(life.ToString(), Var(info, "shengming_val"));
            Assert.Equal(1, main.s_dengji);
            dating.init_xinxiUIData_ronghe_leave();
            Assert.Equal("卫兵 - 等级 1", Var(info, "mingzi_dengji_val"));

            // setPeiyangGold writes the price to the global gold_ronghe_overall and to
            // biaojia_UI's gold; SetGoldBalance copies the player's money1 into
            // gold_balance_world.
            dating.setPeiyangGold();
            int cost = int.Parse(GlobalVar("gold_ronghe_overall"));
            Assert.True(cost > 0);
            Assert.Equal(cost.ToString(), Var("dating_huabu/biaojia_UI", "gold"));
            dating.SetGoldBalance();
            Assert.Equal(money.ToString(), GlobalVar("gold_balance_world"));

            // The preview is shown again before ensure commits. main is then read from Cards
            // afresh, and the fed card's list entry must be gone at once.
            dating.init_xinxiUIData_ronghe();
            dating.init_xinxiUIData_ronghe_ensure();
            main = Cards[main.kapai_id.ToString()];
            Assert.Equal(2, main.s_dengji);
            Assert.True(main.shengming > life);
            Assert.Equal("2", GlobalVar("level_cur"));
            Assert.Equal(Zh("LEVEL") + 2, Card(main.kapai_id).transform.Find("ditu/dengji_wenzi").GetComponent<Text>().text);
            Assert.Null(Card(fed));

            // The server side lands over frames: with money 1000 and cost 200 the panel must reach
            // "800", and the fed key must leave Cards.
            Assert.True(run.RunUntil(() => !Cards.ContainsKey(fed.ToString()) && Var("dating_huabu/shanglan_UI", "money1_val") == (money - cost).ToString()));
            Assert.True(Handled(requests, "(104,3) -> (104,501) (104,502)"));
            CS_Kapai kept = Account(run).Cards[main.kapai_id];
            Assert.False(Account(run).Cards.ContainsKey(fed));
            Assert.Equal(money - cost, Account(run).Player.money1);
            // Level, experience and shengming on the server must equal the client's copy of the
            // kept card.
            Assert.Equal(new[] { kept.s_dengji, kept.jingyan, kept.shengming }, new[] { Cards[main.kapai_id.ToString()].s_dengji, Cards[main.kapai_id.ToString()].jingyan, Cards[main.kapai_id.ToString()].shengming });
        }
    }

    // ---- selling ----

    [Fact]
    public void SellingACardClearsItsTeamSlotAndTheLastCardIsKept()
    {
        // Sells team 1's five cards in turn: the first four sales must succeed and the fifth is
        // expected to be refused.
        using (GameRun run = Lobby())
        {
            DatingScript dating = Dating();
            int[] team = Account(run).TeamSlots(0);
            for (int i = 0; i < team.Length; i++)
            {
                int money = Account(run).Player.money1;
                dating.setSoildIdForTeam(Card(team[i]));
                // JudgeCardCount sets the global kapaisuliang_bijiao, expected "True" before every
                // sale. CreatRuotishi_Jiegu opens the confirm popup under huabu with the CARDLESS
                // text and hands its button to the jiegu FSM.
                dating.JudgeCardCount();
                Assert.Equal("True", GlobalVar("kapaisuliang_bijiao"));
                dating.CreatRuotishi_Jiegu();
                Assert.Equal(Zh("CARDLESS"), Popup("huabu", "queren_tishi_UI"));
                Assert.True(GameObject.Find("jiegu_anniu").GetComponent<PlayMakerFSM>().FsmVariables.GetFsmGameObject("queding_anniu").Value != null);
                dating.jieguSoilder();
                // The refused last sale is checked after the loop rather than with the per-sale
                // assertions.
                if (i == team.Length - 1)
                    break;
                // Slots[i] clears over frames. After that the card is gone on the client, its slot
                // shows xuxiankuang again, and the server's money1 has grown.
                Assert.True(run.RunUntil(() => Slots[i] == null));
                Assert.False(Cards.ContainsKey(team[i].ToString()));
                Assert.Null(Card(team[i]));
                Assert.Null(Slot(1, i + 1).Find("wanjia1_jiaose"));
                Assert.True(Slot(1, i + 1).Find("xuxiankuang").gameObject.activeSelf);
                Assert.Equal("jiegu_guanbi", GameObject.Find("jiegu_anniu").GetComponent<PlayMakerFSM>().ActiveStateName);
                Assert.True(Account(run).Player.money1 > money);
            }
            Assert.True(run.RunUntil(() => Popup("dating_huabu") != null));
            Assert.Equal(Zh("必须留有一张卡牌"), Popup("dating_huabu"));
            Assert.True(Cards.ContainsKey(team[4].ToString()));
            Assert.Equal(team[4], Slots[4].kapai_id);
        }
    }

    // ---- renaming ----

    [Fact]
    public void RenamingRefusesSensitiveAndTakenNamesThenRenamesAndClosesThePanel()
    {
        using (GameRun run = Lobby())
        {
            DatingScript dating = Dating();
            // A second account supplies a name the server already holds.
            string taken = run.Server.CreateAccount().Player.name;
            // The sensitive name table arrives asynchronously and must be loaded before
            // SensitiveNameCheck is exercised.
            Assert.True(run.RunUntil(() => Global.GetInstance().d_sensitivename_infos.Count > 0));
            Transform panel = GameObject.Find("dating_huabu/mingzi_zhiding").transform;
            Text input = panel.Find("wanjiashurulan/mingzishurukuang/Text").GetComponent<Text>();
            Text tips = panel.Find("wanjiashurulan/Text_Name_Exists").GetComponent<Text>();
            GameObject ok = panel.Find("wanjiashurulan/queding_anniu").gameObject;

            // SensitiveNameCheck reads the input Text and sets the button FSM's isSensitive_name,
            // plus the tips text shown for a sensitive name.
            input.text = "管理员";
            dating.SensitiveNameCheck();
            Assert.Equal("True", Var(ok, "isSensitive_name"));
            Assert.Equal(Zh("SENSITIVE_NAME"), tips.text);
            Assert.True(tips.gameObject.activeSelf);

            input.text = "Alice";
            dating.SensitiveNameCheck();
            Assert.Equal("False", Var(ok, "isSensitive_name"));

            // SetName then toRenameCheck asks the server. The answer is awaited in the tips text,
            // red for a taken name and green for a free one.
            dating.SetName(taken);
            dating.toRenameCheck();
            Assert.True(run.RunUntil(() => tips.text == Zh("CANNOT_RENAME")));
            Assert.Equal(Color.red, tips.color);
            dating.SetName("Alice");
            dating.toRenameCheck();
            Assert.True(run.RunUntil(() => tips.text == Zh("CAN_RENAME")));
            Assert.Equal(Color.green, tips.color);

            // toRename commits: the panel name, the client player and the server account all
            // become Alice, and the rename panel's FSM goes to closed.
            dating.toRename();
            Assert.True(run.RunUntil(() => Var("dating_huabu/shanglan_UI", "name_val") == "Alice"));
            Assert.Equal("closed", panel.GetComponent<PlayMakerFSM>().ActiveStateName);
            Assert.Equal("Alice", PlayerManager.GetInstance().player.name);
            Assert.Equal("Alice", Account(run).Player.name);
        }
    }

    // ---- treasury key timer ----

    [Fact]
    public void TheKeyTimerAsksForAKeyOnceItHasRunOutAndThenCountsDownAgain()
    {
        // The account's now is moved back by the key interval plus 7200 seconds, so the key timer
        // has already run out when the lobby opens.
        using (GameRun run = Lobby(account => account.Player.now -= GameServer.KeySeconds + 7200))
        {
            List<string> requests = Requests(run);
            Assert.Equal("1", Var("dating_huabu/shanglan_UI", "keynum_val"));
            Assert.True(run.RunUntil(() => Var("dating_huabu/shanglan_UI", "keynum_val") == "2"));
            // The log line pins the request together with both replies the server sent for it.
            Assert.True(Handled(requests, "(107,13) -> (107,513) (102,501)"));
            Assert.Equal(2, Account(run).Player.keyNum);
            // Once the key arrives the countdown restarts; the pattern accepts h:mm:ss with 2 to 4
            // hours, within at most 30 frames.
            Assert.True(run.RunUntil(() => System.Text.RegularExpressions.Regex.IsMatch(Var("dating_huabu/shanglan_UI", "time_val"), @"^[234]:\d\d:\d\d$"), 30));
        }
    }

    // ---- achievements and the language button ----

    [Fact]
    public void AchievementsFillOnTheFirstTickShowANewRewardOnceAndTheLanguageButtonSwitchesTheTexts()
    {
        // The account is prepared so the tenth achievement, index 9, is already met when the lobby
        // opens.
        using (GameRun run = Lobby(account => account.Player.is_rename = PlayerDataPool.CANNOT_RENAME))
        {
            List<string> requests = Requests(run);
            Transform rows = GameObject.Find("dating_huabu/chengjiu_UI/mianban/chuangkou/liebiao_jiangli/Viewport/Content").transform;
            Func<int, Text> row = i => rows.Find("chengjiuxiangmu" + i + "/diankuang/wancheng_wenzi").GetComponent<Text>();
            // Rows stay empty until the first achievement tick fills them.
            Assert.True(run.RunUntil(() => row(10).text != ""));
            Assert.Equal(Zh("ACHIEVE_DO"), row(10).text);   // renamed: reached
            Assert.Equal(Zh("ACHIEVE_UNDO"), row(1).text);
            Assert.Equal(2, Singleton<AchievementManager>.Instance.achieveList[9].achieve_state);
            Transform reward = GameObject.Find("dating_huabu").transform.Find("jiangli_wupin_UI(Clone)");
            Assert.Equal("大炮", Var(reward.gameObject, "zhcn_biaoti"));
            Assert.Equal("shown", reward.GetComponent<PlayMakerFSM>().ActiveStateName);
            Assert.Equal(1, reward.Find("jiangli/wupinzhanshi/wupin/rongqi").childCount);
            // Thirty more frames give later ticks the chance to send the request again, which the
            // count below must not see.
            EngineHost.Frames(30);
            lock (requests) Assert.Equal(1, requests.Count(line => line.Contains("(111,1)")));   // on the first tick only

            // languageState is set to the target language, then the click applies it: English sets
            // yuyan_kongzhi to 1 and re-texts the rows, the rank text and card levels, without
            // showing the reward popup a second time.
            AchievementState button = GameObject.Find("dating").GetComponent<AchievementState>();
            button.languageState = LanguageState.English;
            button.GetComponent<Button>().onClick.Invoke();
            Assert.Equal("1", GlobalVar("yuyan_kongzhi"));
            Assert.Equal(En("ACHIEVE_DO"), row(10).text);
            Assert.Equal(En("ACHIEVE_UNDO"), row(1).text);
            Assert.Equal(En("NOT_INTO_RANKINKS"), GameObject.Find("dating_huabu/xialan_UI/wanjiaxinxi/paiming_wenzi").GetComponent<Text>().text);
            CS_Kapai card = Cards.Values.First();
            Assert.Equal(En("LEVEL") + card.s_dengji, Card(card.kapai_id).transform.Find("ditu/dengji_wenzi").GetComponent<Text>().text);
            Assert.Single(GameObject.Find("dating_huabu").transform.Cast<Transform>(), t => t.name == "jiangli_wupin_UI(Clone)");

            button.languageState = LanguageState.Chinese;
            button.GetComponent<Button>().onClick.Invoke();
            Assert.Equal("0", GlobalVar("yuyan_kongzhi"));
            Assert.Equal(Zh("ACHIEVE_DO"), row(10).text);
        }
    }

    /// <summary>
    /// LANGUAGE_JUDGMENT_V on yuyan_chushihua marks whether the language was already judged. With
    /// 0, one frame sets yuyan_kongzhi from the system language (English 1, any Chinese variant 0);
    /// with 1, the earlier value stays.
    /// </summary>
    [Theory]
    [InlineData(SystemLanguage.English, 0, 0, 1)]
    [InlineData(SystemLanguage.Chinese, 0, 1, 0)]
    [InlineData(SystemLanguage.ChineseSimplified, 0, 1, 0)]
    [InlineData(SystemLanguage.ChineseTraditional, 0, 1, 0)]
    [InlineData(SystemLanguage.English, 1, 0, 0)]
    public void TheSystemLanguageSetsTheGameLanguageUnlessAlreadyJudged(SystemLanguage system, int judged, int before, int expected)
    {
        // Application.systemLanguage is static and shared by all tests, so it is restored in
        // finally even when an assertion throws.
        SystemLanguage saved = Application.systemLanguage;
        try
        {
            using (GameRun run = new GameRun())
            {
                // GameRun installs the scenes without running a frame, so these values are set
                // before the single Frame below.
                Application.systemLanguage = system;
                ((FsmInt)GameObject.Find("yuyan_chushihua").GetComponent<PlayMakerFSM>().FsmVariables.GetVariable("LANGUAGE_JUDGMENT_V")).Value = judged;
                Language(before);
                EngineHost.Frame();
                Assert.Equal(expected.ToString(), GlobalVar("yuyan_kongzhi"));
            }
        }
        finally
        {
            Application.systemLanguage = saved;
        }
    }

    // ---- leaving the lobby, overlays ----

    [Theory]
    [InlineData("1002", "zhandou")]
    [InlineData("1003", "jinku_zhandou")]
    [InlineData("1004", "paihangbang")]
    [InlineData("1005", "shangcheng")]
    [InlineData("1006", "fuben_guanka")]
    public void LeavingTheLobbyLoadsTheMapThroughLoadingScene(string map, string scene)
    {
        using (GameRun run = Lobby())
        {
            List<string> scenes = new List<string>();
            // Added after the lobby is reached, so only the loads caused by leaving are recorded.
            SceneManager.sceneLoaded += (s, mode) => scenes.Add(s.name);
            List<string> requests = Requests(run);
            // The map code is stored first and used by toNextMap; LoadingScene must load before
            // the target, and the server must handle a (103,2) request.
            Dating().UI_CALL_setNextMap(map);
            Dating().UI_CALL_toNextMap();
            Assert.True(run.InScene(scene));
            Assert.Equal(new[] { "LoadingScene", scene }, scenes.Take(2));
            Assert.True(Handled(requests, "(103,2) -> (103,502)"));
        }
    }

    [Fact]
    public void ARankBattleWithAnEmptyTeamIsRefusedAndTheOverlayReopens()
    {
        using (GameRun run = Lobby())
        {
            DatingScript dating = Dating();
            // Switching to team 3 and saving makes the server's CurrentTeamId 2, so the current
            // team is the empty one.
            dating.qiehuanTeam(Slot(3, 1).parent.gameObject);
            dating.back();
            Assert.True(run.RunUntil(() => Account(run).CurrentTeamId == 2));
            Assert.True(dating.JudgeTeam());

            // Forcing kaizhan_anniu into kaizhan starts a battle with the empty team. The popup
            // must appear, the overlay plays zhandoukaishi_zhezhao with direction 1, the FSM
            // returns to Idle, and ten more frames keep the lobby scene.
            dating.toZhandou();
            PlayMakerFSM start = GameObject.Find("zhandou_anniu").GetComponents<PlayMakerFSM>().First(f => f.FsmName == "kaizhan_anniu");
            start.SetState("kaizhan");
            Assert.True(run.RunUntil(() => Popup("dating_huabu") != null));
            Assert.Equal(Zh("NO_TEAM"), Popup("dating_huabu"));
            Animator overlay = GameObject.Find("dating_huabu/zhezhao_dating").GetComponent<Animator>();
            Assert.Equal("zhandoukaishi_zhezhao", overlay.playedState);
            Assert.Equal(1f, overlay.GetFloat("direction"));
            Assert.Equal("Idle", start.ActiveStateName);
            EngineHost.Frames(10);
            Assert.Equal("dating", SceneManager.GetActiveScene().name);
        }
    }

    [Fact]
    public void TheGreyOverlayFadesInAndOutOverFrames()
    {
        using (GameRun run = Lobby())
        {
            SpriteRenderer grey = GameObject.Find("huiduzhezhao").GetComponent<SpriteRenderer>();
            // Each Frame(0.1f) advances 0.1 s. Opening reaches 0.4 of the target alpha 75/255
            // (about 0.118) after the first frame, so it is full by 0.25 s and then stays there.
            Dating().HuiduZheZhao_Open();
            EngineHost.Frame(0.1f);
            Assert.Equal(0.4f * 75f / 255f, grey.color.a, 3);
            EngineHost.Frames(2, 0.1f);
            Assert.Equal(75f / 255f, grey.color.a, 3);
            EngineHost.Frame(0.1f);
            Assert.Equal(75f / 255f, grey.color.a, 3);   // done: it stays

            // Closing is the mirror: 0.6 of the target remains after 0.1 s and it reaches 0 by
            // 0.25 s. dating_huabu moves from ready to faded only once the fade has finished.
            Dating().HuiduZheZhao_Close();
            EngineHost.Frame(0.1f);
            Assert.Equal(0.6f * 75f / 255f, grey.color.a, 3);
            Assert.Equal("ready", GameObject.Find("dating_huabu").GetComponent<PlayMakerFSM>().ActiveStateName);
            EngineHost.Frames(2, 0.1f);
            Assert.Equal(0f, grey.color.a, 3);
            Assert.Equal("faded", GameObject.Find("dating_huabu").GetComponent<PlayMakerFSM>().ActiveStateName);

            // Showing the overlay through UI_CALL_show_zhezhao sets direction -1, the reverse of
            // the 1 set when a battle start is refused.
            Dating().UI_CALL_show_zhezhao(GameObject.Find("dating_huabu/zhezhao_dating"));
            Assert.Equal(-1f, GameObject.Find("dating_huabu/zhezhao_dating").GetComponent<Animator>().GetFloat("direction"));
        }
    }
}
