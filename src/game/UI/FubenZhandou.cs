/*
 * Scene script for the Fuben_Zhandou map. On start it posts SceneEnter. The win and lose callbacks
 * each send a ReqRankBattleEndMessage under module FUBEN. The lobby callback posts ScenePreEnter
 * for Dating.
 */
using game.login;
using ProtoBuf;
using UnityEngine;

namespace game.UI
{
    class FubenZhandou : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {
            Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.SceneEnter, gprotocol.MapEnum.Fuben_Zhandou);
        }

        public void ui_call_shengli()
        {
            Debug.Log("战斗胜利事件");
            //发送协议
            gprotocol.logic.ReqRankBattleEndMessage msg = new gprotocol.logic.ReqRankBattleEndMessage();
            // The win and lose messages differ only in this code, BATTLE_WIN here and BATTLE_LOSE
            // below. Both go to the same FUBEN request code, REQ_BATTLE_END.
            msg.code = game.zhandou.zhandouDataPool.BATTLE_WIN;
            SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.FUBEN, (short)game.fuben.FubenDataPool.REQ_BATTLE_END), msg);
        }

        public void ui_call_shibai()
        {
            Debug.Log("战斗失败事件");
            //发送协议
            gprotocol.logic.ReqRankBattleEndMessage msg = new gprotocol.logic.ReqRankBattleEndMessage();
            msg.code = game.zhandou.zhandouDataPool.BATTLE_LOSE;
            SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.FUBEN, (short)game.fuben.FubenDataPool.REQ_BATTLE_END), msg);
        }

        //返回大厅
        public void ui_call_backToDating()
        {
            Debug.Log("返回大厅事件");
            Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.ScenePreEnter, gprotocol.MapEnum.Dating);
        }


    }
}
