/*
 * Central start-up and shut-down point for game listeners and a thin wrapper for posting game
 * events. registListener loads all config data first, then has ServerStatusUI, LoginListener,
 * SceneListener, KapaiListener, DatingListener and SoilderTeamListener subscribe, and finally adds
 * its own notice handler and heartbeat observer. unregistListener undoes the same subscriptions
 * without touching config. Other code posts events through PostEvent, which forwards to
 * MessageCenter.
 */
using game.dating;
using game.kapai;
using game.login;
using game.heartBeat;
using game.scene;
using game.team;
using game.UI.Localization;
using gprotocol;
using gprotocol.logic;
using ProtoBuf;
using UnityEngine;
using UnityEngine.UI;

namespace listener
{
    class ListenerManager : Singleton<ListenerManager>
    {
        public void registListener()
        {
            ConfigDataManager.GetInstance().loadAllConfig();
            SingletonMonoBehaviour<ServerStatusUI>.Instance.registListener();
            Singleton<LoginListener>.Instance.registListener();
            Singleton<SceneListener>.Instance.registListener();
            Singleton<KapaiListener>.Instance.registListener();
            Singleton<DatingListener>.Instance.registListener();
            Singleton<SoilderTeamListener>.Instance.registListener();
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.NoticeInfo, CallBack_PoseEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.Base, HeartBeatDataPool.RES_HEATTBEAT), CallBack_HeartBeatEvent);
        }

        public void unregistListener()
        {
            SingletonMonoBehaviour<ServerStatusUI>.Instance.unregistListener();
            Singleton<LoginListener>.Instance.unregistListener();
            Singleton<SceneListener>.Instance.unregistListener();
            Singleton<KapaiListener>.Instance.unregistListener();
            Singleton<DatingListener>.Instance.unregistListener();
            Singleton<SoilderTeamListener>.Instance.unregistListener();
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.NoticeInfo, CallBack_PoseEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.Base, HeartBeatDataPool.RES_HEATTBEAT), CallBack_HeartBeatEvent);
        }

        /// <summary>
        /// data defaults to null; handlers that cast their parameter, such as SceneListener's map
        /// handlers, need the right boxed type.
        /// </summary>
        public void PostEvent(eGameLogicEventType _eventType, object data = null)
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(_eventType, data);
        }

        /// <summary>
        /// The parameter must be a string; any other type throws InvalidCastException.
        /// </summary>
        void CallBack_PoseEvent(object _eventParam)
        {
            Debug.Log((string)_eventParam);
        }

        /// <summary>
        /// Answers each heartbeat reply by sending REQ_HEARTBEAT with a cs_empty whose id is 1, so
        /// once started the exchange continues for as long as the server replies.
        /// </summary>
        void CallBack_HeartBeatEvent(byte[] _msgData)
        {
            Debug.Log("CallBack_HeartBeatEvent 监测心跳包");
            cs_empty cs = new cs_empty();
            cs.id = 1;
            SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.Base, HeartBeatDataPool.REQ_HEARTBEAT), cs);
        }
    }
}
