/*
 * Turns card game-logic events into server requests and applies card responses to the
 * Global.d_kapai_infos cache, keyed by kapai_id as a string. registListener and unregistListener
 * add and remove the same seven handlers. Request handlers build a message from the event
 * parameter and send it with a KapaiDataPool request code. Response handlers cast the parameter to
 * CS_KapaiList and insert, overwrite or remove cache entries. When the active scene is "dating",
 * they post events so the lobby can update single cards. The full card list response ends by
 * posting SoilderTeamReqPlayerInfo.
 */
using ProtoBuf;
using gprotocol;
using System;
using System.Collections.Generic;
using UnityEngine;
using gprotocol.logic;
using System.Linq;
using game.UI;
using UnityEngine.SceneManagement;

namespace game.kapai {
    class KapaiListener : Singleton<KapaiListener> {

        public void registListener() {
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.KapaiGetCardList, new Callback_GameLogic_Handle(CallBack_Req_Card_List));
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.KapaiGetCardListResp, new Callback_GameLogic_Handle(CallBack_GetCarListRespEvent));
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.KapaiRespInfo, new Callback_GameLogic_Handle(CallBack_KapaiRespEvent));
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.KapaiNewInfo, new Callback_GameLogic_Handle(CallBack_KapainNewEvent));
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.KapaiUpdateInfo, new Callback_GameLogic_Handle(CallBack_KapaiUpdateEvent));
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.KapaiSellInfo, new Callback_GameLogic_Handle(CallBack_KapaiSellEvent));
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.KapaiRemoveInfo, new Callback_GameLogic_Handle(CallBack_KapaiRemoveEvent));
        }

        public void unregistListener() {
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.KapaiGetCardList, new Callback_GameLogic_Handle(CallBack_Req_Card_List));
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.KapaiGetCardListResp, new Callback_GameLogic_Handle(CallBack_GetCarListRespEvent));
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.KapaiRespInfo, new Callback_GameLogic_Handle(CallBack_KapaiRespEvent));
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.KapaiNewInfo, new Callback_GameLogic_Handle(CallBack_KapainNewEvent));
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.KapaiUpdateInfo, new Callback_GameLogic_Handle(CallBack_KapaiUpdateEvent));
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.KapaiSellInfo, new Callback_GameLogic_Handle(CallBack_KapaiSellEvent));
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.KapaiRemoveInfo, new Callback_GameLogic_Handle(CallBack_KapaiRemoveEvent));
        }

        /// <summary>
        /// Requests the full card list with an empty body; the answer returns as
        /// KapaiGetCardListResp.
        /// </summary>
        private void CallBack_Req_Card_List(object _eventParam) {
            SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.KAPAI, KapaiDataPool.REQ_GET_CARD_LIST), new cs_empty());
        }

        /// <summary>
        /// Inserts or overwrites every card without posting any lobby events. The soldier-team
        /// request is posted only after every card is cached.
        /// </summary>
        private void CallBack_GetCarListRespEvent(object _eventParam) {
            Debug.Log("CallBack_GetCarListRespEvent _eventParam=" + _eventParam);
            CS_KapaiList result = (CS_KapaiList)_eventParam;
            Debug.Log("收到卡牌数量：" + result.list.Count());
            foreach (CS_Kapai k in result.list) {
                Debug.Log("收到卡牌ID：" + k.kapai_id);
                if (Global.GetInstance().d_kapai_infos.ContainsKey(
                    k.kapai_id.ToString())) {
                    Global.GetInstance().d_kapai_infos[k.kapai_id.ToString()] = k;
                }else {
                    Global.GetInstance().d_kapai_infos.Add(k.kapai_id.ToString(),k);
                }
            }
            Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.SoilderTeamReqPlayerInfo, new cs_empty());
        }

        /// <summary>
        /// Inserts or overwrites each card. In the "dating" scene it posts DatingRefreshKapaiInfo
        /// for an id already cached and DatingAddKapaiInfo for a new one. If the same id appears
        /// twice in one list, the first copy adds and the second refreshes.
        /// </summary>
        private void CallBack_KapaiRespEvent(object _eventParam) {
            Debug.Log("CallBack_KapaiRespEvent _eventParam=" + _eventParam);
            CS_KapaiList result = (CS_KapaiList)_eventParam;
            Debug.Log("收到卡牌数量：" + result.list.Count());
            foreach(CS_Kapai k in result.list) {
                Debug.Log("收到卡牌ID：" + k.kapai_id);
                if (Global.GetInstance().d_kapai_infos.ContainsKey(
                    k.kapai_id.ToString())) {
                    Global.GetInstance().d_kapai_infos[k.kapai_id.ToString()] = k;
                    if(SceneManager.GetActiveScene().name == "dating") {
                        Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.DatingRefreshKapaiInfo, k.kapai_id.ToString());
                    }
                }
                else {
                    Global.GetInstance().d_kapai_infos.Add(k.kapai_id.ToString(),k);
                    if (SceneManager.GetActiveScene().name == "dating") {
                        Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.DatingAddKapaiInfo, k.kapai_id.ToString());
                    }
                }
            }
        }

        private void CallBack_KapaiRemoveEvent(object _eventParam) {
            Debug.Log("CallBack_KapaiRemoveEvent _eventParam=" + _eventParam);
            CS_KapaiList result = (CS_KapaiList)_eventParam;
            Debug.Log("收到删除卡牌数量：" + result.list.Count());
            // An empty list ends processing: it shows the "must keep one card" popup on
            // "dating_huabu" and changes nothing.
            if(result.list.Count() == 0) {
                string show_text = "必须留有一张卡牌";
                GameObject go = GameObject.Find("dating_huabu");

                Singleton<pop>.Instance.initRoutishi(go.transform, show_text);
                return;
            }
            foreach (CS_Kapai k in result.list) {
                Debug.Log("收到删除卡牌ID：" + k.kapai_id);
                if (Global.GetInstance().d_kapai_infos.ContainsKey(
                    k.kapai_id.ToString())) {
                    Global.GetInstance().d_kapai_infos.Remove(k.kapai_id.ToString());
                }
                // The destroy event is posted in the lobby even for an id that was not cached.
                if (SceneManager.GetActiveScene().name == "dating") {
                    Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.DatingDestroyKapaiInfo, k.kapai_id.ToString());
                }
            }
        }

        private void CallBack_KapainNewEvent(object _eventParam) {
            Debug.Log("CallBack_KapaiCreateEvent _eventParam=" + _eventParam);
            CS_Kapai_New n = new CS_Kapai_New();
            // The event parameter is the bingzhong id; dalei is derived as bingzhong - 1010, so
            // for example 1012 gives 2.
            n.bingzhong = (int)_eventParam;//卡牌dalei_id
            n.dalei = n.bingzhong - 1010;
            SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.KAPAI, KapaiDataPool.REQ_KAPAI_NEW), n);
        }

        private void CallBack_KapaiUpdateEvent(object _eventParam) {
            Debug.Log("CallBack_KapaiUpdateEvent _eventParam=" + _eventParam);
            // arr[0] is the main card id and arr[1] the part card id. Both are read from the cache
            // and sent in that order.
            int[] arr = (int[])_eventParam;
            CS_KapaiList n = new CS_KapaiList();

            CS_Kapai main = Global.GetInstance().d_kapai_infos[arr[0].ToString()];
            CS_Kapai part = Global.GetInstance().d_kapai_infos[arr[1].ToString()];
            n.list.Add(main);
            n.list.Add(part);
            SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.KAPAI, KapaiDataPool.REQ_KAPAI_UPDATE), n);
        }
        private void CallBack_KapaiSellEvent(object _eventParam) {
            Debug.Log("CallBack_KapaiSellEvent _eventParam=" + _eventParam);
            CS_Kapai_New n = new CS_Kapai_New();
            // Selling sends only the card's id, carried in a CS_Kapai_New.
            n.id = (int)_eventParam;
            SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.KAPAI, KapaiDataPool.REQ_KAPAI_SELL), n);
        }

    }
}
