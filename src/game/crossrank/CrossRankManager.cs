/*
 * Builds the cross-server ranking screen from rank data stored on the singleton. player_cbr fills
 * the player's own row, which is already in the scene, and each entry in cbrs gets a new row
 * instantiated from a prefab under the list's scroll content. Every row is a PlayMaker FSM whose
 * string variables init_pm fills before its state is set to init. The UI-wide init event is
 * broadcast only after all rows exist, so player_cbr and cbrs must be assigned before initUI runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using game.dating;
using HutongGames.PlayMaker;
using ProtoBuf;
using DG.Tweening;
using gprotocol;
using gprotocol.logic;
using listener;

namespace game.crossrank{
	internal class CrossRankManager : Singleton<CrossRankManager>
	{
		/// <summary>
		/// 玩家自己的信息
		/// </summary>
		public CrossBpRank player_cbr;
        /// <summary>
        /// 跨服排行榜玩家集合
        /// </summary>
        public List<CrossBpRank> cbrs;

        public CrossRankManager()
		{
			
		}

        /// <summary>
        /// 发送事件  初始化ui
        /// </summary>
        public void initUI()
        {
            init_wanjiaxinxi_1();
            // cbrs must be non-null, and rows are added in list order, which becomes the display
            // order.
            foreach (CrossBpRank cbr in cbrs)
            {
                Debug.Log("playerid:" + cbr.playerId + " " + cbr.name + ",rank:" + cbr.rank);
                init_wanjiaxinxi(cbr);
            }
            // Broadcast after all rows are built so listeners see the full list. The network
            // indicator is then hidden, which needs it to be active for Find to locate it.
            PlayMakerFSM.BroadcastEvent(EVENT_CALL_UI_INIT);

            GameObject.Find("huabu/wangluo_biaoshi").SetActive(false);
        }

        public void ui_call_backToDating()
        {
            Debug.Log("返回大厅事件");
            Singleton<ListenerManager>.Instance.PostEvent(eGameLogicEventType.ScenePreEnter, MapEnum.Dating);
        }

        /// <summary>
        /// 玩家自己的信息
        /// </summary>
        private void init_wanjiaxinxi_1(){
            GameObject prefab = GameObject.Find("zhandou_huabu/paohangbang_UI/mianban/wanjia_xinxi/wanjiaxinxi_1");
            // If the player's own row is not in the scene, this step is skipped without error.
            if (prefab != null)
            {
               PlayMakerFSM pm_cbr = prefab.GetComponent<PlayMakerFSM>();
			   FsmVariables vs = pm_cbr.FsmVariables;
			   if(vs == null)
			   {
			   	return;
			   }

               this.init_pm(vs,player_cbr);

               //执行完毕，发送主动事件
               pm_cbr.SetState("init");
            }
        }
        
        private void init_wanjiaxinxi(CrossBpRank cbr)
        {
            GameObject prefab = UnityEngine.Object.Instantiate(Resources.Load("crossrank/xiangmulan", typeof(GameObject)) as GameObject);

            GameObject contentGo = GameObject.Find("zhandou_huabu/paohangbang_UI/mianban/liebiao_wanjiamingci/Viewport/Content");

            prefab.transform.parent = contentGo.transform;
            //将gameobject名称改为账号id
            prefab.name = cbr.playerId+"";
            // Assigning transform.parent keeps world scale, so the local scale is reset to 1 to
            // undo any scaling of the parent canvas.
            prefab.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            PlayMakerFSM pm_cbr = prefab.GetComponent<PlayMakerFSM>();
			FsmVariables vs = pm_cbr.FsmVariables;
			if(vs == null)
			{
				return;
			}

            HutongGames.PlayMaker.FsmString f_player_id = (HutongGames.PlayMaker.FsmString)vs.GetVariable("player_id");
            f_player_id.Value = cbr.playerId+"";
            
            this.init_pm(vs, cbr);

            //执行完毕，发送主动事件
            pm_cbr.SetState("init");
        }

        /// <summary>
        /// 初始化fsm数据
        /// </summary>
        /// <param name="vs">fsm变量集合</param>
        /// <param name="cbr">排名数据</param>
        private void init_pm(FsmVariables vs, CrossBpRank cbr){
            // The FSM must declare string variables rank, name, aid and score; numeric fields are
            // written as text, e.g. rank 3 becomes "3".
            HutongGames.PlayMaker.FsmString rank = (HutongGames.PlayMaker.FsmString)vs.GetVariable("rank");
            HutongGames.PlayMaker.FsmString cname = (HutongGames.PlayMaker.FsmString)vs.GetVariable("name");
            HutongGames.PlayMaker.FsmString caid = (HutongGames.PlayMaker.FsmString)vs.GetVariable("aid");
            HutongGames.PlayMaker.FsmString cscore = (HutongGames.PlayMaker.FsmString)vs.GetVariable("score");
            rank.Value = cbr.rank+"";
            cname.Value = cbr.name;
            caid.Value = cbr.aid+"";
            cscore.Value = cbr.score+"";
        }


        private static string EVENT_CALL_UI_INIT = "chushihua";

    }
}
