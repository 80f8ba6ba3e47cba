/*
 * Receives RANK replies while the component is enabled and passes them to zhandouManager. The team
 * reply is split into the local player's team and the opponent's team with findPlayer and
 * findEnemy, the kapai lists are copied into team1 and team2, and initZhandouTwo then sets up the
 * scene. The battle-end reply, which answers zhandouManager's win or lose request, opens the
 * result UI only while Global.loadName is ZHANDOU.
 */
using UnityEngine;
using gprotocol.logic;
using ProtoBuf;
using gprotocol;
using game.login;
using game.player;
using HutongGames.PlayMaker;

namespace game.zhandou
{
    /// <summary>
    /// Result codes sent in ReqRankBattleEndMessage and message codes used with Modules.RANK.
    /// </summary>
    class zhandouDataPool
    {
        public static int BATTLE_WIN = 1;
        public static int BATTLE_LOSE = 0;
        public static int REQ_RANK_BATTLE_END = 10;
        public static int RES_RANK_SOILDET_TEAM = 501;
        public static int RES_RANK_BATTLE_END = 510;
    }

    class zhandouController : MonoBehaviour
    {

        void OnEnable()
        {
            UnityEngine.Debug.Log("zhandouController OnEnable");
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.RANK, (short)zhandouDataPool.RES_RANK_SOILDET_TEAM), CallBack_ProtoBuff_res_rank_st);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.RANK, (short)zhandouDataPool.RES_RANK_BATTLE_END), CallBack_ProtoBuff_res_rank_Battle_end);
        }

        void OnDisable()
        {
            UnityEngine.Debug.Log("zhandouController OnDisable");
            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.RANK, (short)zhandouDataPool.RES_RANK_SOILDET_TEAM), CallBack_ProtoBuff_res_rank_st);
            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.RANK, (short)zhandouDataPool.RES_RANK_BATTLE_END), CallBack_ProtoBuff_res_rank_Battle_end);
        }

        /// <summary>
        /// List.Find returns the first match or null, so a reply without a matching team leaves
        /// that field null and initZhandouTwo throws when it reads player_name. All four fields are
        /// set before initZhandouTwo because it reads each of them.
        /// </summary>
        void CallBack_ProtoBuff_res_rank_st(byte[] _msgData)
        {
            gprotocol.logic.ResRankTeamMessage msg = SocketManager.ProtoBuf_Deserialize<gprotocol.logic.ResRankTeamMessage>(_msgData);
            SoilderTeam player = msg.teamList.Find(findPlayer);
            zhandouManager.GetInstance().soilderTeams = player;
            zhandouManager.GetInstance().team1 = msg.kapais.ToArray();
            SoilderTeam enemy = msg.teamList.Find(findEnemy);
            zhandouManager.GetInstance().soilderTeams_enemy = enemy;
            zhandouManager.GetInstance().team2 = msg.kapais_enemy.ToArray();
            zhandouManager.GetInstance().initZhandouTwo();
        }
        /// <summary>
        /// 战斗中需要本周角的队伍
        /// </summary>
        public bool findPlayer(SoilderTeam st)
        {
            // True only when both player_id and serverId equal the local player's; a team with the
            // same player_id from another server does not match.
            if (st.player_id != PlayerManager.GetInstance().player.player_id)
            {
                return false;
            }
            if (st.serverId == PlayerManager.GetInstance().player.serverId)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 战斗中需要对手的队伍
        /// </summary>
        public bool findEnemy(SoilderTeam st)
        {
            // The exact negation of findPlayer: any difference in player_id or serverId marks the
            // team as the opponent's.
            if (st.player_id != PlayerManager.GetInstance().player.player_id)
            {
                return true;
            }
            if (st.serverId != PlayerManager.GetInstance().player.serverId)
            {
                return true;
            }
            return false;
        }

        void CallBack_ProtoBuff_res_rank_Battle_end(byte[] _msgData)
        {
            ResRankBattleEndMessage msg = SocketManager.ProtoBuf_Deserialize<ResRankBattleEndMessage>(_msgData);
            // Outside the ZHANDOU target the reply is dropped and no result UI opens.
            if (Global.GetInstance().loadName == scene.SceneDataPool.ZHANDOU)
            {
                zhandouManager.GetInstance().call_ui_battle_end(msg.code, msg.bonus_points, msg.money1);
            }
        }
    }
}
