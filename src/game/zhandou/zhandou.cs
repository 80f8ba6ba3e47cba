/*
 * Battle scene component. On Start it posts a SceneEnter event with MapEnum.Zhandou. Its public
 * ui_call_ methods are invoked from the UI and forward each action unchanged to the zhandouManager
 * singleton.
 */
using game.zhandou;
using gprotocol;
using gprotocol.logic;
using UnityEngine;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using DG.Tweening;
using ProtoBuf;
using listener;
using game;

namespace game.zhandou
{
    public class zhandou : UnityEngine.MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {
            // Start runs once per component instance, so the scene-enter event is posted once each
            // time this object is created.
            Singleton<ListenerManager>.Instance.PostEvent(eGameLogicEventType.SceneEnter, MapEnum.Zhandou);
        }

        //UI调用事件 开始战斗
        public void ui_call_kaishizhandou()
        {
            zhandouManager.GetInstance().ui_call_kaishizhandou();
        }

        //UI调用事件 战斗胜利
        public void ui_call_shengli()
        {
            zhandouManager.GetInstance().ui_call_shengli();
        }

        //UI调用事件 战斗失败
        public void ui_call_shibai()
        {
            zhandouManager.GetInstance().ui_call_shibai();
        }

        //UI调用事件 返回大厅
        public void ui_call_backToDating()
        {
            zhandouManager.GetInstance().ui_call_backToDating();
        }
    }
}
