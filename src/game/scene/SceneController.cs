/*
 * Receives the server's scene replies and turns them into local scene events. The pre-enter reply
 * is routed by map id and result code: it either posts a SceneEnter event to ListenerManager or
 * shows a popup and calls openZhezhao. The enter reply is handled only for the login and lobby
 * maps. SceneDataPool holds the scene command ids, result codes and scene names that other classes
 * compare against Global.loadName.
 */
using gprotocol;
using ProtoBuf;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HutongGames.PlayMaker;
using game.UI;
using game.baoku;
using game.dating;
using game.fuben;

namespace game.scene
{
    class SceneController : MonoBehaviour
    {
        private static SceneController instance;
        public SceneController()
        {

        }

        /// <summary>
        /// Looks up the GameObject named "SceneController" on the first call, keeps it across scene
        /// loads and caches its component; that object must exist at that point.
        /// </summary>
        public static SceneController GetInstance()
        {
            if (instance == null)
            {
                instance = GameObject.Find(instanceName).GetComponent<SceneController>();
                GameObject.DontDestroyOnLoad(GameObject.Find(instanceName));
            }
            return instance;
        }
        private static readonly string instanceName = "SceneController";

        /// <summary>
        /// Handlers are registered here and removed with the same command and delegate in
        /// OnDisable.
        /// </summary>
        void OnEnable()
        {
            Debug.Log("SceneController OnEnable");
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.SCENE, SceneDataPool.RES_PRE_ENTER_SCENE), CallBack_ProtoBuff_Pre_Enter_Scene);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.SCENE, SceneDataPool.RES_ENTER_SCENE), CallBack_ProtoBuff_Enter_Scene);
        }

        void OnDisable()
        {
            Debug.Log("SceneController OnDisable");
            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.SCENE, SceneDataPool.RES_PRE_ENTER_SCENE), CallBack_ProtoBuff_Pre_Enter_Scene);
            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.SCENE, SceneDataPool.RES_ENTER_SCENE), CallBack_ProtoBuff_Enter_Scene);
        }

        /// <summary>
        /// 进入场景回调方法
        /// </summary>
        /// <param name="_msgData"></param>
        private void CallBack_ProtoBuff_Pre_Enter_Scene(byte[] _msgData)
        {
            // Explicit map ids are tested first and the Fuben_Zhandou range check comes after
            // them, so a matching id always takes its own branch. Any id left over, including
            // Fuben_Zhandou itself, is sent to the lobby.
            CS_SCENE message = SocketManager.ProtoBuf_Deserialize<CS_SCENE>(_msgData);
            Debug.Log("收到即将进入场景消息：" + message.mapId);
            if (message.mapId == (int)MapEnum.Zhandou) //即将进入场次战役
            {
                string msg = string.Empty;
                if (message.code == SceneDataPool.ENTER_SUCC) //验证通过
                {
                    // The battle event carries no payload, unlike the other branches, which pass
                    // the message along.
                    Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.SceneEnterZhandou, null);
                }
                else if (message.code == SceneDataPool.ENTER_FAIL) //验证无法通过
                {
                    msg = "未达到进入场景要求。先配置排行队伍";
                    Debug.Log("收到即将进入场景消息： " + msg);
                    // On refusal, the battle selection is reset and a popup is shown with the
                    // NO_TEAM text.
                    DatingManager.GetInstance().resetZhandou();
                    Singleton<pop>.Instance.initRoutishi(GameObject.Find("dating_huabu").transform, "NO_TEAM");
                    game.dating.dating.GetInstance().openZhezhao();
                }
            }
            else if (message.mapId == (int)MapEnum.Dating) //即将进入大厅
            {
                if (message.code == SceneDataPool.ENTER_SUCC) //验证通过
                {
                    Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.SceneEnterDating, message);
                }
                else if (message.code == SceneDataPool.ENTER_FAIL) //验证无法通过
                {
                    // A lobby refusal is only logged; no popup is shown.
                    string msg = "未达到进入场景要求";
                    Debug.Log("收到即将进入场景消息： " + msg);
                }
            }
            else if (message.mapId == (int)MapEnum.Baoku) //即将进入宝库
            {
                if (message.code == SceneDataPool.ENTER_SUCC) //验证通过
                {
                    Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.SceneEnterBaoku, message);
                }
                else if (message.code == SceneDataPool.ENTER_FAIL) //验证无法通过
                {
                    // Treasury refusals show the server's own message text.
                    string msg = message.msg;
                    Debug.Log("收到即将进入场景消息： " + msg);
                    Singleton<pop>.Instance.initRoutishi(GameObject.Find("dating_huabu").transform, msg);
                    game.dating.dating.GetInstance().openZhezhao();
                }
            }
            else if (message.mapId == (int)MapEnum.CrossRank) //即将进入CrossRank
            {
                if (message.code == SceneDataPool.ENTER_SUCC) //验证通过
                {
                    Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.SceneEnterCrossRank, message);
                }
                else if (message.code == SceneDataPool.ENTER_FAIL) //验证无法通过
                {
                    string msg = message.msg;
                    Debug.Log("收到即将进入场景消息： " + msg);
                    Singleton<pop>.Instance.initRoutishi(GameObject.Find("dating_huabu").transform, msg);
                    game.dating.dating.GetInstance().openZhezhao();
                }
            }
            else if (message.mapId == (int)MapEnum.Mall) //即将进入MallInterface
            {
                // Mall and stage-select entries are posted without checking message.code.
                Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.SceneEnterMall, message);
            }
            else if (message.mapId == (int)MapEnum.Fuben_Level) //即将进入scene FubenLevelInterface
            {
                Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.SceneEnterFubenlevel, message);
            }
            else if (message.mapId > (int)MapEnum.Fuben_Zhandou) //即将进入副本关卡战斗场景
            {
                if (message.code == SceneDataPool.ENTER_SUCC) //验证通过
                {
                    Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.SceneEnterFubenzhandou, message);
                }
                else if (message.code == SceneDataPool.ENTER_FAIL) //验证无法通过
                {
                    string msg = "未达到进入场景要求";
                    Debug.Log("收到即将进入场景消息： " + msg);
                    // The popup shows the server's message, replacing the fixed text used for the
                    // log line above, and it opens over the shop canvas shangcheng_huabu.
                    msg = message.msg;
                    Singleton<pop>.Instance.initRoutishi(GameObject.Find("shangcheng_huabu").transform, msg);
                    Singleton<FubenManager>.Instance.openZhezhao();
                }
            }
            else
            {
                Singleton<listener.ListenerManager>.Instance.PostEvent(
                    eGameLogicEventType.SceneEnterDating,
                    message);
            }
        }

        /// <summary>
        /// 进入场景回调方法
        /// </summary>
        /// <param name="_msgData"></param>
        private void CallBack_ProtoBuff_Enter_Scene(byte[] _msgData)
        {
            // Only Login and Dating are handled; replies for any other map are ignored.
            CS_SCENE message = SocketManager.ProtoBuf_Deserialize<CS_SCENE>(_msgData);
            Debug.Log("收到进入场景消息：" + message.mapId);
            if (message.mapId == (int)MapEnum.Login)
            {
                Singleton<listener.ListenerManager>.Instance.PostEvent(
                    eGameLogicEventType.SceneEnterDating,
                    message);
            }
            else if (message.mapId == (int)MapEnum.Dating)
            {
                // The lobby display is built only once this enter reply arrives.
                DatingManager.GetInstance().call_ui_dating_init();
            }
        }
    }


    /// <summary>
    /// Command ids for the SCENE module (requests 1 and 2, replies 501 and 502) and the result
    /// codes checked by SceneController.
    /// </summary>
    class SceneDataPool
    {
        /// <summary>
        /// 进入场景
        /// </summary>
        public static short REQ_ENTER_SCENE = 1;

        /// <summary>
        /// 准备进入场景
        /// </summary>
        public static short REQ_PRE_ENTER_SCENE = 2;

        /// <summary>
        /// 进入场景
        /// </summary>
        public static short RES_ENTER_SCENE = 501;

        /// <summary>
        /// 准备进入场景
        /// </summary>
        public static short RES_PRE_ENTER_SCENE = 502;
        
        /// <summary>
        /// 进入成功
        /// </summary>
        public static short ENTER_SUCC = 1;

        /// <summary>
        /// 进入失败
        /// </summary>
        public static short ENTER_FAIL = 0;
        
        /// <summary>
        /// Scene names compared with Global.loadName: PlayerManager checks DATING and
        /// PlayerController checks BAOKU.
        /// </summary>
        public static string DATING = "dating";

        public static string ZHANDOU = "zhandou";

        public static string BAOKU = "jinku_zhandou";

        public static string CROSSRANK = "paihangbang";

        public static string MALL = "shangcheng";

        public static string FUBEN_LEVEL = "fuben_guanka";

        public static string FUBEN_ZHANDOU = "fuben_zhandou";
    }
}
