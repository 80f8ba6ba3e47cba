/*
 * Turns scene events from MessageCenter into either server requests or local scene switches.
 * registListener and unregistListener attach and detach the same nine event and handler pairs, so
 * they are meant to be used as a pair. The pre-enter and enter handlers send a CS_SCENE carrying
 * the map id to the server. Every other handler writes a SceneDataPool target into Global.loadName
 * and then loads the scene named LoadingScene, leaving the target in loadName for code that reads
 * it afterwards.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

namespace game.scene
{
    /// <summary>
    /// Held as a Singleton; ListenerManager calls registListener and unregistListener on it.
    /// </summary>
    class SceneListener : Singleton<SceneListener>
    {
        /// <summary>
        /// Each AddEventListener here has a counterpart in unregistListener with the same event
        /// type and handler, so adding a scene event means editing both lists.
        /// </summary>
        public void registListener()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.ScenePreEnter, CallBack_ReqEnterEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.SceneEnter, CallBack_EnterEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.SceneEnterDating, CallBack_EnterDatingEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.SceneEnterZhandou, CallBack_EnterZhandouEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.SceneEnterBaoku, CallBack_EnterBaokuEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.SceneEnterCrossRank, CallBack_EnterCrossRankEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.SceneEnterMall, CallBack_EnterMallEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.SceneEnterFubenlevel, CallBack_EnterFubenlevelEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.SceneEnterFubenzhandou, CallBack_EnterFubenzhandouEvent);
        }

        /// <summary>
        /// Removes exactly the nine subscriptions made in registListener; keep both lists the same
        /// shape.
        /// </summary>
        public void unregistListener()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.ScenePreEnter, CallBack_ReqEnterEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.SceneEnter, CallBack_EnterEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.SceneEnterDating, CallBack_EnterDatingEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.SceneEnterZhandou, CallBack_EnterZhandouEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.SceneEnterBaoku, CallBack_EnterBaokuEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.SceneEnterCrossRank, CallBack_EnterCrossRankEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.SceneEnterMall, CallBack_EnterMallEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.SceneEnterFubenlevel, CallBack_EnterFubenlevelEvent);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.SceneEnterFubenzhandou, CallBack_EnterFubenzhandouEvent);
        }

        /// <summary>
        /// Asks the server for the pre-enter step of a map. The event parameter must be a boxed
        /// int: a null or non-int value makes the unboxing cast throw before anything is sent.
        /// Example: posting ScenePreEnter with 1002 sends CS_SCENE with mapId 1002 under command
        /// (SCENE, REQ_PRE_ENTER_SCENE).
        /// </summary>
        void CallBack_ReqEnterEvent(object _eventParam)
        {
            Debug.Log("CallBack_ReqEnterEvent _eventParam=" + _eventParam);
            gprotocol.CS_SCENE data = new gprotocol.CS_SCENE();
            data.mapId = (int)_eventParam;
            SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.SCENE, SceneDataPool.REQ_PRE_ENTER_SCENE), data);
        }

        /// <summary>
        /// Same as the pre-enter handler but sends REQ_ENTER_SCENE; the same int-only rule applies
        /// to the parameter.
        /// </summary>
        void CallBack_EnterEvent(object _eventParam)
        {
            Debug.Log("CallBack_EnterEvent _eventParam=" + _eventParam);
            gprotocol.CS_SCENE data = new gprotocol.CS_SCENE();
            data.mapId = (int)_eventParam;
            SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.SCENE, SceneDataPool.REQ_ENTER_SCENE), data);
        }
        #region Dating
        /// <summary>
        /// The parameter is ignored, so callers such as SoilderTeamController and zhandouManager
        /// can pass an empty CS_SCENE. loadName is set before LoadScene so the value is already in
        /// place when LoadingScene starts.
        /// </summary>
        void CallBack_EnterDatingEvent(object _eventParam)
        {
            Debug.Log("CallBack_EnterDatingEvent");
            Global.GetInstance().loadName = SceneDataPool.DATING;
            SceneManager.LoadScene("LoadingScene");
        }
        #endregion
        #region Zhandou
        /// <summary>
        /// Setting loadName to ZHANDOU matters beyond the scene switch: zhandouController only
        /// forwards the RANK battle-end reply while loadName equals ZHANDOU.
        /// </summary>
        void CallBack_EnterZhandouEvent(object _eventParam)
        {
            Debug.Log("CallBack_EnterZhandouEvent");
            Global.GetInstance().loadName = SceneDataPool.ZHANDOU;
            SceneManager.LoadScene("LoadingScene");
        }
        #endregion
        #region Baoku
        /// <summary>
        /// Follows the same pattern as the other scene-switch handlers below it: the parameter is
        /// ignored, the target goes into loadName, then LoadingScene is loaded.
        /// </summary>
        void CallBack_EnterBaokuEvent(object _eventParam)
        {
            Debug.Log("CallBack_EnterBaokuEvent");
            Global.GetInstance().loadName = SceneDataPool.BAOKU;
            SceneManager.LoadScene("LoadingScene");
        }
        #endregion
        #region CrossRank
        void CallBack_EnterCrossRankEvent(object _eventParam)
        {
            Debug.Log("CallBack_EnterCrossRankEvent");
            Global.GetInstance().loadName = SceneDataPool.CROSSRANK;
            SceneManager.LoadScene("LoadingScene");
        }
        #endregion
        #region Mall
        void CallBack_EnterMallEvent(object _eventParam)
        {
            Debug.Log("CallBack_EnterMallEvent");
            Global.GetInstance().loadName = SceneDataPool.MALL;
            SceneManager.LoadScene("LoadingScene");
        }
        #endregion

        #region EnterFubenlevel
        void CallBack_EnterFubenlevelEvent(object _eventParam)
        {
            Debug.Log("CallBack_EnterFubenlevelEvent");
            Global.GetInstance().loadName = SceneDataPool.FUBEN_LEVEL;
            SceneManager.LoadScene("LoadingScene");
        }
        #endregion

        #region Fubenzhandou
        void CallBack_EnterFubenzhandouEvent(object _eventParam)
        {
            Debug.Log("CallBack_EnterFubenzhandouEvent");
            Global.GetInstance().loadName = SceneDataPool.FUBEN_ZHANDOU;
            SceneManager.LoadScene("LoadingScene");
        }
        #endregion
    }
}
