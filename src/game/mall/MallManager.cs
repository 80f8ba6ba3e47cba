/*
 * Drives the shop screen: it fills PlayMaker FSM variables with the player's balances and the
 * configured goods, sends purchase or config requests, and plays back each purchase result on
 * screen. initUI fills the display from PlayerManager's player and the goods list, then broadcasts
 * the init event. ui_call_buy either hands an in-app product to SOpenUDID or sends a purchase
 * request over SocketManager. open_package takes the purchase response and routes it to deduct,
 * add and kapai according to its code, and kapai goes on to showYaoshi for key purchases. The only
 * state kept between calls is the goods list and two cached FSM references.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HutongGames.PlayMaker;
using game.UI;
using gprotocol;
using gprotocol.logic;


namespace game.mall
{
    /// <summary>
    /// Shop controller reached through Singleton&lt;MallManager&gt;; goods must be filled before
    /// initUI runs, because chushihua_goods reads it by index.
    /// </summary>
    class MallManager : Singleton<MallManager>
    {
        /// <summary>
        /// PlayMaker event names sent by this class; each string must match an event defined in the
        /// shop FSMs, or the send has no effect.
        /// </summary>
        private static string EVENT_CALL_UI_INIT = "chushihua";
        private static string EVENT_CALL_UI_xiaokabao_donghua = "xiaokabao_donghua";
        private static string EVENT_CALL_UI_dakabao_donghua = "dakabao_donghua";
        private static string EVENT_CALL_UI_chaodakabao_donghua = "chaodakabao_donghua";

        /// <summary>
        /// Sent to a currency text FSM after its change amount has been written (add and deduct).
        /// </summary>
        private static string EVENT_CALL_UI_ADD = "shuzhizengjia";
        private static string EVENT_CALL_UI_DECUCT = "shuzhijianshao";
        /// <summary>
        /// Shop goods in slot order; entry i must describe the button at paths[i] in
        /// chushihua_goods, so it needs at least ten entries.
        /// </summary>
        public List<ConfigMall> goods;
        
        /// <summary>
        /// First FSM on youxi_chushihua, cached by initUI and given the starting balances.
        /// </summary>
        private PlayMakerFSM pm_chushihua;
        /// <summary>
        /// Key-count text FSM, looked up on the first showYaoshi call and reused after that.
        /// </summary>
        private PlayMakerFSM pm_yaoshishuzi;
        /// <summary>
        /// Scroll content root; every pathN is relative to it, and chushihua_goods and showYaoshi
        /// join them with "/".
        /// </summary>
        private string content = "shangcheng_huabu/shangpinlan/Viewport/Content";
        /// <summary>
        /// Buy-button paths for the ten shop slots, in the order chushihua_goods walks them; path10
        /// is the key slot that showYaoshi updates.
        /// </summary>
        private string path1 = "xiao_kabao/ditu/goumai_anniu";
        private string path2 = "da_kabao/ditu/goumai_anniu";
        private string path3 = "caojida_kabao/ditu/goumai_anniu";
        private string path4 = "baoshi_lv1/ditu/goumai_anniu";
        private string path5 = "baoshi_lv2/ditu/goumai_anniu";
        private string path6 = "baoshi_lv3/ditu/goumai_anniu";
        private string path7 = "baoshi_lv4/ditu/goumai_anniu";
        private string path8 = "baoshi_lv5/ditu/goumai_anniu";
        private string path9 = "baoshi_lv6/ditu/goumai_anniu";
        private string path10 = "yaoshi/ditu/goumai_anniu";
        /// <summary>
        /// Parallel arrays: arr_goodId[i] is sold as the store SKU arr_productId[i], so both need
        /// the same length and order.
        /// </summary>
        private int[] arr_goodId = { 10004, 10005, 10006, 10007, 10008, 10009 };
        private string[] arr_productId = { "com.zenvidor.crazy_price006", "com.zenvidor.crazy_price018", "com.zenvidor.crazy_price060", "com.zenvidor.crazy_price128", "com.zenvidor.crazy_price328", "com.zenvidor.crazy_price648" };

        /// <summary>
        /// Call after the shop scene is loaded, since it needs the youxi_chushihua object and at
        /// least two FSMs on it.
        /// </summary>
        public void initUI()
        {
            GameObject youxi_chushihua = GameObject.Find("youxi_chushihua");
            PlayMakerFSM[] pms = youxi_chushihua.GetComponents<PlayMakerFSM>();
            this.pm_chushihua = pms[0];
            PlayMakerFSM pm = pms[1];
            // Balances and goods are written before the broadcast so the FSMs get the event with
            // their variables already filled.
            this.chushihua(this.pm_chushihua);
            this.chushihua_goods();            
            PlayMakerFSM.BroadcastEvent(EVENT_CALL_UI_INIT);
        }

        /// <summary>
        /// 响应UI界面返回大厅事件
        /// </summary>
        public void ui_call_backToDating()
        {
            Debug.Log("返回大厅事件");
            // Leaving goes through the ScenePreEnter event for Dating; the scene change itself is
            // handled by the listener.
            Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.ScenePreEnter, MapEnum.Dating);
        }

        /// <summary>
        /// 响应请求商城配置事件
        /// </summary>
        public void ui_call_config()
        {
            Debug.Log("请求商城配置事件");
            ReqMallConfigMessage message = new ReqMallConfigMessage();
            // Fire-and-forget request; nothing in this class reads the config reply.
            SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.MALL, (short)MallDataPool.REQ_Mall_Config), message);
        }

        /// <summary>
        /// Returns the position of good_id in arr_goodId, or -1 for an ordinary shop item; the
        /// position is also the index of its SKU. Example: 10006 gives 2.
        /// </summary>
        private int is_iap(int good_id)
        {
            int count = arr_goodId.Length;
            for (int i = 0; i < count; i++)
            {
                if (good_id == arr_goodId[i])
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 响应请求购买事件
        /// </summary>
        /// <param name="good_id"></param>
        public void ui_call_buy(int good_id)
        {
            Debug.Log("请求购买事件 good_id=" + good_id);
            // Goods in arr_goodId are bought through the platform store; every other id is bought
            // from the server with ReqBuyMessage.
            int index = this.is_iap(good_id);
            if (index >= 0)
            {
                Debug.Log("内购产品 good_id=" + good_id);
                string user_id = Global.GetInstance().player_id.ToString();
                string item_id = "1001";
                string product_id = good_id.ToString();
                string product_skuid = arr_productId[index];
                // Fields are joined with '$'. Example: player 42 buying 10004 gives
                // "42$1001$10004$" followed by the first SKU string.
                string str_product_info = string.Format("{0}${1}${2}${3}", user_id, item_id, product_id, product_skuid);
                SOpenUDID.toBuyProduct(str_product_info);
            }
            else
            {
                ReqBuyMessage message = new ReqBuyMessage();
                message.id = good_id;
                SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.MALL, (short)MallDataPool.REQ_Mall_BUY), message);
            }
            
        }

        /// <summary>
        /// 响应购买事件
        /// </summary>
        /// <param name="message"></param>
        public void open_package(ResBuyMessage message)
        {
            Debug.Log("响应购买事件 message=" + message);
            switch (message.code)
            {
                case (int)SHOP_INDEX.XIAO_KABAO:
                    deduct(message);
                    this.kapai(message);
                    break;
                case (int)SHOP_INDEX.DA_KABAO:
                    deduct(message);
                    this.kapai(message);
                    break;
                case (int)SHOP_INDEX.CHAOJI_KABAO:
                    deduct(message);
                    this.kapai(message);
                    break;
                case (int)SHOP_INDEX.LV1:
                    add(message);
                    break;
                case (int)SHOP_INDEX.LV2:
                    add(message);
                    break;
                case (int)SHOP_INDEX.LV3:
                    add(message);
                    break;
                case (int)SHOP_INDEX.LV4:
                    add(message);
                    break;
                case (int)SHOP_INDEX.LV5:
                    add(message);
                    break;
                case (int)SHOP_INDEX.LV6:
                    add(message);
                    break;
                case (int)SHOP_INDEX.YAOSHI:
                    deduct(message);
                    this.kapai(message);
                    break;
            }

            // Runs for every code, so a response can carry a popup notice even when it changes
            // nothing on screen.
            if (!message.tips.Equals(string.Empty))
            {
                Singleton<pop>.Instance.initRoutishi(GameObject.Find("shangcheng_huabu").transform, message.tips);
            }
        }

        /// <summary>
        /// 初始化显示数值
        /// </summary>
        /// <param name="pm"></param>
        private void chushihua(PlayMakerFSM pm)
        {
            Player player = game.player.PlayerManager.GetInstance().player;
            FsmVariables fsmVariables = pm.FsmVariables;
            if (fsmVariables == null)
            {
                return;
            }
            FsmFloat baoshi_chushizhi = (FsmFloat)fsmVariables.GetVariable("baoshi_chushizhi");
            FsmFloat jinbi_chushizhi = (FsmFloat)fsmVariables.GetVariable("jinbi_chushizhi");
            FsmString yaoshi_chushizhi = (FsmString)fsmVariables.GetVariable("yaoshi_chushizhi");
            // money2 feeds the gem value and money1 the gold value.
            baoshi_chushizhi.Value = player.money2;
            jinbi_chushizhi.Value = player.money1;
            // The key count is shown as a string with an "x" prefix: keyNum 3 gives "x3".
            yaoshi_chushizhi.Value = "x" + player.keyNum;
        }

        /// <summary>
        /// 初始化商品列表
        /// </summary>
        private void chushihua_goods()
        {
            // The ten slots map by index onto goods, so goods[i] fills the button at paths[i].
            string[] paths = { path1, path2, path3, path4, path5, path6, path7, path8, path9, path10 };
            int count = paths.Length;
            // Localized labels fetched once and appended to every slot's texts.
            string diamond = Global.GetInstance().getLocalInfo("DIAMOND");
            string money = Global.GetInstance().getLocalInfo("MONEY");
            for (int i = 0; i < count; i++)
            {
                PlayMakerFSM pm = GameObject.Find(this.content + "/" + paths[i]).GetComponent<PlayMakerFSM>();
                if (pm != null)
                {
                    FsmVariables fsmVariables = pm.FsmVariables;
                    if (fsmVariables != null)
                    {
                        FsmInt f_id = (FsmInt)fsmVariables.GetVariable("ID");
                        // The slot's own ID variable must equal goods[i].id; when it doesn't, the
                        // slot keeps its authored values and gets no error.
                        if (f_id.Value == this.goods[i].id)
                        {
                            FsmFloat f_zhi = (FsmFloat)fsmVariables.GetVariable("zhi");
                            if (f_zhi != null)
                            {
                                // zhi holds the numeric price.
                                f_zhi.Value = this.goods[i].money;
                            }
                            FsmString f_num = (FsmString)fsmVariables.GetVariable("num");
                            if (f_num != null)
                            {
                                // num reads "<count> <diamond label>": num 60 gives "60 " plus the
                                // localized DIAMOND text.
                                f_num.Value = this.goods[i].num + " " + diamond;
                            }
                            FsmString f_money = (FsmString)fsmVariables.GetVariable("money");
                            if (f_money != null)
                            {
                                // money reads "<money label> <price>", with the label first.
                                f_money.Value = money + " " + this.goods[i].money;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 扣钱
        /// </summary>
        /// <param name="message"></param>
        private void deduct(ResBuyMessage message)
        {
            GameObject gameObject = GameObject.Find("shangcheng_huabu/shanglan_UI");
            if (message.deduct_type == (int)COIN_INDEX.MONEY1)
            {
                PlayMakerFSM pm = gameObject.transform.Find("jinbi/jinbi_wenzi").gameObject.GetComponent<PlayMakerFSM>();
                FsmVariables fsmVariables = pm.FsmVariables;
                FsmFloat f_shuzhi = (FsmFloat)fsmVariables.GetVariable("shuzhixuejian");
                // The FSM reads the amount from shuzhixuejian when the decrement event arrives, so
                // the value must be set before SendEvent.
                f_shuzhi.Value = message.deduct_num;
                pm.SendEvent(EVENT_CALL_UI_DECUCT);
            }
            else if (message.deduct_type == (int)COIN_INDEX.MONEY2)
            {
                // Same steps as the gold branch, but on the gem counter.
                PlayMakerFSM pm = gameObject.transform.Find("baoshi/baoshi_wenzi").gameObject.GetComponent<PlayMakerFSM>();
                FsmVariables fsmVariables = pm.FsmVariables;
                FsmFloat f_shuzhi = (FsmFloat)fsmVariables.GetVariable("shuzhixuejian");
                f_shuzhi.Value = message.deduct_num;
                pm.SendEvent(EVENT_CALL_UI_DECUCT);
            }
        }

        /// <summary>
        /// 加钻石
        /// </summary>
        /// <param name="message"></param>
        private void add(ResBuyMessage message)
        {
            GameObject gameObject = GameObject.Find("shangcheng_huabu/shanglan_UI");
            if (message.diamond > 0)
            {
                PlayMakerFSM pm = gameObject.transform.Find("baoshi/baoshi_wenzi").gameObject.GetComponent<PlayMakerFSM>();
                FsmVariables fsmVariables = pm.FsmVariables;
                // shuzhizhengjia is the FSM's increase amount and is read when EVENT_CALL_UI_ADD
                // arrives.
                FsmFloat f_shuzhi = (FsmFloat)fsmVariables.GetVariable("shuzhizhengjia");
                f_shuzhi.Value = message.diamond;
                pm.SendEvent(EVENT_CALL_UI_ADD);
            }
        }


        /// <summary>
        /// 购买卡牌通用界面
        /// </summary>
        /// <param name="message"></param>
        private void kapai(ResBuyMessage message)
        {
            int count = message.kapais.Count;
            if (count > 0)
            {
                GameObject gameObject = GameObject.Find("shangcheng_huabu/kaibaodonghua");
                Transform mubiao = gameObject.transform.Find("paizhanshi");
                int childCount = mubiao.childCount;
                // Clears cards left over from an earlier purchase so the display shows only this
                // result.
                for (int i = childCount - 1; i >= 0; i--)
                {
                    GameObject.Destroy(mubiao.GetChild(i).gameObject);
                }
                PlayMakerFSM pm = gameObject.GetComponent<PlayMakerFSM>();
                FsmVariables fsmVariables = pm.FsmVariables;
                // huodekazu is the FSM array the opening animation reads its cards from.
                FsmArray f_arr = fsmVariables.GetFsmArray("huodekazu");
                GameObject[] arr = new GameObject[count];
                f_arr.Values = arr;
                for (int i = 0; i < count; i++)
                {
                    CS_Kapai kapai = message.kapais[i];
                    // Each card object is built by KapaiManager and activated before it is stored
                    // in the array.
                    GameObject go_kapai = Singleton<KapaiManager>.Instance.initKapai2(kapai, 0);
                    go_kapai.SetActive(true);
                    arr[i] = go_kapai;
                }
                // The filled array is assigned again after the loop so the FSM holds the new card
                // objects.
                f_arr.Values = arr;
                // Only the three pack codes start an animation; a key purchase gets showYaoshi
                // below instead.
                if (message.code == (int)SHOP_INDEX.XIAO_KABAO)
                {
                    PlayMakerFSM.BroadcastEvent(EVENT_CALL_UI_xiaokabao_donghua);
                }
                else if (message.code == (int)SHOP_INDEX.DA_KABAO)
                {
                    PlayMakerFSM.BroadcastEvent(EVENT_CALL_UI_dakabao_donghua);
                }
                else if (message.code == (int)SHOP_INDEX.CHAOJI_KABAO)
                {
                    PlayMakerFSM.BroadcastEvent(EVENT_CALL_UI_chaodakabao_donghua);
                }
            }
            //购买钥匙
            if (message.code == (int)SHOP_INDEX.YAOSHI)
            {
                // For keys, message.diamond is passed on as the key slot's displayed value and
                // message.keyNum as the new count.
                this.showYaoshi(message.diamond, message.keyNum);
            }

        }

        /// <summary>
        /// 购买钥匙
        /// </summary>
        /// <param name="diamond"></param>
        /// <param name="keyNum"></param>
        private void showYaoshi(int diamond, int keyNum)
        {
            Debug.Log("显示获得钥匙");
            
            //将钥匙ui从商城上层移除
            //这里的ui不能放置到商城上层，不然点击返回无法返回大厅
            GameObject gameObject = GameObject.Find("shangtuceng2");

            //获取钥匙界面
            GameObject jianglikapai = GameObject.Instantiate(LoadResourcesUtils.GetInstance().loadAssetBundlesUI("jiangli_wupin_UI"));
            //从钥匙界面获取钥匙界面随机生成的钥匙
            Transform shuaixin = jianglikapai.transform.Find("jiangli/wupinzhanshi/wupin/rongqi");
            //获取钥匙
            GameObject yaoshi = GameObject.Instantiate(LoadResourcesUtils.GetInstance().loadAssetBundlesUI("yaoshi"));
            
            // The key goes into the panel's rongqi container, with scale reset to 1 and position
            // to zero so it sits centred.
            yaoshi.transform.parent = shuaixin;
            yaoshi.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            yaoshi.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

            
            // Parented to shangtuceng2 with zero sizeDelta, so the panel fills its parent's anchor
            // area.
            jianglikapai.transform.parent = gameObject.transform;
            jianglikapai.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            jianglikapai.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            jianglikapai.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);

            PlayMakerFSM pm = jianglikapai.GetComponent<PlayMakerFSM>();
            if (pm != null)
            {
                FsmVariables fsmVariables = pm.FsmVariables;
                // Both title variables get the same localized TREASURYKEY text.
                FsmString f_u = (FsmString)fsmVariables.GetVariable("usen_biaoti");
                f_u.Value = Global.GetInstance().getLocalInfo("TREASURYKEY");
                FsmString f_c = (FsmString)fsmVariables.GetVariable("zhcn_biaoti");
                f_c.Value = Global.GetInstance().getLocalInfo("TREASURYKEY");
                // kaiqi is sent only after the titles are set, so the panel opens with them.
                pm.SendEvent("kaiqi");
            }
            // The key slot's price becomes diamond, and its FSM is told to run chushihua again to
            // show it.
            PlayMakerFSM pm_yaoshi = GameObject.Find(this.content + "/" + path10).GetComponent<PlayMakerFSM>();
            FsmFloat f_zhi = (FsmFloat)pm_yaoshi.FsmVariables.GetVariable("zhi");
            if (f_zhi != null)
            {
                f_zhi.Value = diamond;
            }
            pm_yaoshi.SendEvent("chushihua");

            //显示钥匙数量
            if (this.pm_yaoshishuzi == null)
            {
                // Found on the first call and cached, so later calls skip the scene search.
                this.pm_yaoshishuzi = GameObject.Find("shangcheng_huabu").transform.Find("yaoshi1/yaoshi_shuzi_wenzi").gameObject.GetComponent<PlayMakerFSM>();
            }
            FsmVariables fsmVariables_yaoshishuzi = this.pm_yaoshishuzi.FsmVariables;
            if (fsmVariables_yaoshishuzi != null)
            {
                // shijizhi is set to the absolute key count from the server, not an increase.
                FsmInt f_shijizhi = (FsmInt)fsmVariables_yaoshishuzi.GetVariable("shijizhi");
                f_shijizhi.Value = keyNum;
            }
        }
    }
}
