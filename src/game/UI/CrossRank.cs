/*
 * Scene script for the CrossRank screen. On start it posts SceneEnter for the CrossRank map and
 * sends a ReqCrossBPRankMessage under module CROSS_RANK. Its UI callbacks hand the return to
 * Dating over to CrossRankManager. They also jump the zhezhao_huabu animation to its end, with
 * direction -1 or 1.
 */
using game.crossrank;
using game.login;
using ProtoBuf;
using UnityEngine;

namespace game.UI
{
    class CrossRank : MonoBehaviour
    {


        // Use this for initialization
        void Start()
        {
            Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.SceneEnter, gprotocol.MapEnum.CrossRank);
            gprotocol.ReqCrossBPRankMessage msg = new gprotocol.ReqCrossBPRankMessage();
            SocketManager.Instance.SendMsg(new eProtocalCommand(Modules.CROSS_RANK, (short)CrossRankDataPool.REQ_CrossRank_BP), msg);

        }


        //返回大厅
        public void ui_call_backToDating()
        {
            Singleton<CrossRankManager>.Instance.ui_call_backToDating();
        }


        //立刻结束开始战斗效果--战斗
        public void UI_CALL_close_zhezhao()
        {
            // GameObject.Find returns null for an absent or inactive object, so zhandou_huabu must
            // be active with a zhezhao_huabu child.
            GameObject go = GameObject.Find("zhandou_huabu");
            Transform go_zhezhao1 = go.transform.Find("zhezhao_huabu");
            playZhezhao(go_zhezhao1.gameObject, -1);
        }

        //执行开始战斗效果
        public void playZhezhao(GameObject go, int direction)
        {
            Animator anim = go.GetComponent<Animator>();
            anim.SetFloat("direction", direction);
            // Normalized time 1 on layer 0 places the state at its end instead of playing it from
            // the start.
            anim.Play("zhandoukaishi_zhezhao", 0, 1f);
        }


        //立刻开始开始战斗效果--战斗
        public void UI_CALL_open_zhezhao()
        {
            GameObject go = GameObject.Find("zhandou_huabu");
            Transform go_zhezhao1 = go.transform.Find("zhezhao_huabu");
            playZhezhao(go_zhezhao1.gameObject, 1);
        }

    }
}
