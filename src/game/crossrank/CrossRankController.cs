/*
 * Handles two cross-server responses while the component is enabled. The BP ranking reply stores
 * the player's own entry and the ranking list on CrossRankManager, copies the player's rank into
 * the PlayerManager record and redraws the ranking UI. The UUID reply delivers the player id. A
 * zero id clears Global.b_init and stops. Any other id is stored in Global, saved locally through
 * ConfigDataManager and followed by a LoginReqInfo event.
 */
using ProtoBuf;
using gprotocol;
using UnityEngine;
using game;
using UnityEngine.UI;
using System.Security.Cryptography;
using HutongGames.PlayMaker;
using cylemex;
using game.player;
using game.UI;
namespace game.crossrank
{
    class CrossRankController : MonoBehaviour
    {
        void OnEnable()
        {
            Debug.Log("CrossRankController OnEnable");
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.CROSS_RANK, (short)CrossRankDataPool.RES_CrossRank_BP)
                , CallBack_ProtoBuff_BP);

            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.CROSS_RANK, (short)CrossRankDataPool.RES_CrossRank_UUID)
                , CallBack_ProtoBuff_UUID);
        }

        void OnDisable()
        {
            Debug.Log("CrossRankController OnDisable");
            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.CROSS_RANK, (short)CrossRankDataPool.RES_CrossRank_BP)
                , CallBack_ProtoBuff_BP);
            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.CROSS_RANK, (short)CrossRankDataPool.RES_CrossRank_UUID)
                , CallBack_ProtoBuff_UUID);
        }

        void CallBack_ProtoBuff_BP(byte[] _msgData)
        {
            ResCrossBpRankMessage proto = SocketManager.ProtoBuf_Deserialize<ResCrossBpRankMessage>(_msgData);

            CrossRankManager.GetInstance().player_cbr = proto.player_cbr;
            // player_cbr is assigned first because this line reads it back from the manager;
            // initUI then sees both fields set.
            game.player.PlayerManager.GetInstance().player.rank = (int)CrossRankManager.GetInstance().player_cbr.rank;
            CrossRankManager.GetInstance().cbrs = proto.cbrs;

            CrossRankManager.GetInstance().initUI();
        }

        private void CallBack_ProtoBuff_UUID(byte[] _msgData)
        {
            //接收服务器id
            ResCrossUUIDMessage proto = SocketManager.ProtoBuf_Deserialize<ResCrossUUIDMessage>(_msgData);

            long newId = proto.code;

            // Zero is treated as no id: nothing is saved and no info request is posted.
            if(newId == 0)
            {
                Global.GetInstance().b_init = false;
                return;
            }
            // The id is set in Global and saved before LoginReqInfo is posted, so the handlers of
            // that event can already read it.
            Global.GetInstance().player_id = newId;
            //保存在本地
            ConfigDataManager.GetInstance().SavePlayer(newId);

            //根据id从服务器请求信息
            Singleton<listener.ListenerManager>.Instance.PostEvent(eGameLogicEventType.LoginReqInfo, null);
        }
    }
}
