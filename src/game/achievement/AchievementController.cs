/*
 * Listens for the achievement-list response while the component is enabled. OnEnable registers one
 * handler with MessageCenter and OnDisable removes it. The handler deserializes the protobuf
 * payload, stores the list on AchievementManager and redraws the achievement panel.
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
namespace game.achievement
{
    class AchievementController : MonoBehaviour
    {
        void OnEnable()
        {
            Debug.Log("FubenController OnEnable");
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.ACHIEVE, (short)AchievementDataPool.RES_ACHIEVE_LIST)
                , CallBack_ProtoBuff_ACHIEVE_LIST);
        }

        void OnDisable()
        {
            Debug.Log("FubenController OnDisable");
            // Removal builds a fresh command from the same module and id, so this pair has to
            // match the one used in OnEnable.
            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.ACHIEVE, (short)AchievementDataPool.RES_ACHIEVE_LIST)
                , CallBack_ProtoBuff_ACHIEVE_LIST);
        }

        void CallBack_ProtoBuff_ACHIEVE_LIST(byte[] _msgData)
        {
            ResAchieveListMessage proto = SocketManager.ProtoBuf_Deserialize<ResAchieveListMessage>(_msgData);

            // initUI reads achieveList from the manager, so it must be assigned first.
            AchievementManager.GetInstance().achieveList = proto.achieveList;

            AchievementManager.GetInstance().initUI();
        }
    }
}
