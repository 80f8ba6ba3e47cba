/*
 * Scene script for the Fuben_Level map. On start it posts SceneEnter and begins a once-per-second
 * loop that calls FubenManager.updateDaojishi while is_update is set. UI calls post ScenePreEnter,
 * either for Dating or for a map number passed in as text.
 */
using game.fuben;
using game.login;
using ProtoBuf;
using UnityEngine;
using game.scene;
using UnityEngine.SceneManagement;

namespace game.UI
{
    class Fuben : MonoBehaviour
    {

        private int nextMap;

        // Use this for initialization
        void Start()
        {
            Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.SceneEnter, gprotocol.MapEnum.Fuben_Level);

            StartCoroutine(Timer());

        }


        //时间
        private System.Collections.IEnumerator Timer()
        {
            // The loop never exits by itself. It ends only when this object is deactivated or
            // destroyed, which stops its coroutines.
            while (true)
            {
                yield return new WaitForSeconds(1);
                if (Singleton<FubenManager>.Instance.is_update)
                {
                    Singleton<FubenManager>.Instance.updateDaojishi();
                }
            }
        }

        //返回大厅
        public void ui_call_backToDating()
        {
            Debug.Log("返回大厅事件");
            Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.ScenePreEnter, gprotocol.MapEnum.Dating);
        }


        public void UI_CALL_toZhandou(string map)
        {
            Singleton<FubenManager>.Instance.closeZhezhao();
            // The map arrives from the UI as a string. Non-numeric text makes int.Parse throw
            // after closeZhezhao has already run, and no event is posted.
            nextMap = int.Parse(map);
            Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.ScenePreEnter, nextMap);
        }



    }
}
