/*
 * Turns team-related game events into server requests and Dating-side updates. registListener and
 * unregistListener add and remove the same five event handlers. A team-list request sends an empty
 * message, and an update request serialises one team's kapai from DatingManager into a
 * comma-separated id string sent with that team's team_id. A join event parses an
 * underscore-separated string and passes the numbers to DatingManager; the quick-battle and create
 * handlers do nothing.
 */
using UnityEngine;
using game.kapai;
using ProtoBuf;
using gprotocol.logic;

namespace game.team
{
    class SoilderTeamListener : Singleton<SoilderTeamListener>
    {
        public void registListener()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.SoilderTeamReqPlayerInfo, CallBack_Req_playerTeam);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.SoilderTeamReqUpdateInfo, CallBack_Req_update);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.SoilderTeamReqQuickBattleInfo, CallBack_Req_quickBattle);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.SoilderTeamJoinTeamInfo, CallBack_join_team);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.SoilderTeamCreateInfo, CallBack_create_team);
        }

        public void unregistListener()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.SoilderTeamReqPlayerInfo, CallBack_Req_playerTeam);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.SoilderTeamReqUpdateInfo, CallBack_Req_update);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.SoilderTeamReqQuickBattleInfo, CallBack_Req_quickBattle);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.SoilderTeamJoinTeamInfo, CallBack_join_team);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.SoilderTeamCreateInfo, CallBack_create_team);
        }

        void CallBack_Req_playerTeam(object _eventParam)
        {
            SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.SOILDER_TEAM, (short)SoilderTeamDataPool.REQ_PLAYER_TEAM_LIST), new gprotocol.cs_empty());
        }

        /// <summary>
        /// The parameter is a 1-based team index: it goes unchanged to DatingManager.getTeam and is
        /// mapped to a team_id through ids[teamIndex - 1]. Empty slots are written as 0 and a comma
        /// follows each of the first four entries. Example: kapai ids 101, empty, 203, empty, empty
        /// give "101,0,203,0,0".
        /// </summary>
        void CallBack_Req_update(object _eventParam)
        {
            Debug.Log("CallBack_Req_update _eventParam=" + _eventParam);
            int teamIndex = (int)_eventParam;
            gprotocol.logic.CS_Kapai[] kapais = DatingManager.GetInstance().getTeam(teamIndex);
            string kapaiStr = string.Empty;
            int i = 0;
            foreach (gprotocol.logic.CS_Kapai kapai in kapais)
            {
                if (kapai == null)
                    kapaiStr += "0";
                else
                    kapaiStr += kapai.kapai_id;
                if (i < 4)
                    kapaiStr += ",";
                i++;
            }
            Debug.Log("str=" + kapaiStr);
            int team_id = SoilderTeamManager.GetInstance().ids[teamIndex - 1];
            gprotocol.logic.SoilderTeam st = new SoilderTeam();
            st.team_id = team_id;
            st.soilderIds = kapaiStr;
            SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.SOILDER_TEAM, (short)SoilderTeamDataPool.REQ_UPDATE_TEAM), st);
        }

        void CallBack_Req_quickBattle(object _eventParam)
        {

        }

        /// <summary>
        /// Expects a string of the form id_pos_index, e.g. "7_2_1" becomes inInfoIndex(7, 2, 1). A
        /// non-string parameter fails the cast, fewer than three parts throws
        /// IndexOutOfRangeException, and a non-numeric part makes int.Parse throw FormatException.
        /// </summary>
        void CallBack_join_team(object _eventParam)
        {
            Debug.Log("CallBack_join_team _eventParam=" + _eventParam);
            string[] param = ((string)_eventParam).Split('_');
            string id = param[0];
            string pos = param[1];
            string index = param[2];
            DatingManager.GetInstance().inInfoIndex(int.Parse(id), int.Parse(pos), int.Parse(index));
        }

        void CallBack_create_team(object _eventParam)
        {

        }
    }
}
