/*
 * Holds the player's achievement list and draws it into the lobby's achievement panel.
 * Get_Req_Achieve_List sends an empty request, and AchievementController handles the reply by
 * filling achieveList and calling initUI. initUI labels up to ten slots by achievement state. For
 * entries in state 1 it shows a card reward through showkapai and moves them to state 2, so a
 * later redraw does not show that reward again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using gprotocol;
using gprotocol.logic;
using cylemex;

namespace game.achievement
{
    class AchievementManager : Singleton<AchievementManager>
    {
        /// <summary>
        /// Stays null until the first server reply arrives; while it is null, initUI leaves the
        /// slots untouched.
        /// </summary>
        public List<KapaiAchievement> achieveList = null;

        public void Get_Req_Achieve_List()
        {
            SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.ACHIEVE, AchievementDataPool.REQ_GET_ACHIEVE_LIST),new cs_empty());
        }

        public void initUI()
        {
            GameObject goDi = GameObject.Find("dating_huabu");
            // Slots are found by path under dating_huabu, so the hierarchy must hold this panel
            // with slots named chengjiuxiangmu1 upward for as many entries as are drawn.
            Transform t_content = goDi.transform.Find("chengjiu_UI/mianban/chuangkou/liebiao_jiangli/Viewport/Content");


            if (achieveList != null)
            {
                int len = achieveList.Count;
                for (int i = 0; i < len; i++)
                {
                    // At most ten entries are drawn and entries past index 9 are ignored. Slot
                    // names are 1-based, so index 0 uses chengjiuxiangmu1 and index 9 uses
                    // chengjiuxiangmu10.
                    if (i >= 10)
                    {
                        break;
                    }

                    KapaiAchievement ka = achieveList[i];

                    Text text_wangcheng = t_content.Find("chengjiuxiangmu" + (i + 1) + "/diankuang/wancheng_wenzi").gameObject.GetComponent<Text>();


                    if (ka.achieve_state == 0)
                    {
                        text_wangcheng.text = Global.GetInstance().getLocalInfo("ACHIEVE_UNDO");
                        text_wangcheng.color = Color.black;
                    }
                    else if (ka.achieve_state == 1)
                    {
                        text_wangcheng.text = Global.GetInstance().getLocalInfo("ACHIEVE_DO");
                        text_wangcheng.color = Color.red;
                        //设置成领取后的标记
                        showkapai(ka.kapai_id, goDi.transform);

                        // The state changes only on the local list. Calling initUI again on the
                        // same list therefore shows the done text without spawning the reward
                        // popup a second time.
                        achieveList[i].achieve_state = 2;
                    }
                    else if (ka.achieve_state == 2)
                    {
                        text_wangcheng.text = Global.GetInstance().getLocalInfo("ACHIEVE_DO");
                        text_wangcheng.color = Color.red;
                    }
                }

            }
            
        }


        /// <summary>
        /// Scans d_kapai_infos for the first card whose bingzhong equals kapai_id and builds that
        /// card inside a jiangli_wupin_UI popup. It attaches the popup to content and fills the
        /// popup's FSM title variables from d_crazy_infos before sending kaiqi. If no card matches,
        /// it returns before the popup is parented or opened.
        /// </summary>
        private void showkapai(int kapai_id, Transform content)
        {
            Debug.Log("显示获得卡牌 卡牌ID："+ kapai_id);
            GameObject kapaiPrefab = GameObject.Instantiate(LoadResourcesUtils.GetInstance().loadAssetBundlesUI("jiangli_wupin_UI"));
            CS_Kapai cs_kapai = null;
            foreach(var key in Global.GetInstance().d_kapai_infos.Keys)
            {
                CS_Kapai v_kapai = Global.GetInstance().d_kapai_infos[key];
                if(v_kapai.bingzhong == kapai_id)
                {
                    cs_kapai = v_kapai;
                    break;
                }
            }
            if(cs_kapai == null)
            {
                return;
            }
            
            GameObject kapai = DatingManager.GetInstance().newKapai(cs_kapai, kapaiPrefab.transform.Find("jiangli/wupinzhanshi/wupin/rongqi"));
            kapai.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            kapai.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            kapai.transform.Find("ditu").gameObject.GetComponent<Image>().color = new Color(255, 255, 255, 255);
            kapaiPrefab.transform.parent = content;
            kapaiPrefab.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            kapaiPrefab.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            kapaiPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);

            // d_crazy_infos is keyed by bingzhong as a string; for example, 12 looks up "12".
            CRAZY_INFO crazy_info = Global.GetInstance().d_crazy_infos[cs_kapai.bingzhong.ToString()];

            PlayMakerFSM fsm = kapaiPrefab.GetComponent<PlayMakerFSM>();
            if (fsm != null)
            {
                HutongGames.PlayMaker.FsmVariables fsmVariable = fsm.FsmVariables;
                HutongGames.PlayMaker.FsmString fname_usen = (HutongGames.PlayMaker.FsmString)fsmVariable.GetVariable("usen_biaoti");
                fname_usen.Value = crazy_info.n_mingzi_usen;
                HutongGames.PlayMaker.FsmString fname_zhcn = (HutongGames.PlayMaker.FsmString)fsmVariable.GetVariable("zhcn_biaoti");
                fname_zhcn.Value = crazy_info.n_mingzi_zhcn;
                fsm.SendEvent("kaiqi");
            }
        }
    }
}
