/*
 * Handles the server's team replies while the component is enabled, copying team data into
 * SoilderTeamManager and then refreshing the Dating kapai slots. Observers are added in OnEnable
 * and removed in OnDisable, so replies arriving while the component is disabled are not handled
 * here. A full team list also posts SceneEnterDating, which switches scenes through SceneListener.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using game.kapai;
using ProtoBuf;
using gprotocol.logic;
using game.login;
using listener;

namespace game.team
{
    class SoilderTeamController : MonoBehaviour
    {
        void OnEnable()
        {
            Debug.Log("SoilderTeamController OnEnable");
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.SOILDER_TEAM, (short)SoilderTeamDataPool.RES_PLAYER_TEAM_LIST), CallBack_ProtoBuff_player_team_List);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.SOILDER_TEAM, (short)SoilderTeamDataPool.RES_UPDATE_TEAM), CallBack_ProtoBuff_update_team);
        }

        void OnDisable()
        {
            Debug.Log("SoilderTeamController OnDisable");
            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.SOILDER_TEAM, (short)SoilderTeamDataPool.RES_PLAYER_TEAM_LIST), CallBack_ProtoBuff_player_team_List);
            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.SOILDER_TEAM, (short)SoilderTeamDataPool.RES_UPDATE_TEAM), CallBack_ProtoBuff_update_team);
        }

        /// <summary>
        /// Stores each team by team_id and records its position in ids in arrival order, first team
        /// at 0, then refreshes slots 0 through 2. refreshDatingTeam reads ids[0] to ids[2], so the
        /// list needs at least three teams or the lookup throws.
        /// </summary>
        void CallBack_ProtoBuff_player_team_List(byte[] _msgData)
        {
            gprotocol.logic.ResPlayerTeamMessage msg = SocketManager.ProtoBuf_Deserialize<gprotocol.logic.ResPlayerTeamMessage>(_msgData);
            int i = 0;
            foreach (gprotocol.logic.SoilderTeam st in msg.teamList)
            {
                SoilderTeamManager.GetInstance().soilderTeams[st.team_id] = st;
                SoilderTeamManager.GetInstance().ids[i++] = st.team_id;
            }
            SoilderTeamManager.GetInstance().refreshDatingTeam(0, 3);
            Singleton<ListenerManager>.Instance.PostEvent(eGameLogicEventType.SceneEnterDating, new gprotocol.CS_SCENE());
        }

        /// <summary>
        /// Replaces one team and refreshes only its slot. The slot is found by scanning ids 0 to 2;
        /// if the team_id is not among them, index stays 0 and slot 0 is refreshed. Example: ids
        /// {0:11, 1:12, 2:13} and team_id 13 give index 2 and refreshDatingTeam(2, 3).
        /// </summary>
        void CallBack_ProtoBuff_update_team(byte[] _msgData)
        {
            gprotocol.logic.SoilderTeam st = SocketManager.ProtoBuf_Deserialize<gprotocol.logic.SoilderTeam>(_msgData);
            SoilderTeamManager.GetInstance().soilderTeams[st.team_id] = st;
            int index = 0;
            for (int i = 0; i < 3; i++)
            {
                if (SoilderTeamManager.GetInstance().ids[i] == st.team_id)
                {
                    index = i;
                    break;
                }
            }
            SoilderTeamManager.GetInstance().refreshDatingTeam(index, index + 1);
        }

    }
}
