/*
 * Drives sign-in as a chain of events. After ConnectSuc, OnPlayerLoaded reads the saved account
 * file and either requests a new id or posts LoginReqInfo, which sends CS_LOGINSERVER. The
 * RES_LOGIN reply is decoded and reposted as LoginRespInfo, then split into success, which asks
 * for the card list, or failure, which shows the tips and posts ReLoginReqInfo. registListener
 * must run before the connection succeeds, since MessageCenter drops an event with no listener.
 * Handlers sit on MessageCenter; follow-up events go through ListenerManager.
 */
using System.IO;
using game.crossrank;
using gprotocol;
using UnityEngine;

namespace game.login
{
    /// <summary>
    /// 登录流程: 连接成功后读取本地账号id, 没有则向服务器申请, 有则登录
    /// </summary>
    class LoginListener : Singleton<LoginListener>
    {
        /// <summary>
        /// unregistListener removes the same method groups; delegates to one method on one instance
        /// compare equal, so each removal matches its registration.
        /// </summary>
        public void registListener()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.ConnectSuc, CallBack_ConnectSuc);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.LoginReqInfo, CallBack_LoginReq);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.LoginRespInfo, CallBack_LoginResp);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.LoginRespInfo_SUCC, CallBack_LoginSucc);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.LoginRespInfo_FAIL, CallBack_LoginFail);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.ReLoginReqInfo, CallBack_ReLoginReq);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.LOGIN, (short)LoginDataPool.RES_LOGIN), CallBack_ProtoBuff_LoginResp);
        }

        public void unregistListener()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.ConnectSuc, CallBack_ConnectSuc);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.LoginReqInfo, CallBack_LoginReq);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.LoginRespInfo, CallBack_LoginResp);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.LoginRespInfo_SUCC, CallBack_LoginSucc);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.LoginRespInfo_FAIL, CallBack_LoginFail);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.ReLoginReqInfo, CallBack_ReLoginReq);
            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.LOGIN, (short)LoginDataPool.RES_LOGIN), CallBack_ProtoBuff_LoginResp);
        }

        private string playerPath()
        {
            return Application.persistentDataPath + "/" + ConfigDataManager.PLAYER;
        }

        //连接成功: 读取本地保存的账号id
        private void CallBack_ConnectSuc(object _eventParam)
        {
            // StartCoroutine needs a MonoBehaviour, so the load runs on MessageCenter's object,
            // with OnPlayerLoaded as its callback.
            SingletonMonoBehaviour<MessageCenter>.Instance.StartCoroutine(ConfigDataManager.GetInstance().wwwLoad("file://" + playerPath(), OnPlayerLoaded));
        }

        private void OnPlayerLoaded(byte[] bytes)
        {
            // Cleared first, so only an id set while reading the file counts; a null or empty
            // result leads to ReqUUID.
            Global.GetInstance().player_id = 0;
            if (bytes != null && bytes.Length > 0)
            {
                ConfigDataManager.GetInstance().readByte(bytes);
            }
            if (Global.GetInstance().player_id == 0)
            {
                ReqUUID();
            }
            else
            {
                Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.LoginReqInfo);
            }
        }

        //向服务器申请账号id, 返回由 CrossRankController 处理
        private void ReqUUID()
        {
            ReqCrossUUIDMessage message = new ReqCrossUUIDMessage();
            // The platform is sent as the enum's integer value.
            message.platform = (int)Application.platform;
            message.code = SOpenUDID.UDID();
            SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.CROSS_RANK, (short)CrossRankDataPool.REQ_CrossRank_UUID), message);
        }

        private void CallBack_LoginReq(object _eventParam)
        {
            CS_LOGINSERVER message = new CS_LOGINSERVER();
            message.accountId = Global.GetInstance().player_id;
            // The request carries only the saved id; the password goes out empty.
            message.password = "";
            SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.LOGIN, (short)LoginDataPool.REQ_LOGIN), message);
        }

        private void CallBack_ProtoBuff_LoginResp(byte[] _msgData)
        {
            CS_LOGINRESP message = SocketManager.ProtoBuf_Deserialize<CS_LOGINRESP>(_msgData);
            // Only decodes here; the code check runs in CallBack_LoginResp when the event comes
            // back.
            Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.LoginRespInfo, message);
        }

        private void CallBack_LoginResp(object _eventParam)
        {
            CS_LOGINRESP message = (CS_LOGINRESP)_eventParam;
            // Any code other than LOGIN_SUCC (1), 0 included, is treated as a failure.
            if (message.code == LoginDataPool.LOGIN_SUCC)
            {
                Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.LoginRespInfo_SUCC, message);
            }
            else
            {
                Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.LoginRespInfo_FAIL, message);
            }
        }

        //登录成功: 请求卡牌列表, 之后经队伍信息进入大厅
        private void CallBack_LoginSucc(object _eventParam)
        {
            Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.KapaiGetCardList);
        }

        private void CallBack_LoginFail(object _eventParam)
        {
            CS_LOGINRESP message = (CS_LOGINRESP)_eventParam;
            Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.NoticeInfo, message.tips);
            // Every failure leads to a retry with a newly requested id rather than the one just
            // rejected.
            Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.ReLoginReqInfo);
        }

        //重新登录: 丢弃本地账号id, 申请新的
        private void CallBack_ReLoginReq(object _eventParam)
        {
            // File.Delete does not throw when the file is absent, so a retry before anything was
            // saved still goes on.
            File.Delete(playerPath());
            Global.GetInstance().player_id = 0;
            ReqUUID();
        }
    }
}
