/*
 * Keeps a connection status string for PlayMaker UI. After registListener subscribes it to six
 * MessageCenter connection events, each callback stores a fixed message in guiText and sets
 * textChanged. The next Update copies that message into changeText. UISet_FsmData then pushes
 * changeText into the StatusText variable of every FSM on a given object. UI_CALL_check_status
 * sets a message the same way when SocketManager reports no connection.
 */
using HutongGames.PlayMaker;
using ProtoBuf;
using UnityEngine;

namespace game.UI.Localization
{
    public class ServerStatusUI : SingletonMonoBehaviour<ServerStatusUI>
    {
        /// <summary>
        /// This is a public field, so a value saved in the Inspector replaces this default. It
        /// holds the text that UISet_FsmData pushes.
        /// </summary>
        public string changeText = "客户端断开连接";
        /// <summary>
        /// Handshake between the callbacks and Update. A callback writes guiText and then sets this
        /// flag, and Update copies the text over and clears the flag.
        /// </summary>
        private bool textChanged = false;
        private string guiText;

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            if (textChanged)
            {
                // The flag is cleared before copying. If two events arrive between frames, only
                // the later guiText is shown.
                textChanged = false;
                changeText = guiText;
            }
        }

        //注册监听
        public void registListener()
        {
            // The same method groups are passed to unregistListener, and delegates made from the
            // same method on the same instance compare equal. This lets each removal match its
            // earlier add.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.OnConnectInfo, CallBack_OnConnectInfo);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.ConnectSuc, CallBack_ConnectSuc);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.ConnectFail, CallBack_ConnectFail);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.ConnectTimeOut, CallBack_ConnectTimeOut);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.ConnectClientClose, CallBack_ConnectClientClose);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.ConnectServerClose, CallBack_ConnectServerClose);
        }

        //移除监听
        public void unregistListener()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.OnConnectInfo, CallBack_OnConnectInfo);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.ConnectSuc, CallBack_ConnectSuc);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.ConnectFail, CallBack_ConnectFail);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.ConnectTimeOut, CallBack_ConnectTimeOut);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.ConnectClientClose, CallBack_ConnectClientClose);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.ConnectServerClose, CallBack_ConnectServerClose);
        }

        //给GUI设置内容
        public void UISet_FsmData(UnityEngine.GameObject go)
        {
            // A null object, a null variable set, or an FSM without StatusText is skipped. A
            // StatusText of a non-string variable type makes the cast throw.
            if (go != null)
            {
                PlayMakerFSM[] fsms = go.GetComponents<PlayMakerFSM>();
                if (fsms != null)
                {
                    foreach (PlayMakerFSM fsm in fsms)
                    {
                        FsmVariables fvs = fsm.FsmVariables;
                        if (fvs != null)
                        {
                            FsmString param = (FsmString)fvs.GetVariable("StatusText");
                            if (param != null)
                            {
                                // This writes changeText, not guiText. Text from an event
                                // therefore appears here only after Update has run once since that
                                // event.
                                param.Value = changeText;
                            }
                        }
                    }
                }
            }
        }

        //给GUI设置check_status的时间
        public void UISet_FsmData_check_status_time(UnityEngine.GameObject go)
        {
            if (go != null)
            {
                PlayMakerFSM[] fsms = go.GetComponents<PlayMakerFSM>();
                if (fsms != null)
                {
                    foreach (PlayMakerFSM fsm in fsms)
                    {
                        FsmVariables fvs = fsm.FsmVariables;
                        if (fvs != null)
                        {
                            FsmFloat param = (FsmFloat)fvs.GetVariable("StatusTime");
                            if (param != null)
                            {
                                // CHECK_STATUS_TIME is an int (20) and is stored in the float
                                // variable as 20f.
                                param.Value = FSMEventDataPool.CHECK_STATUS_TIME;
                            }
                        }
                    }
                }
            }
        }

        public void UI_CALL_check_status()
        {
            // The text changes only when the socket is disconnected. While connected, the current
            // text is kept.
            if (!SocketManager.Instance.IsConnceted)
            {
                guiText = "重新连接";
                textChanged = true;

            }
        }

        //连接提示
        private void CallBack_OnConnectInfo(object _eventParam)
        {
            guiText = "连接中";
            UnityEngine.Debug.Log(guiText);
            textChanged = true;
        }

        //连接成功的回调
        private void CallBack_ConnectSuc(object _eventParam)
        {
            guiText = "连接成功";
            textChanged = true;
            UnityEngine.Debug.Log(guiText);
        }

        /// <summary>
        /// Like the other callbacks, this ignores _eventParam and only sets the message and the
        /// flag. Only some of them also log it.
        /// </summary>
        private void CallBack_ConnectFail(object _eventParam)
        {
            guiText = "连接失败";
            textChanged = true;
        }

        private void CallBack_ConnectTimeOut(object _eventParam)
        {
            guiText = "连接超时";
            textChanged = true;
        }

        private void CallBack_ConnectClientClose(object _eventParam)
        {
            guiText = "客户端断开连接";
            textChanged = true;
        }

        private void CallBack_ConnectServerClose(object _eventParam)
        {
            guiText = "服务端断开连接";
            textChanged = true;
            UnityEngine.Debug.Log(guiText);
        }


    }
}
