/*
 * Scene script for Baoku. Start posts SceneEnter for Baoku, zeroes BaokuManager's coin and gem
 * reward totals, and starts a polling loop. The win, lose, lobby and box-destroy calls are
 * forwarded to BaokuManager. A win also sets flag_send_win, which makes the loop return to Dating
 * a few seconds later.
 */
using game.baoku;
using game.login;
using ProtoBuf;
using System.Collections;
using UnityEngine;

namespace game.baoku
{
    public class Baoku : MonoBehaviour
    {
        /// <summary>
        /// The flag is static, so it outlives this component and is shared by every instance. If it
        /// is still true when the scene unloads, the next Baoku scene sees it.
        /// </summary>
        public static bool flag_send_win = false;
        // Use this for initialization
        void Start()
        {
            Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.SceneEnter, gprotocol.MapEnum.Baoku);

            Singleton<BaokuManager>.Instance.box_rewards_coins = 0;
            Singleton<BaokuManager>.Instance.box_rewards_gems = 0;

            StartCoroutine(Timer());
        }

        private System.Collections.IEnumerator Timer()
        {
            while (true)
            {
                yield return new WaitForSeconds(3f);
                // The flag is checked again after another 2 seconds, and the loop returns only if
                // it is still set. A win just after a check returns about 5 s later (3 s to the
                // next check, then 2 s). A win just before a check returns about 2 s later.
                if (flag_send_win)
                {
                    yield return new WaitForSeconds(2f);
                    if (flag_send_win)
                    {
                        // The flag is cleared before the return so that later passes of the loop
                        // do not send it again.
                        flag_send_win = false;
                        ui_call_backToDating();
                    }
                }
            }
        }

        public void ui_call_kaishizhandou()
        {
        }

        //战斗胜利
        public void ui_call_shengli()
        {
            flag_send_win = true;
            Singleton<BaokuManager>.Instance.ui_call_shengli();
        }

        //战斗失败
        public void ui_call_shibai()
        {
            Singleton<BaokuManager>.Instance.ui_call_shibai();
        }

        //返回大厅
        public void ui_call_backToDating()
        {
            Singleton<BaokuManager>.Instance.ui_call_backToDating();
        }

        //删除宝箱
        public void ui_call_destroyBox(int index)
        {
            Singleton<BaokuManager>.Instance.ui_call_destroyBox(index);
        }
    }
}
