/*
 * Receives three fuben responses from the network while this component is enabled, decodes each
 * protobuf payload and hands the result to the FubenManager singleton, which updates the scene.
 * The list response stores the fuben list and then calls initUI. The team response splits the
 * teams by comparing each team's player_id with the local player's, copies both card lists, and
 * then calls initZhandouUI. The battle-end response forwards the result code and the bonus values
 * to the settlement UI.
 */
using gprotocol;
using gprotocol.logic;
using UnityEngine;

namespace game.fuben {
    class FubenController : MonoBehaviour {

        void OnEnable() {
            Debug.Log("FubenController OnEnable");
            // Each handler is keyed by module plus response code; the cast is needed because
            // FubenDataPool declares these codes as int.
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.FUBEN, (short)FubenDataPool.RES_SELECT_FUBEN_LIST), new Callback_NetMessage_Handle(CallBack_ProtoBuff_FUBEN_LIST));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.FUBEN, (short)FubenDataPool.RES_FUBEN_TEAM), new Callback_NetMessage_Handle(CallBack_ProtoBuff_FUBEN_TEAM));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.FUBEN, (short)FubenDataPool.RES_BATTLE_END), new Callback_NetMessage_Handle(CallBack_ProtoBuff_FUBEN_BATTLE_END));
        }

        void OnDisable() {
            Debug.Log("FubenController OnDisable");
            // Mirrors OnEnable one for one, so a disabled component stops receiving these three
            // responses.
            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.FUBEN, (short)FubenDataPool.RES_SELECT_FUBEN_LIST), new Callback_NetMessage_Handle(CallBack_ProtoBuff_FUBEN_LIST));
            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.FUBEN, (short)FubenDataPool.RES_FUBEN_TEAM), new Callback_NetMessage_Handle(CallBack_ProtoBuff_FUBEN_TEAM));
            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.FUBEN, (short)FubenDataPool.RES_BATTLE_END), new Callback_NetMessage_Handle(CallBack_ProtoBuff_FUBEN_BATTLE_END));
        }

        void CallBack_ProtoBuff_FUBEN_LIST(byte[] _msgData) {
            ResFubenListMessage _resMsg = SocketManager.ProtoBuf_Deserialize<ResFubenListMessage>(_msgData);
            Singleton<FubenManager>.Instance.fubens = _resMsg.fubens;
            Singleton<FubenManager>.Instance.initUI();
        }

        void CallBack_ProtoBuff_FUBEN_TEAM(byte[] _msgData) {
            ResFubenSoilderTeamMessage _resMsg = SocketManager.ProtoBuf_Deserialize<ResFubenSoilderTeamMessage>(_msgData);
            // Find takes the first team owned by the local player, or null if there is none; all
            // four fields are assigned before initZhandouUI, which reads every one of them.
            Singleton<FubenManager>.Instance.soilderTeams = _resMsg.rsts.Find(findPlayer);
            Singleton<FubenManager>.Instance.team1 = _resMsg.kapais.ToArray();
            Singleton<FubenManager>.Instance.soilderTeams_enemy = _resMsg.rsts.Find(findEnemy);
            Singleton<FubenManager>.Instance.team2 = _resMsg.kapais_enemy.ToArray();
            Singleton<FubenManager>.Instance.initZhandouUI();
        }

        public bool findPlayer(SoilderTeam st) {
            if (st.player_id == game.player.PlayerManager.GetInstance().player.player_id) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches any team not owned by the local player, so if there are several opponents only
        /// the first in the list becomes the enemy team.
        /// </summary>
        public bool findEnemy(SoilderTeam st) {
            if (st.player_id != game.player.PlayerManager.GetInstance().player.player_id) {
                return true;
            }
            return false;
        }

        void CallBack_ProtoBuff_FUBEN_BATTLE_END(byte[] _msgData) {
            ResBattleEndMessage _resMsg = SocketManager.ProtoBuf_Deserialize<ResBattleEndMessage>(_msgData);
            Singleton<FubenManager>.Instance.call_ui_battle_end(_resMsg.code, _resMsg.jiacheng_type, _resMsg.jiachengzhi);

        }
    }
}
