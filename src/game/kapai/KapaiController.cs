/*
 * Turns card-module network responses into game-logic events. While enabled, it listens for three
 * response codes from KapaiDataPool under Modules.KAPAI and removes those handlers on disable.
 * Each handler decodes the payload as a CS_KapaiList and posts it through ListenerManager under
 * its own event type; these are event types that KapaiListener registers for. Nothing is stored
 * here.
 */
using gprotocol;
using gprotocol.logic;
using UnityEngine;

namespace game.kapai {
    class KapaiController : MonoBehaviour {

        void OnEnable() {
            Debug.Log("KapaiController OnEnable");
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.KAPAI, KapaiDataPool.RES_SELECT_PLAYER_KAPAI_LIST), new Callback_NetMessage_Handle(CallBack_ProtoBuff_Select_Kapai_List));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.KAPAI, KapaiDataPool.RES_KAPAI_CARD_LIST), new Callback_NetMessage_Handle(CallBack_ProtoBuff_Get_Card_List));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.KAPAI, KapaiDataPool.RES_KAPAI_REMOVE), new Callback_NetMessage_Handle(CallBack_ProtoBuff_Select_Kapai_Remove));
        }

        void OnDisable() {
            Debug.Log("KapaiController OnDisable");
            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.KAPAI, KapaiDataPool.RES_SELECT_PLAYER_KAPAI_LIST), new Callback_NetMessage_Handle(CallBack_ProtoBuff_Select_Kapai_List));
            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.KAPAI, KapaiDataPool.RES_KAPAI_CARD_LIST), new Callback_NetMessage_Handle(CallBack_ProtoBuff_Get_Card_List));
            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.KAPAI, KapaiDataPool.RES_KAPAI_REMOVE), new Callback_NetMessage_Handle(CallBack_ProtoBuff_Select_Kapai_Remove));
        }

        /// <summary>
        /// All three payloads share one type; only the posted event differs. The select list maps
        /// to KapaiRespInfo, the full card list to KapaiGetCardListResp, and removal to
        /// KapaiRemoveInfo.
        /// </summary>
        void CallBack_ProtoBuff_Select_Kapai_List(byte[] _msgData) {
            CS_KapaiList _resMsg = SocketManager.ProtoBuf_Deserialize<CS_KapaiList>(_msgData);
            Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.KapaiRespInfo, _resMsg);
        }

        void CallBack_ProtoBuff_Get_Card_List(byte[] _msgData) {
            CS_KapaiList _resMsg = SocketManager.ProtoBuf_Deserialize<CS_KapaiList>(_msgData);
            Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.KapaiGetCardListResp, _resMsg);
        }

        void CallBack_ProtoBuff_Select_Kapai_Remove(byte[] _msgData) {
            CS_KapaiList _resMsg = SocketManager.ProtoBuf_Deserialize<CS_KapaiList>(_msgData);
            Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.KapaiRemoveInfo, _resMsg);
        }
    }
}
