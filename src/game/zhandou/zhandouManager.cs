/*
 * Holds the current RANK match's teams and drives the PlayMaker UI. zhandouController fills
 * soilderTeams, soilderTeams_enemy, team1 and team2 and then calls initZhandouTwo, which places
 * kapai on named scene objects, writes both player names into FSM variables and broadcasts the
 * init event. The ui_call methods are entry points for the UI: win or lose sends
 * ReqRankBattleEndMessage, whose reply comes back through zhandouController into
 * call_ui_battle_end, and the back method posts SceneEnterDating.
 */
using UnityEngine;
using gprotocol.logic;
using HutongGames.PlayMaker;
using listener;
using gprotocol;

namespace game.zhandou
{
    class zhandouManager
    {
        /// <summary>
        /// PlayMaker event names broadcast to every FSM; they must match the event names defined in
        /// those FSMs.
        /// </summary>
        private static string EVENT_CALL_UI_INIT = "chushihua";
        private static string EVENT_CALL_UI_OPEN_JIESUAN = "jiesuan_tanchu";
        private static zhandouManager instance;
        public SoilderTeam soilderTeams;
        public SoilderTeam soilderTeams_enemy;
        /// <summary>
        /// Up to five entries per side; index i goes to the scene object numbered i + 1.
        /// </summary>
        public CS_Kapai[] team1 = new CS_Kapai[5];
        public CS_Kapai[] team2 = new CS_Kapai[5];

        public static zhandouManager GetInstance()
        {
            if (instance == null)
                instance = new zhandouManager();
            return instance;
        }

        public void initZhandouTwo()
        {
            int team1_count = team1.Length;
            int team2_count = team2.Length;
            // Always visits five positions; the i < count check covers arrays shorter than five,
            // and null or kapai_id 0 entries leave the object untouched. Example: team1[2] fills
            // wanjia1_jiaose3.
            for (int i = 0; i < 5; i++)
            {
                GameObject soilder4Init1 = GameObject.Find("wanjia1_jiaose" + (i + 1));
                if (i < team1_count && team1[i] != null && team1[i].kapai_id > 0)
                {
                    UnityEngine.Debug.Log("id:" + team1[i].id);
                    SoilderManager.GetInstance().setSoilderForReal(soilder4Init1, team1[i].kapai_id, team1[i]);
                }
            }
            for (int i = 0; i < 5; i++)
            {
                GameObject soilder4Init2 = GameObject.Find("wanjia2_jiaose" + (i + 1));
                if (i < team2_count && team2[i] != null && team2[i].kapai_id > 0)
                {
                    SoilderManager.GetInstance().setSoilderForReal(soilder4Init2, team2[i].kapai_id, team2[i]);
                }
            }
            // Needs an object named youxi_chushihua with a PlayMakerFSM holding string variables
            // wanjjia1_mingzi and wanjjia2_mingzi; the casts fail if those variables are another
            // type.
            GameObject changjingobj = GameObject.Find("youxi_chushihua");
            PlayMakerFSM playmakerfsm = changjingobj.GetComponent<PlayMakerFSM>();
            FsmVariables fsmVariables = playmakerfsm.FsmVariables;
            FsmString wanjia1_mingzi = (FsmString)fsmVariables.GetVariable("wanjjia1_mingzi");
            wanjia1_mingzi.Value = soilderTeams.player_name;
            FsmString wanjia2_mingzi = (FsmString)fsmVariables.GetVariable("wanjjia2_mingzi");
            // Names with the ai_ or test_ prefix, or starting with 心魔, are not shown as stored:
            // the rest of the name (empty for 心魔) is added to the pool of a 5-character random
            // name. Example: "ai_bob" gives five characters drawn from "bob" plus a-z and A-Z. Any
            // other name is shown unchanged.
            string enemyName = soilderTeams_enemy.player_name;
            string trimName = null;
            if (enemyName.StartsWith("ai_"))
            {
                trimName = enemyName.Substring(3);
            }
            if (enemyName.StartsWith("test_"))
            {
                trimName = enemyName.Substring(5);
            }
            if(enemyName.StartsWith("心魔"))
            {
                trimName = "心魔";
            }
            if (trimName != null)
            {
                if (trimName.Equals("心魔"))
                {
                    trimName = string.Empty;
                }
                trimName = GetRandomString(5, false, true, true, false, trimName);
            }
            else
            {
                trimName = enemyName;
            }
            wanjia2_mingzi.Value = trimName;
            // Broadcast after both names are written, so FSMs reacting to it see the final values.
            PlayMakerFSM.BroadcastEvent(EVENT_CALL_UI_INIT);
        }
        /// <summary>
        /// 随机生成字符串
        /// </summary>
        public static string GetRandomString(int length, bool useNum, bool useLow, bool useUpp, bool useSpe, string custom)
        {
            // Seeds System.Random from four bytes of RNGCryptoServiceProvider output, so calls in
            // quick succession do not share a time-based seed.
            byte[] b = new byte[4];
            new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(b);
            System.Random r = new System.Random(System.BitConverter.ToInt32(b, 0));
            // The pool is custom followed by each enabled set with duplicates kept, so a character
            // in custom that is also in an enabled set is drawn more often. With length 0 the
            // result is null, and an empty pool throws.
            string s = null, str = custom;
            if (useNum == true) { str += "0123456789"; }
            if (useLow == true) { str += "abcdefghijklmnopqrstuvwxyz"; }
            if (useUpp == true) { str += "ABCDEFGHIJKLMNOPQRSTUVWXYZ"; }
            if (useSpe == true) { str += "!\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~"; }
            for (int i = 0; i < length; i++)
            {
                // The upper bound of r.Next is exclusive, so each pick is a valid index into str.
                s += str.Substring(r.Next(0, str.Length), 1);
            }
            return s;
        }
        /// <summary>
        /// 战斗开始事件
        /// </summary>
        public void ui_call_kaishizhandou()
        {
            Debug.Log("开始战斗事件");
        }
        /// <summary>
        /// 战斗胜利事件
        /// </summary>
        public void ui_call_shengli()
        {
            Debug.Log("战斗胜利事件");
            ReqRankBattleEndMessage data = new ReqRankBattleEndMessage();
            // The server's RES_RANK_BATTLE_END reply to this request is what opens the result
            // panel.
            data.code = zhandouDataPool.BATTLE_WIN;
            SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.RANK, (short)zhandouDataPool.REQ_RANK_BATTLE_END), data);
        }
        /// <summary>
        /// 战斗失败事件
        /// </summary>
        public void ui_call_shibai()
        {
            Debug.Log("战斗失败事件");
            ReqRankBattleEndMessage data = new ReqRankBattleEndMessage();
            // Same request as the win path, with code BATTLE_LOSE.
            data.code = zhandouDataPool.BATTLE_LOSE;
            SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.RANK, (short)zhandouDataPool.REQ_RANK_BATTLE_END), data);
        }
        /// <summary>
        /// 战斗返回大厅事件
        /// </summary>
        public void ui_call_backToDating()
        {
            Debug.Log("战斗返回大厅事件");
            gprotocol.CS_SCENE data = new gprotocol.CS_SCENE();
            Singleton<ListenerManager>.Instance.PostEvent(eGameLogicEventType.SceneEnterDating, data);
        }

        /// <summary>
        /// Prefixes both amounts with + on a win and - otherwise, e.g. a loss with jifen 20 and
        /// jinbi 100 shows "-20" and "-100". Needs zhandou_huabu/jiesuan_UI in the scene with a
        /// PlayMakerFSM; the panel opens through the broadcast after both texts are set.
        /// </summary>
        public void call_ui_battle_end(int code, int jifen, int jinbi)
        {
            string symbol = code == zhandouDataPool.BATTLE_WIN ? "+" : "-";
            GameObject uiObj = GameObject.Find("zhandou_huabu/jiesuan_UI");
            PlayMakerFSM playmakerfsm = uiObj.GetComponent<PlayMakerFSM>();
            FsmVariables fsmVariables = playmakerfsm.FsmVariables;

            FsmString jifenWenzi = (FsmString)fsmVariables.GetVariable("jifenwenzi_jieguo");
            jifenWenzi.Value = symbol + jifen;
            FsmString jinbiWenzi = (FsmString)fsmVariables.GetVariable("jinbiwenzi_jieguo");
            jinbiWenzi.Value = symbol + jinbi;
            PlayMakerFSM.BroadcastEvent(EVENT_CALL_UI_OPEN_JIESUAN);
        }

    }
}
