/*
 * Enters the mall from the dating lobby and drives game.UI.Mall and MallManager, checking both the
 * server's account and the PlayMaker FSMs the mall writes to. EnterMall first registers prefabs
 * with EngineHost. It then hooks sceneLoaded so that BuildMall creates the shangcheng objects by
 * hand once that scene loads, and only after that posts ScenePreEnter. The hook has to be in place
 * before the post, or the objects would be missing when the mall looks for them. Each object
 * BuildMall makes carries an FSM from Fsm that rests in idle and enters a state named after any
 * event it gets. A test can therefore read what the game sent from ActiveStateName and the FSM
 * variables.
 */
using System.Collections.Generic;
using System.IO;
using game.mall;
using gprotocol;
using GameServerStandIn;
using HutongGames.PlayMaker;
using ProtoBuf;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MallTests
{
    // The ten goods slots under shangcheng_huabu/shangpinlan/Viewport/Content, in the order of
    // MallManager's paths and of the ids 10001..10010.
    static readonly string[] Slots = { "xiao_kabao", "da_kabao", "caojida_kabao", "baoshi_lv1", "baoshi_lv2", "baoshi_lv3", "baoshi_lv4", "baoshi_lv5", "baoshi_lv6", "yaoshi" };
    /// <summary>
    /// These are GameObject.Find paths that match the hierarchy BuildMall creates under
    /// shangcheng_huabu.
    /// </summary>
    const string Content = "shangcheng_huabu/shangpinlan/Viewport/Content/";
    const string Coins = "shangcheng_huabu/shanglan_UI/jinbi/jinbi_wenzi";
    const string Gems = "shangcheng_huabu/shanglan_UI/baoshi/baoshi_wenzi";

    // enter and back
    [Fact]
    public void EnteringTheMallShowsTheMoneyAndThePricesAndBackReturnsToTheLobby()
    {
        using (GameRun run = EnterMall())
        {
            PlayMakerFSM init = GameObject.Find("youxi_chushihua").GetComponent<PlayMakerFSM>();
            // Once the init FSM enters chushihua, the mall has written the starting coins, gems
            // and key count into its variables.
            Assert.True(run.RunUntil(() => init.ActiveStateName == "chushihua"));

            Player player = Account(run).Player;
            Assert.Equal(player.money1, Var<FsmFloat>(init, "jinbi_chushizhi").Value);
            Assert.Equal(player.money2, Var<FsmFloat>(init, "baoshi_chushizhi").Value);
            // The key count is shown as text with an x in front, e.g. keyNum 3 gives x3.
            Assert.Equal("x" + player.keyNum, Var<FsmString>(init, "yaoshi_chushizhi").Value);
            float[] prices = new float[Slots.Length];
            for (int i = 0; i < Slots.Length; i++)
                prices[i] = Var<FsmFloat>(Slot(i), "zhi").Value;
            // Prices in slot order, e.g. the small pack at 500, charged in coins below, and yaoshi
            // at 30, charged in gems.
            Assert.Equal(new float[] { 500, 60, 180, 6, 18, 60, 128, 328, 648, 30 }, prices);

            Mall().ui_call_backToDating();
            Assert.True(run.InScene("dating"));
        }
    }

    // the small pack costs coins and brings one card
    [Fact]
    public void BuyingACardPackChargesItsPriceAndShowsTheCardsWithThePacksAnimation()
    {
        using (GameRun run = EnterMall())
        {
            Account account = Account(run);
            int coinsBefore = account.Player.money1;
            HashSet<int> before = new HashSet<int>(account.Cards.Keys);
            PlayMakerFSM opening = GameObject.Find("shangcheng_huabu/kaibaodonghua").GetComponent<PlayMakerFSM>();
            game.UI.Mall mall = Mall();

            // The small pack goes through setGoodId then ui_call_buy, while the key and the other
            // goods pass their id to ui_call_buy_by_money.
            mall.ui_call_setGoodId((int)SHOP_INDEX.XIAO_KABAO);
            mall.ui_call_buy();
            // Reaching xiaokabao_donghua shows the small pack's animation was chosen; the bigger
            // packs have their own states.
            Assert.True(run.RunUntil(() => opening.ActiveStateName == "xiaokabao_donghua"));

            Assert.Equal(coinsBefore - 500, account.Player.money1);
            PlayMakerFSM coins = GameObject.Find(Coins).GetComponent<PlayMakerFSM>();
            Assert.Equal("shuzhijianshao", coins.ActiveStateName);
            // The coin text's FSM gets shuzhijianshao with the amount taken in shuzhixuejian, here
            // 500.
            Assert.Equal(500f, Var<FsmFloat>(coins, "shuzhixuejian").Value);
            object[] shown = opening.FsmVariables.GetFsmArray("huodekazu").Values;
            // huodekazu must hold exactly one GameObject, built from the kapai resource; its id
            // variable names a card the account did not own before.
            GameObject card = Assert.IsType<GameObject>(Assert.Single(shown));
            int id = Var<FsmInt>(card.GetComponent<PlayMakerFSM>(), "id").Value;
            Assert.True(account.Cards.ContainsKey(id) && !before.Contains(id));
        }
    }

    // the key costs gems; the key is shown above the mall with the new count
    [Fact]
    public void BuyingAKeyShowsTheKeyAndTheNewKeyCount()
    {
        using (GameRun run = EnterMall())
        {
            Account account = Account(run);
            int keys = account.Player.keyNum, gems = account.Player.money2;
            Transform above = GameObject.Find("shangtuceng2").transform;

            Mall().ui_call_buy_by_money((int)SHOP_INDEX.YAOSHI);
            // A single child showing up under shangtuceng2 marks the shown reward.
            Assert.True(run.RunUntil(() => above.childCount == 1));

            Assert.Equal(keys + 1, account.Player.keyNum);
            Assert.Equal(gems - 30, account.Player.money2);
            // The key counter under yaoshi1 gets the new total in shijizhi, e.g. 2 keys before the
            // buy gives 3.
            Assert.Equal(keys + 1, Var<FsmInt>(GameObject.Find("shangcheng_huabu/yaoshi1/yaoshi_shuzi_wenzi").GetComponent<PlayMakerFSM>(), "shijizhi").Value);
            PlayMakerFSM reward = above.GetChild(0).GetComponent<PlayMakerFSM>();
            Assert.Equal("kaiqi", reward.ActiveStateName);
            // The reward's rongqi container holds exactly one item.
            Assert.Equal(1, above.GetChild(0).Find("jiangli/wupinzhanshi/wupin/rongqi").childCount);
            Assert.Equal("shuzhijianshao", GameObject.Find(Gems).GetComponent<PlayMakerFSM>().ActiveStateName);
        }
    }

    // 180 gems for the super pack while the player holds 100
    [Fact]
    public void APurchaseThePlayerCannotPayShowsTheTipsInTheMallsPopupAndChargesNothing()
    {
        using (GameRun run = EnterMall())
        {
            Account account = Account(run);
            int gems = account.Player.money2, cards = account.Cards.Count;
            Transform huabu = GameObject.Find("shangcheng_huabu").transform;
            int children = huabu.childCount;

            Mall().ui_call_buy_by_money((int)SHOP_INDEX.CHAOJI_KABAO);
            // The tips popup is appended as the last child of shangcheng_huabu, so the old child
            // count is its index.
            Assert.True(run.RunUntil(() => huabu.childCount == children + 1));

            PlayMakerFSM popup = huabu.GetChild(children).GetComponent<PlayMakerFSM>();
            Assert.Equal("kaiqi", popup.ActiveStateName);
            Assert.Equal("宝石不足", Var<FsmString>(popup, "wenzi_neirong").Value);
            Assert.Equal(gems, account.Player.money2);
            Assert.Equal(cards, account.Cards.Count);
            // The pack animation stays idle because no purchase went through.
            Assert.Equal("idle", GameObject.Find("shangcheng_huabu/kaibaodonghua").GetComponent<PlayMakerFSM>().ActiveStateName);
        }
    }

    // gem packs are in-app purchases (the store acts on iOS only): nothing reaches the
    // server and nothing is granted. The gems a paid pack brings are shown when its answer comes.
    [Fact]
    public void InAppGemPacksGrantNothingWithoutPaymentAndAPaidPackShowsTheGemsAdded()
    {
        using (GameRun run = EnterMall())
        {
            List<string> handled = new List<string>();
            // The server's log callback and the test both touch the list, so each access is
            // locked.
            run.Server.Log = line => { lock (handled) handled.Add(line); };
            Account account = Account(run);
            int gems = account.Player.money2;
            PlayMakerFSM shownGems = GameObject.Find(Gems).GetComponent<PlayMakerFSM>();

            Mall().ui_call_buy_by_money((int)SHOP_INDEX.LV1);
            Singleton<MallManager>.Instance.ui_call_config();
            // The wait ends on a (108,1) line in the server's log, after which no (108,2) line may
            // be present and the gems must be unchanged.
            Assert.True(run.RunUntil(() => { lock (handled) return handled.Exists(line => line.Contains("(108,1)")); }));

            lock (handled) Assert.DoesNotContain(handled, line => line.Contains("(108,2)"));
            Assert.Equal(gems, account.Player.money2);
            Assert.Equal("idle", shownGems.ActiveStateName);

            // The answer a pack paid in the store would bring (a payment this build can't make),
            // handed to the game as the server sends it: the mall shows the gems, nothing is granted.
            MemoryStream paid = new MemoryStream();
            // The answer is serialized with protobuf-net and posted under the MALL module and
            // RES_Mall_BUY command, so it never passes the server and cannot change the account.
            Serializer.Serialize(paid, new ResBuyMessage { code = (int)SHOP_INDEX.LV1, diamond = 60, keyNum = account.Player.keyNum });
            SingletonMonoBehaviour<MessageCenter>.Instance.PostNetMessage(new eProtocalCommand(Modules.MALL, (short)MallDataPool.RES_Mall_BUY), paid.ToArray());
            Assert.True(run.RunUntil(() => shownGems.ActiveStateName == "shuzhizengjia"));
            // The gem text's FSM gets shuzhizengjia with the message's diamond value of 60, while
            // money2 stays as before.
            Assert.Equal(60f, Var<FsmFloat>(shownGems, "shuzhizhengjia").Value);
            Assert.Equal(gems, account.Player.money2);
        }
    }

    // ---- the mall's scene and assets ----

    static GameRun EnterMall()
    {
        // The caller owns the returned run and disposes it; if a setup step fails, the catch
        // disposes it and rethrows so no run is left behind.
        GameRun run = new GameRun();
        try
        {
            Assert.True(run.InScene("dating"));
            AddAssets();
            // Added before ScenePreEnter is posted, so BuildMall runs as soon as shangcheng loads.
            SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "shangcheng") BuildMall(); };
            Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.ScenePreEnter, (int)MapEnum.Mall);
            Assert.True(run.InScene("shangcheng"));
            // The tests buy only once MallManager's goods are non-null.
            Assert.True(run.RunUntil(() => Singleton<MallManager>.Instance.goods != null));
            return run;
        }
        catch
        {
            run.Dispose();
            throw;
        }
    }

    static void BuildMall()
    {
        GameObject init = new GameObject("youxi_chushihua");
        // The init FSM gets a chushihua state plus the three starting-value variables the mall
        // fills.
        PlayMakerFSM values = Fsm(init, "chushihua");
        values.FsmVariables.AddVariable(new FsmFloat("baoshi_chushizhi"));
        values.FsmVariables.AddVariable(new FsmFloat("jinbi_chushizhi"));
        values.FsmVariables.AddVariable(new FsmString("yaoshi_chushizhi"));
        init.AddComponent<PlayMakerFSM>();

        GameObject huabu = new GameObject("shangcheng_huabu");
        for (int i = 0; i < Slots.Length; i++)
        {
            PlayMakerFSM slot = Fsm(GameRun.Path(huabu, "shangpinlan/Viewport/Content/" + Slots[i] + "/ditu/goumai_anniu"), "chushihua");
            // Each slot's ID counts up from XIAO_KABAO by the slot's index, so slot order and id
            // order must stay in step.
            slot.FsmVariables.AddVariable(new FsmInt("ID") { Value = (int)SHOP_INDEX.XIAO_KABAO + i });
            slot.FsmVariables.AddVariable(new FsmFloat("zhi"));
            slot.FsmVariables.AddVariable(new FsmString("num"));
            slot.FsmVariables.AddVariable(new FsmString("money"));
        }
        foreach (string coin in new[] { "jinbi", "baoshi" })
        {
            // The coin and gem texts each get an FSM that can enter shuzhijianshao or
            // shuzhizengjia, with the amount variable for each.
            PlayMakerFSM shown = Fsm(GameRun.Path(huabu, "shanglan_UI/" + coin + "/" + coin + "_wenzi"), "shuzhijianshao", "shuzhizengjia");
            shown.FsmVariables.AddVariable(new FsmFloat("shuzhixuejian"));
            shown.FsmVariables.AddVariable(new FsmFloat("shuzhizhengjia"));
        }
        PlayMakerFSM opening = Fsm(GameRun.Path(huabu, "kaibaodonghua"), "xiaokabao_donghua", "dakabao_donghua", "chaodakabao_donghua");
        opening.FsmVariables.AddVariable(new FsmArray("huodekazu"));
        // Called only so that paizhanshi exists under kaibaodonghua.
        GameRun.Path(huabu, "kaibaodonghua/paizhanshi");
        Fsm(GameRun.Path(huabu, "yaoshi1/yaoshi_shuzi_wenzi")).FsmVariables.AddVariable(new FsmInt("shijizhi"));
        // An empty layer whose child count the key test watches.
        new GameObject("shangtuceng2");
    }

    static void AddAssets()
    {
        // Registers GameObjects with EngineHost under resource paths such as UI/ruotishi_UI;
        // EnterMall calls this before entering the mall.
        GameObject reward = new GameObject("jiangli_wupin_UI");
        reward.AddComponent<RectTransform>();
        GameRun.Path(reward, "jiangli/wupinzhanshi/wupin/rongqi");
        PlayMakerFSM rewardFsm = Fsm(reward, "kaiqi");
        rewardFsm.FsmVariables.AddVariable(new FsmString("usen_biaoti"));
        rewardFsm.FsmVariables.AddVariable(new FsmString("zhcn_biaoti"));
        EngineHost.AddResource("UI/jiangli_wupin_UI", reward);

        GameObject key = new GameObject("yaoshi");
        key.AddComponent<RectTransform>();
        EngineHost.AddResource("UI/yaoshi", key);

        GameObject tips = new GameObject("ruotishi_UI");
        // The tips popup needs a kaiqi state and the wenzi_neirong text the unpayable-purchase
        // test reads.
        Fsm(tips, "kaiqi").FsmVariables.AddVariable(new FsmString("wenzi_neirong"));
        EngineHost.AddResource("UI/ruotishi_UI", tips);

        // the card, with the variables DatingManager.newKapai writes
        GameObject card = new GameObject("kapai");
        card.AddComponent<RectTransform>();
        GameRun.Path(card, "ditu/jiacheng/tubiao").AddComponent<Image>();
        FsmVariables vars = card.AddComponent<PlayMakerFSM>().FsmVariables;
        foreach (string name in new[] { "xingji", "configId", "id" })
            vars.AddVariable(new FsmInt(name));
        foreach (string name in new[] { "pingzhi_val", "jiaosetu_val" })
            vars.AddVariable(new FsmObject(name));
        foreach (string name in new[] { "jiacheng_val", "dengji_val" })
            vars.AddVariable(new FsmString(name));
        EngineHost.AddResource("kapai", card);
    }

    /// <summary>An FSM resting in "idle" that goes to the state named after each event it gets.</summary>
    static PlayMakerFSM Fsm(GameObject go, params string[] events)
    {
        PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
        fsm.AddState("idle");
        foreach (string e in events)
        {
            fsm.AddState(e);
            fsm.AddTransition(null, e, e);
        }
        return fsm;
    }


    static PlayMakerFSM Slot(int i)
    {
        // Slot i is the buy button's FSM, the one BuildMall gave the ID, zhi, num and money
        // variables.
        return GameObject.Find(Content + Slots[i] + "/ditu/goumai_anniu").GetComponent<PlayMakerFSM>();
    }

    static T Var<T>(PlayMakerFSM fsm, string name) where T : NamedVariable
    {
        // A plain cast, so asking for a variable as the wrong type throws InvalidCastException.
        return (T)fsm.FsmVariables.GetVariable(name);
    }

    static game.UI.Mall Mall()
    {
        return GameObject.Find("Mall").GetComponent<game.UI.Mall>();
    }

    static Account Account(GameRun run)
    {
        // Reads the account from the server by the client's current player_id, so checks compare
        // against the server's state rather than the client's copy.
        return run.Server.GetAccount(Global.GetInstance().player_id);
    }
}
