/*
 * Unity component that receives the player-module server replies and passes them to PlayerManager.
 * Handlers are registered while enabled and removed while disabled. The full player update can
 * also feed currency gains into the treasury's reward totals.
 */
using UnityEngine;
using ProtoBuf;
using gprotocol;
using game.scene;
using game.baoku;
using game.dating;

namespace game.player
{
    class PlayerController : MonoBehaviour
    {
        /// <summary>
        /// Every handler added here is removed with the same command and delegate in OnDisable, so
        /// a disabled controller gets no messages.
        /// </summary>
        void OnEnable()
        {
            Debug.Log("PlayerController OnEnable");
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.PLAYER, (short)PlayerDataPool.RES_PLAYER), CallBack_res_player);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.PLAYER, (short)PlayerDataPool.RES_PLAYER_RENAME_CHECK), CallBack_res_player_rename_check);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.PLAYER, (short)PlayerDataPool.RES_PLAYER_RENAME), CallBack_res_player_rename);
        }

        void OnDisable()
        {
            Debug.Log("PlayerController OnDisable");
            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.PLAYER, (short)PlayerDataPool.RES_PLAYER), CallBack_res_player);
            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.PLAYER, (short)PlayerDataPool.RES_PLAYER_RENAME_CHECK), CallBack_res_player_rename_check);
            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.PLAYER, (short)PlayerDataPool.RES_PLAYER_RENAME), CallBack_res_player_rename);
        }

        /// <summary>
        /// A full player snapshot replaces the stored player, then the team id and the lobby
        /// display are updated.
        /// </summary>
        private void CallBack_res_player(byte[] _msgData)
        {
            ResPlayerMessage message = SocketManager.ProtoBuf_Deserialize<ResPlayerMessage>(_msgData);
            // In the treasury scene, the change in each currency is added to the box reward
            // totals. This must happen before updateData overwrites the old values: money1 going
            // from 100 to 150 adds 50.
            if (Global.GetInstance().loadName == SceneDataPool.BAOKU)
            {
                Singleton<BaokuManager>.Instance.box_rewards_coins += message.player.money1 - PlayerManager.GetInstance().player.money1;
                Singleton<BaokuManager>.Instance.box_rewards_gems += message.player.money2 - PlayerManager.GetInstance().player.money2;
            }
            PlayerManager.GetInstance().updateData(message.player);
            PlayerManager.GetInstance().updateCurTeamID(message.teamId);
            PlayerManager.GetInstance().updateUI();
        }

        private void CallBack_res_player_rename_check(byte[] _msgData)
        {
            ResPlayerNameCheckMessage message = SocketManager.ProtoBuf_Deserialize<ResPlayerNameCheckMessage>(_msgData);
            // The code is passed through unchanged; PlayerManager compares it with CAN_RENAME.
            PlayerManager.GetInstance().checkname(message.code);
            
        }

        private void CallBack_res_player_rename(byte[] _msgData)
        {
            ResPlayerRenameMessage message = SocketManager.ProtoBuf_Deserialize<ResPlayerRenameMessage>(_msgData);
            PlayerManager.GetInstance().updatename(message.code, message.name);
        }
    }
}
