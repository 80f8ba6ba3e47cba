/*
 * Holds the treasury battle state sent by the server and drives the PlayMaker battle and
 * settlement screens. initUI places up to five player cards on the wanjia1 slots and sets up the
 * five wanjia2 slots as treasure boxes from the Treasury record. It also writes both names and the
 * player's treasury progress, then broadcasts chushihua. The ui_call_ methods are invoked from the
 * UI and send battle-end, destroy-box or scene-change messages. The battle-end reply returns
 * through BaokuController to call_ui_battle_end, which fills and opens the settlement panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using gprotocol;
using cylemex;
using gprotocol.logic;
using game.player;
using game.UI;

namespace game.baoku
{
    class BaokuManager : Singleton<BaokuManager>
    {
        //----------------- 宝库战斗属性 
        public SoilderTeam soilderTeams = null;
        /// <summary>
        /// BaokuController replaces this with the server's card array, which may be shorter than
        /// five; initUI allows for that.
        /// </summary>
        public CS_Kapai[] team1 = new CS_Kapai[5];
        /// <summary>
        /// Null until the team response arrives; initUI reads its fields, so it must be set before
        /// initUI runs.
        /// </summary>
        public Treasury treasury = null;
        /// <summary>
        /// Box reward totals; BaokuController reads both and resets them to 0 when the battle-end
        /// reply arrives.
        /// </summary>
        public int box_rewards_coins = 0;
        public int box_rewards_gems = 0;

        public void initUI()
        {

            // Slots are looked up by name, wanjia1_jiaose1 to wanjia1_jiaose5. A slot is filled
            // only when the array has an entry at that index with a positive kapai_id, so a null,
            // missing or zero-id card leaves the slot as it was.
            int len = team1.Length;

            for (int i = 0; i < 5; i++)
            {

                GameObject soilder = GameObject.Find("wanjia1_jiaose" + (i + 1));

                if (i < len && team1[i] != null && team1[i].kapai_id > 0)
                {
                    Debug.Log("id:" + team1[i].id);
                    SoilderManager.GetInstance().setSoilderForReal(soilder, team1[i].kapai_id, team1[i]);
                }
            }

            for (int i = 0; i < 5; i++)
            {
                GameObject soilder = GameObject.Find("wanjia2_jiaose" + (i + 1));

                // The first FSM on each box slot holds the unit variables, and the one named
                // baoxiangjineng holds the suit counts. If either is missing, the method returns
                // at once and skips the remaining boxes, the names, the progress values and the
                // chushihua broadcast.
                PlayMakerFSM[] components = soilder.GetComponents<PlayMakerFSM>();
                HutongGames.PlayMaker.FsmVariables fsmVariables = components[0].FsmVariables;
                HutongGames.PlayMaker.FsmVariables fsmVariablesBox = null;
                foreach(PlayMakerFSM pf in components)
                {
                    if (pf.FsmName.Equals("baoxiangjineng"))
                    {
                        fsmVariablesBox = pf.FsmVariables;
                    }
                }
                if (fsmVariables == null || fsmVariablesBox == null)
                {
                    return;
                }


                HutongGames.PlayMaker.FsmFloat fTCurrentHp = (HutongGames.PlayMaker.FsmFloat)fsmVariables.GetVariable("u_shengmingzhi");
                HutongGames.PlayMaker.FsmFloat fTMaxHp = (HutongGames.PlayMaker.FsmFloat)fsmVariables.GetVariable("u_shengmingzhi_max");
                HutongGames.PlayMaker.FsmBool fTActive = (HutongGames.PlayMaker.FsmBool)fsmVariables.GetVariable("u_jihuo");
                HutongGames.PlayMaker.FsmFloat fTJiangli = (HutongGames.PlayMaker.FsmFloat)fsmVariables.GetVariable("u_jiangli");
                HutongGames.PlayMaker.FsmInt fcaohua = (HutongGames.PlayMaker.FsmInt)fsmVariablesBox.GetVariable("caohua");
                HutongGames.PlayMaker.FsmInt ffangpian = (HutongGames.PlayMaker.FsmInt)fsmVariablesBox.GetVariable("fangpian");
                HutongGames.PlayMaker.FsmInt fheitao = (HutongGames.PlayMaker.FsmInt)fsmVariablesBox.GetVariable("heitao");
                HutongGames.PlayMaker.FsmInt fhongtao = (HutongGames.PlayMaker.FsmInt)fsmVariablesBox.GetVariable("hongtao");
                HutongGames.PlayMaker.FsmGameObject fmoxing = (HutongGames.PlayMaker.FsmGameObject)fsmVariables.GetVariable("u_moxing");
                HutongGames.PlayMaker.FsmGameObject fshengyin = (HutongGames.PlayMaker.FsmGameObject)fsmVariables.GetVariable("s_shengyin");



                // Box i+1 reads the level-(i+1) fields of the Treasury record. HP sets both
                // current and max, so each box starts full. The level chooses the model and sound,
                // so level 3 loads baoxiang_lv3 and s_baoxiang3, and u_jiangli receives the level
                // as a float.
                if (i == 0)
                {
                    fTCurrentHp.Value = treasury.level1HP;
                    fTMaxHp.Value = treasury.level1HP;

                    setPinzhiNum(fcaohua, ffangpian, fhongtao, fheitao, treasury.card1_pinzhi);

                    Debug.Log("baoxiang_lv" + treasury.level1);
                    fmoxing.Value = LoadResourcesUtils.GetInstance().loadAssetBundlesJiaose("baoxiang_lv" + treasury.level1);
                    fshengyin.Value = LoadResourcesUtils.GetInstance().loadAssetBundlesRenwuShengyin("s_baoxiang" + treasury.level1);
                    fTJiangli.Value = treasury.level1;
                }
                else if (i == 1)
                {
                    fTCurrentHp.Value = treasury.level2HP;
                    fTMaxHp.Value = treasury.level2HP;

                    setPinzhiNum(fcaohua, ffangpian, fhongtao, fheitao, treasury.card2_pinzhi);
                    fmoxing.Value = LoadResourcesUtils.GetInstance().loadAssetBundlesJiaose("baoxiang_lv" + treasury.level2);
                    fshengyin.Value = LoadResourcesUtils.GetInstance().loadAssetBundlesRenwuShengyin("s_baoxiang" + treasury.level2);
                    fTJiangli.Value = treasury.level2;
                }
                else if (i == 2)
                {
                    fTCurrentHp.Value = treasury.level3HP;
                    fTMaxHp.Value = treasury.level3HP;

                    setPinzhiNum(fcaohua, ffangpian, fhongtao, fheitao, treasury.card3_pinzhi);
                    fmoxing.Value = LoadResourcesUtils.GetInstance().loadAssetBundlesJiaose("baoxiang_lv" + treasury.level3);
                    fshengyin.Value = LoadResourcesUtils.GetInstance().loadAssetBundlesRenwuShengyin("s_baoxiang" + treasury.level3);
                    fTJiangli.Value = treasury.level3;
                }
                else if (i == 3)
                {
                    fTCurrentHp.Value = treasury.level4HP;
                    fTMaxHp.Value = treasury.level4HP;

                    setPinzhiNum(fcaohua, ffangpian, fhongtao, fheitao, treasury.card4_pinzhi);
                    fmoxing.Value = LoadResourcesUtils.GetInstance().loadAssetBundlesJiaose("baoxiang_lv" + treasury.level4);
                    fshengyin.Value = LoadResourcesUtils.GetInstance().loadAssetBundlesRenwuShengyin("s_baoxiang" + treasury.level4);
                    fTJiangli.Value = treasury.level4;
                }
                else if (i == 4)
                {
                    fTCurrentHp.Value = treasury.level5HP;
                    fTMaxHp.Value = treasury.level5HP;

                    setPinzhiNum(fcaohua, ffangpian, fhongtao, fheitao, treasury.card5_pinzhi);
                    fmoxing.Value = LoadResourcesUtils.GetInstance().loadAssetBundlesJiaose("baoxiang_lv" + treasury.level5);
                    fshengyin.Value = LoadResourcesUtils.GetInstance().loadAssetBundlesRenwuShengyin("s_baoxiang" + treasury.level5);
                    fTJiangli.Value = treasury.level5;
                }
                fTActive.Value = true;
                
            }

            //设置双方名称
            GameObject chuangjian_youxi = GameObject.Find("youxi_chushihua");
            PlayMakerFSM pf_chuangjian_youxi = chuangjian_youxi.GetComponent<PlayMakerFSM>();
            HutongGames.PlayMaker.FsmVariables variables_chuangjian_youxi = pf_chuangjian_youxi.FsmVariables;
            HutongGames.PlayMaker.FsmString f_user1_name = (HutongGames.PlayMaker.FsmString)variables_chuangjian_youxi.GetVariable("wanjjia1_mingzi");
            f_user1_name.Value = soilderTeams.player_name;
            HutongGames.PlayMaker.FsmString f_user2_name = (HutongGames.PlayMaker.FsmString)variables_chuangjian_youxi.GetVariable("wanjjia2_mingzi");
            // The opponent name is the fixed prefix followed by treasuryLevel; for example, level
            // 4 gives 宝库-4.
            f_user2_name.Value = "宝库-"+treasury.treasuryLevel;

            //设置玩家进度
            GameObject goDi = GameObject.Find("zhandou_huabu");
            GameObject prefab_jiesuan = goDi.transform.Find("jiesuan_UI").gameObject;
            PlayMakerFSM fsmObject_jiesuan = prefab_jiesuan.GetComponent<PlayMakerFSM>();
            HutongGames.PlayMaker.FsmVariables fsmVariables_jiesuan = fsmObject_jiesuan.FsmVariables;
            // Progress comes from the player record in PlayerManager rather than the Treasury
            // message. It is written into the settlement panel's FSM now, although the panel only
            // opens at battle end.
            gprotocol.Player player = game.player.PlayerManager.GetInstance().player;
            HutongGames.PlayMaker.FsmInt f_jinkudengji_fsm = (HutongGames.PlayMaker.FsmInt)fsmVariables_jiesuan.GetVariable("jinku_dengji");
            f_jinkudengji_fsm.Value = player.treasuryLevel;

            HutongGames.PlayMaker.FsmInt f_jindu_fsm = (HutongGames.PlayMaker.FsmInt)fsmVariables_jiesuan.GetVariable("jinku_jindu");
            f_jindu_fsm.Value = player.treasuryLevelProgress;

            HutongGames.PlayMaker.FsmInt f_sdengji_fsm = (HutongGames.PlayMaker.FsmInt)fsmVariables_jiesuan.GetVariable("jinkudengji_xianzhi");
            f_sdengji_fsm.Value = player.maxTreasuryLevel;

            // The event goes to every PlayMaker FSM and is sent only after all the variables above
            // are written, so listeners see the final values.
            PlayMakerFSM.BroadcastEvent(EVENT_CALL_UI_INIT);
        }

        /// <summary>
        /// Parses cardpinzhi as comma-separated key:value pairs, where keys 1 to 4 select caohua,
        /// fangpian, hongtao and heitao. For example, "1:2,3:1" sets caohua to 2 and hongtao to 1
        /// and leaves the other two unchanged. Unknown keys are ignored and an empty string sets
        /// nothing. A pair with key 1 to 4 but no integer after a colon throws.
        /// </summary>
        private void setPinzhiNum(HutongGames.PlayMaker.FsmInt caohua, HutongGames.PlayMaker.FsmInt fangpian, HutongGames.PlayMaker.FsmInt hongtao, HutongGames.PlayMaker.FsmInt heitao, string cardpinzhi)
        {
            string[] splits = cardpinzhi.Split(',');
            for(int i = 0; i < splits.Length; i++)
            {
                string[] kv = splits[i].Split(':');
                if (kv[0].Equals("1"))
                {
                    caohua.Value = int.Parse(kv[1]);
                }else if (kv[0].Equals("2"))
                {
                    fangpian.Value = int.Parse(kv[1]);
                }else if (kv[0].Equals("3"))
                {
                    hongtao.Value = int.Parse(kv[1]);
                }else if (kv[0].Equals("4"))
                {
                    heitao.Value = int.Parse(kv[1]);
                }
            }
        }

        //UI调用事件 开始战斗
        public void ui_call_kaishizhandou()
        {
            Debug.Log("开始战斗事件");
        }

        //UI调用事件 战斗胜利
        public void ui_call_shengli()
        {
            Debug.Log("战斗胜利事件");
            // The request reuses ReqRankBattleEndMessage with code 1; BaokuController handles the
            // reply.
            ReqRankBattleEndMessage rrbm = new ReqRankBattleEndMessage();
            rrbm.code = BaokuDataPool.BATTLE_WIN;
            SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.BAOKU, (short)BaokuDataPool.REQ_TREASURY_BATTLE_END), rrbm);
        }

        //UI调用事件 战斗失败
        public void ui_call_shibai()
        {
            Debug.Log("战斗失败事件");
            ReqRankBattleEndMessage rrbm = new ReqRankBattleEndMessage();
            rrbm.code = BaokuDataPool.BATTLE_LOSE;
            SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.BAOKU, (short)BaokuDataPool.REQ_TREASURY_BATTLE_END), rrbm);
        }

        //UI调用事件 返回大厅
        public void ui_call_backToDating()
        {
            Debug.Log("战斗返回大厅事件");
            CS_SCENE cs = new CS_SCENE();
            // Leaving the battle goes through ListenerManager's SceneEnterDating event with an
            // empty CS_SCENE payload rather than a direct scene load.
            Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.SceneEnterDating, cs);
        }

        //UI调用事件 摧毁宝箱
        public void ui_call_destroyBox(int index)
        {
            Debug.Log("摧毁宝箱事件 index="+index);
            // Only indexes 1 to 5, one per box, are sent; anything else produces just the log
            // line. Box indexes here are 1-based, unlike the 0-based loop in initUI.
            if(index > 0 && index <= 5)
            {
                ReqDestroyBoxMessage rdbm = new ReqDestroyBoxMessage();
                rdbm.index = index;
                SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.BAOKU, (short)BaokuDataPool.REQ_TREASURY_DESTROY_BOX), rdbm);
            }
        }

        /// <summary>
        /// FSM event names broadcast by initUI and call_ui_battle_end.
        /// </summary>
        private static string EVENT_CALL_UI_INIT = "chushihua";

        private static string EVENT_CALL_UI_OPEN_JIESUAN = "jiesuan_tanchu";

        /// <summary>
        /// Activates jiesuan_UI under zhandou_huabu before reading its FSM, and writes the gem and
        /// coin texts with a + prefix, so diamond 15 shows as +15. It then adds one card per entry
        /// in kapais under the shengli content list and broadcasts jiesuan_tanchu.
        /// </summary>
        public void call_ui_battle_end(int code, int coin, int diamond, List<CS_Kapai> kapais)
        {
            string symbol = code == BaokuDataPool.BATTLE_WIN ? "+" : "+";

            GameObject goDi = GameObject.Find("zhandou_huabu");
            GameObject prefab_jiesuan = goDi.transform.Find("jiesuan_UI").gameObject;
            prefab_jiesuan.SetActive(true);
            PlayMakerFSM fsmObject_jiesuan = prefab_jiesuan.GetComponent<PlayMakerFSM>();
            HutongGames.PlayMaker.FsmVariables fsmVariables_jiesuan = fsmObject_jiesuan.FsmVariables;
            HutongGames.PlayMaker.FsmString f_diamond_fsm = (HutongGames.PlayMaker.FsmString)fsmVariables_jiesuan.GetVariable("baoshiwenzi_jieguo");
            f_diamond_fsm.Value = symbol + diamond;

            HutongGames.PlayMaker.FsmString f_coin_fsm = (HutongGames.PlayMaker.FsmString)fsmVariables_jiesuan.GetVariable("jinbiwenzi_jieguo");
            f_coin_fsm.Value = symbol + coin;

            Transform content = prefab_jiesuan.transform.Find("shengli/yemian/jiaoselan_UI/Viewport/Content");
            // kapais must not be null; an empty list adds no cards.
            foreach (CS_Kapai ck in kapais)
            {
                createKapai(ck, content, 0);
            }

            PlayMakerFSM.BroadcastEvent(EVENT_CALL_UI_OPEN_JIESUAN);
        }



        /// <summary>
        /// Builds a card through KapaiManager, parents it under content and names it after
        /// kapai_id. Anchors are centred and scale and local position are reset, so the card sits
        /// at unit size in the middle of its parent; it is then activated and returned.
        /// </summary>
        public GameObject createKapai(CS_Kapai cs_kapai, Transform content, int add_value)
        {
            GameObject kapai = KapaiManager.GetInstance().initKapai(cs_kapai, add_value);

            kapai.transform.parent = content;
            kapai.name = cs_kapai.kapai_id.ToString();
            kapai.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            kapai.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
            kapai.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
            kapai.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            kapai.SetActive(true);

            return kapai;
        }

    }
}
