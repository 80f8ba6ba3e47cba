/*
 * Singleton holding fuben state: the fuben list, both battle teams and the boss name. It drives
 * the scene through PlayMaker FSM variables and events. initUI runs once the list arrives: it
 * caches two FSMs, fills each fuben's level, bonus and countdown text, fires the init event and
 * opens the mask. updateDaojishi relies on that cached state to tick the countdowns and reveal
 * challenge buttons. initZhandouUI lays out both teams, the names and the boss scene.
 * call_ui_battle_end applies bonus gains or losses to the player's cards and opens the settlement
 * panel.
 */
using gprotocol;
using gprotocol.logic;
using HutongGames.PlayMaker;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using game.UI;

namespace game.fuben {
    class FubenManager : Singleton<FubenManager> {

        /// <summary>
        /// Null until the list response arrives; initUI returns early while it is null, and
        /// setDaojishi and updateDaojishi iterate it without checking.
        /// </summary>
        public List<gprotocol.Fuben> fubens;

        /// <summary>
        /// First FSM on "fuwuduanduijie"; it holds the per-fuben level, bonus and countdown
        /// variables that setDaojishi writes.
        /// </summary>
        private PlayMakerFSM pms1;

        /// <summary>
        /// Second FSM on the same object; updateDaojishi writes its countdown variables and
        /// re-enters its "update_daojishi" state.
        /// </summary>
        private PlayMakerFSM pms2;

        /// <summary>
        /// Set to true once initUI has finished.
        /// </summary>
        public bool is_update ;

        public SoilderTeam soilderTeams ;

        public SoilderTeam soilderTeams_enemy ;

        /// <summary>
        /// Replaced wholesale by the controller's ToArray, so its length can differ from 5;
        /// initZhandouUI checks Length before indexing.
        /// </summary>
        public CS_Kapai[] team1 = new CS_Kapai[5];

        public CS_Kapai[] team2 = new CS_Kapai[5];

        /// <summary>
        /// Filled by initZhandouUI from the enemy name and used in the victory text, so the battle
        /// must be set up before call_ui_battle_end runs.
        /// </summary>
        public string boss_name = string.Empty;

        /// <summary>
        /// Effect objects created for cards that gained stats in a win, filled from index 0 and
        /// shown together by showTexiaos.
        /// </summary>
        GameObject[] texiaos = new GameObject[5];

        public void initUI() {
            if (fubens == null) {
                Debug.Log("副本数据未获得");
                return;
            }
            GameObject go = GameObject.Find("fuwuduanduijie");
            // Relies on component order: index 0 is the static display FSM and index 1 is the
            // countdown FSM, so the object needs at least two.
            PlayMakerFSM[] pms_arr = go.GetComponents<PlayMakerFSM>();
            pms1 = pms_arr[0];
            pms2 = pms_arr[1];
            FsmVariables fsmVariables = pms1.FsmVariables;
            if (fsmVariables == null) {
                Debug.Log("状态机上无参数");
                return;
            }
            setDaojishi();
            pms1.SendEvent(EVENT_CALL_UI_INIT);
            Debug.Log("副本关卡初始化完成");
            is_update = true;
            // Resolves to this same singleton.
            Singleton<FubenManager>.Instance.openZhezhao();
        }

        public void setDaojishi() {
            
            GameObject go = GameObject.Find("shangcheng_huabu");
            FsmVariables fsmVariables = pms1.FsmVariables;
            Player player = game.player.PlayerManager.GetInstance().player;
            foreach(gprotocol.Fuben fuben in fubens) {
                // Fuben ids are offset by player_id * 1000; for example player 7 with fuben 7002
                // gives index 2, which selects the variables "fuben2_level", "fuben2_jiacheng" and
                // "fuben2_daojishi".
                int fubenIndex = (int)(fuben.fuben_id - (player.player_id * 1000));
                string fuben_level = string.Format("{0}{1}_{2}", "fuben", fubenIndex, "level");
                string fuben_jiacheng = string.Format("{0}{1}_{2}", "fuben", fubenIndex, "jiacheng");
                string fuben_daojishi = string.Format("{0}{1}_{2}", "fuben", fubenIndex, "daojishi");
                FsmString fubenLvObj = (FsmString)fsmVariables.GetVariable(fuben_level);
                FsmString fubenJCObj = (FsmString)fsmVariables.GetVariable(fuben_jiacheng);
                FsmString fubenDJSObj = (FsmString)fsmVariables.GetVariable(fuben_daojishi);

                string local_level = Global.GetInstance().getLocalInfo("LEVEL");

                // Shown as "<local LEVEL>-<fuben_level>"; for example a local value of "3" with
                // fuben_level 5 gives "3-5".
                fubenLvObj.Value = local_level + "-" + fuben.fuben_level;
                fubenJCObj.Value = fuben.fuben_reward.ToString() + "%";
                fubenDJSObj.Value = getclock(fuben.fuben_daojishi);
                setTiaozhan(fubenIndex, fuben.fuben_daojishi);
                // The same index picks the matching "xiangmu" entry, whose bonus label gets the
                // same "N%" text as the FSM variable.
                Text heilongJiachengText = go.transform.Find("fuben1/xiangmu/xiangmu" + fubenIndex + "/neirong/heilong_jiacheng_wenzi").gameObject.GetComponent<Text>();
                heilongJiachengText.text = fuben.fuben_reward + "%";

            }
        }

        /// <summary>
        /// Each call lowers every countdown by one, clamps it at 0, and writes the result back into
        /// the fuben objects, so the next call continues from the new value.
        /// </summary>
        public void updateDaojishi() {
            FsmVariables fsmVariables = pms2.FsmVariables;
            Player player = game.player.PlayerManager.GetInstance().player;
            foreach (gprotocol.Fuben fuben in fubens) {
                int fubenIndex = (int)(fuben.fuben_id - (player.player_id * 1000));
                string fuben_daojishi = string.Format("{0}{1}_{2}", "fuben", fubenIndex, "daojishi");
                FsmString fubenDJSObj = (FsmString)fsmVariables.GetVariable(fuben_daojishi);
                fuben.fuben_daojishi--;
                if(fuben.fuben_daojishi < 0 ) {
                    fuben.fuben_daojishi = 0;
                }
                fubenDJSObj.Value = getclock(fuben.fuben_daojishi);
                setTiaozhan(fubenIndex, fuben.fuben_daojishi);
            }
            // Re-entering this state on pms2 is what runs the FSM's countdown state again.
            pms2.SetState("update_daojishi");
        }

        /// <summary>
        /// Formats seconds as H:MM:SS with unpadded, uncapped hours; for example 3725 gives h=1,
        /// m=125/60=2 and s=125%60=5, which is "1:02:05".
        /// </summary>
        private string getclock(int t) {
            int h = t / 3600;
            string m = getnum(t % 3600 / 60);
            string s = getnum(t % 3600 % 60);
            return string.Format("{0}:{1}:{2}", h, m, s);
        }

        private string getnum(int t) {
            if( t < 10) {
                return "0" + t;
            } else {
                return t.ToString();
            }
        }

        /// <summary>
        /// The button is looked up with transform.Find because GameObject.Find returns only active
        /// objects, and the button is hidden while its countdown runs.
        /// </summary>
        public void setTiaozhan(int id,int daojishi) {
            string name = string.Format("{0}{1}", "taiozhan_anniu", id);
            GameObject go = GameObject.Find("shangtuceng2");
            GameObject target = go.transform.Find(name).gameObject;
            if ( daojishi <=  0) {
                // The "anniuchuxian" event fires only on the switch from hidden to shown, so later
                // ticks at zero do not replay it.
                if( !target.activeSelf) {
                    target.SetActive(true);
                    PlayMakerFSM pms = target.GetComponent<PlayMakerFSM>();
                    pms.SendEvent("anniuchuxian");
                }
            } else {
                if( target.activeSelf ) {
                    target.SetActive(false);
                }
            }
        }
        //战斗关卡展示
        public void initZhandouUI() {
            // Each side has five fixed slots, "wanjia1_jiaose1" to 5 and "wanjia2_jiaose1" to 5. A
            // slot with no usable card is cleared through setSoilderForRealDestroy, so soldiers
            // from an earlier battle do not remain.
            int maxLen1 = team1.Length;
            int maxLen2 = team2.Length;
            for (int i = 0; i < 5; i++) {
                GameObject wj1 = GameObject.Find("wanjia1_jiaose" + (i + 1));
                if (i < maxLen1 && team1[i] != null && team1[i].kapai_id > 0) {
                    Debug.Log("id:" + team1[i].id);
                    SoilderManager.GetInstance().setSoilderForReal(wj1, team1[i].kapai_id, team1[i]);
                } else {
                    SoilderManager.GetInstance().setSoilderForRealDestroy(wj1);
                }
            }
            for (int i = 0; i < 5; i++) {
                GameObject wj2 = GameObject.Find("wanjia2_jiaose" + (i + 1));
                // The enemy slot is tested on bingzhong rather than kapai_id.
                if (i < maxLen2 && team2[i] != null && team2[i].bingzhong > 0) {
                    SoilderManager.GetInstance().setSoilderForReal(wj2, team2[i].kapai_id,team2[i]);
                } else {
                    SoilderManager.GetInstance().setSoilderForRealDestroy(wj2);
                }
            }
            GameObject changeName = GameObject.Find("youxi_chushihua");
            PlayMakerFSM pms = changeName.GetComponent<PlayMakerFSM>();
            FsmVariables fsmVariables = pms.FsmVariables;
            FsmString player1Text = (FsmString)fsmVariables.GetVariable("wanjjia1_mingzi");
            // Needs soilderTeams to be non-null, that is, the controller must have found a team
            // for the local player.
            player1Text.Value = soilderTeams.player_name;
            FsmString player2Text = (FsmString)fsmVariables.GetVariable("wanjjia2_mingzi");
            // The enemy name must be "<scene>-<boss>", for example "sceneA-黑龙": part 0 picks the
            // asset bundle scene and part 1 becomes boss_name. Any other number of parts throws.
            string[] player2Arr = soilderTeams_enemy.player_name.Split('-');
            if (player2Arr.Length != 2) {
                throw new System.NullReferenceException("缺少场景模型名称或角色名称" + soilderTeams_enemy.player_name);
            }
            boss_name = player2Arr[1];
            FsmVariables globals = PlayMakerGlobals.Instance.Variables;
            FsmInt yuyan = (FsmInt)globals.GetVariable("yuyan_kongzhi");
            // When the global "yuyan_kongzhi" is 0, the raw name is shown. Otherwise only the
            // three listed bosses are translated, and an unlisted name leaves the label unchanged.
            if (yuyan.Value == 0) {
                player2Text.Value = boss_name;
            } else {
                switch (boss_name) {
                    case "独角猪":
                        player2Text.Value = "Uniboar";
                        break;
                    case "黑龙":
                        player2Text.Value = "Black Dragon";
                        break;
                    case "元素使者":
                        player2Text.Value = "Elementalist";
                        break;
                }
            }

            GameObject bosschushihua = GameObject.Find("changjing");
            PlayMakerFSM bosspmk = bosschushihua.GetComponent<PlayMakerFSM>();
            FsmVariables bossfsmVariables = bosspmk.FsmVariables;
            FsmGameObject boss_changjing = (FsmGameObject)bossfsmVariables.GetVariable("changjing");
            boss_changjing.Value = LoadResourcesUtils.GetInstance().loadAssetBundlesChangjing(player2Arr[0]);


            // Broadcasts to every PlayMakerFSM, whereas initUI sends the same event only to pms1.
            PlayMakerFSM.BroadcastEvent(EVENT_CALL_UI_INIT);
        }
        private static string EVENT_CALL_UI_INIT = "chushihua";

        private static string EVENT_CALL_UI_OPEN_JIESUAN = "jiesuan_tanchu";

        /// <summary>
        /// Turns the Animator back on if needed, sets "direction" (1 from openZhezhao, -1 from
        /// closeZhezhao) and starts the clip at normalized time 1, its end.
        /// </summary>
        public void playZhezhao(GameObject go, int direction) {
            Animator ani = go.GetComponent<Animator>();
            if (!ani.isActiveAndEnabled) {
                ani.enabled = true;
            }
            ani.SetFloat("direction", direction);
            ani.Play("zhandoukaishi_zhezhao", 0, 1);
        }

        public void openZhezhao() {
            GameObject go = GameObject.Find("shangcheng_huabu");
            Transform t = go.transform.Find("zhezhao_dating");
            playZhezhao(t.gameObject, 1);
        }
        public void closeZhezhao() {
            GameObject go = GameObject.Find("shangcheng_huabu");
            Transform t = go.transform.Find("zhezhao_dating");
            playZhezhao(t.gameObject, -1);
        }

        public void call_ui_battle_end(int code, int jiacheng_type, float jiachengzhi) {
            GameObject zhandou_huabu = GameObject.Find("zhandou_huabu");
            // transform.Find is used so the settlement panel is found even while it is inactive.
            GameObject go = zhandou_huabu.transform.Find("jiesuan_UI").gameObject;
            PlayMakerFSM[] pmkArry = go.GetComponents<PlayMakerFSM>();
            PlayMakerFSM pmk = pmkArry[0];
            if (pmk == null) {
                Debug.LogError("弹出结算界面节点缺失状态机jiesuan_UI");
                return;
            }
            FsmVariables fsmVariables = pmk.FsmVariables;
            if (fsmVariables == null) {
                Debug.LogError("状态机jiesuan_UI 缺失必要参数");
                return;
            }
            // Stores the result code in "shuying_panding" before branching; codes other than win
            // or lose change no cards but still open the panel.
            FsmInt fsmCode = (FsmInt)fsmVariables.GetVariable("shuying_panding");
            fsmCode.Value = code;
            if (fsmCode.Value == game.zhandou.zhandouDataPool.BATTLE_WIN) {
                string shuoming_text = string.Format("恭喜你战胜了{0}，你的队伍能力得到了提升！", boss_name);
                int weizhi = 1;
                int texiaoIndex = 0;
                // weizhi advances for every slot, including empty ones, so a card appears at the
                // position matching its team index; texiaoIndex advances only for cards that are
                // shown.
                foreach (CS_Kapai k in team1) {
                    if (k.bingzhong > 0) {
                        int jiacheng_num = 0;
                        Transform wz = zhandou_huabu.transform.Find("jiesuan_UI/shengli/yemian/duiwu_weizhi/weizhi" + weizhi);
                        // The bonus applies when the card's bonus kind matches jiacheng_type, or
                        // to every card when jiacheng_type is 3; jiachengzhi is truncated to an
                        // int.
                        if (k.jiachengzhonglei == jiacheng_type || jiacheng_type == 3) {
                            jiacheng_num = (int)jiachengzhi;
                        }
                        // The cap in percent is pinzhi*20+20. For example, pinzhi 2 gives a cap of
                        // 60; with jiachengbi 0.55 (55) and a gain of 10 the total 65 reaches the
                        // cap, so the gain becomes 5 and jiachengbi becomes 0.6.
                        int max_jiacheng_num = k.pinzhi * 20 + 20;
                        if (k.jiachengbi * 100f + jiacheng_num >= max_jiacheng_num) {
                            jiacheng_num = max_jiacheng_num - (int)(k.jiachengbi * 100f);//尾差
                        }
                        // The card is drawn with the gain it is about to receive, before
                        // jiachengbi is updated.
                        GameObject kapai = (Singleton<game.baoku.BaokuManager>.Instance).createKapai(k, wz, jiacheng_num);

                        k.jiachengbi = (k.jiachengbi * 100f + jiacheng_num) / 100f;
                        // Recomputes the stats from the new ratio; the returned array is read as
                        // health, attack, then healing, and the card is written back to the global
                        // cache under its id.
                        int[] temps = SoilderManager.getShengming_Gongji_Zhiliao(k.bingzhong, k.jiachengzhonglei, k.jiachengbi, k.s_dengji);
                        k.shengming = temps[0];
                        k.gongji = temps[1];
                        k.zhiliao = temps[2];
                        Global.GetInstance().d_kapai_infos[k.kapai_id.ToString()] = k;
                        GameObject texiao = LoadResourcesUtils.GetInstance().loadAssetBundlesTexiao("shuxing_tisheng");
                        GameObject texiaogo1 = GameObject.Instantiate(texiao);
                        texiaogo1.transform.parent = kapai.transform;
                        texiaogo1.GetComponent<RectTransform>().localPosition = new Vector3(0,0,0);
                        texiaogo1.SetActive(false);
                        texiaos[texiaoIndex++] = texiaogo1;
                    }
                    weizhi++;
                }
                // A throwaway object's 2-second tween serves as a timer: when it completes, the
                // object is destroyed and the hidden effects are revealed.
                GameObject temp = new GameObject();
                temp.transform.DOMoveZ(0.1f, 2).OnComplete(() => { GameObject.Destroy(temp); showTexiaos(); });
            } else if (fsmCode.Value == game.zhandou.zhandouDataPool.BATTLE_LOSE) {
                foreach (CS_Kapai k in team1) {
                    if (k.bingzhong > 0) {
                        int jiacheng_num = 0;
                        if (k.jiachengzhonglei == jiacheng_type || jiacheng_type == 3) {
                            jiacheng_num = (int)jiachengzhi;
                        }
                        // A loss subtracts the same gain, floored at 0 with no upper cap, and
                        // creates no effects.
                        k.jiachengbi = (k.jiachengbi * 100f - jiacheng_num) / 100f;
                        if (k.jiachengbi <= 0) {
                            k.jiachengbi = 0f;
                        }
                        int[] temps = SoilderManager.getShengming_Gongji_Zhiliao(k.bingzhong, k.jiachengzhonglei, k.jiachengbi, k.s_dengji);
                        k.shengming = temps[0];
                        k.gongji = temps[1];
                        k.zhiliao = temps[2];
                        Global.GetInstance().d_kapai_infos[k.kapai_id.ToString()] = k;
                    }
                }

            }

            pmk.SendEvent(EVENT_CALL_UI_OPEN_JIESUAN);

        }

        private void showTexiaos() {
            for ( int i=0; i < texiaos.Length; i++ ) {
                if (texiaos[i] != null) {
                    texiaos[i].SetActive(true);
                }
            }
        }
    }
}
