/*
 * Routes the treasury module's server responses while the component is enabled; OnEnable and
 * OnDisable add and remove three handlers with MessageCenter. The team response stores the
 * player's team, cards and treasury data on BaokuManager and then builds the battle scene. The
 * battle-end response reads and clears the stored box rewards. It then passes them, together with
 * the result code and the returned cards, to the settlement screen.
 */
using ProtoBuf;
using gprotocol;
using System.Collections.Generic;
using UnityEngine;
using game;
using UnityEngine.UI;
using System.Security.Cryptography;
using HutongGames.PlayMaker;
using cylemex;
using game.player;
using game.UI;
using gprotocol.logic;
namespace game.baoku
{
    class BaokuController : MonoBehaviour
    {
        void OnEnable()
        {
            Debug.Log("BaokuController OnEnable");
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.BAOKU, (short)BaokuDataPool.RES_TREASURY_TEAM)
                , CallBack_ProtoBuff_TREASURY_TEAM);

            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.BAOKU, (short)BaokuDataPool.RES_TREASURY_BATTLE_END)
                , CallBack_ProtoBuff_TREASURY_BATTLE_END);

            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.BAOKU, (short)BaokuDataPool.RES_TREASURY_UPDATE)
                , CallBack_ProtoBuff_TREASURY_UPDATE);
        }

        void OnDisable()
        {
            Debug.Log("BaokuController OnDisable");
            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.BAOKU, (short)BaokuDataPool.RES_TREASURY_TEAM)
                , CallBack_ProtoBuff_TREASURY_TEAM);

            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.BAOKU, (short)BaokuDataPool.RES_TREASURY_BATTLE_END)
                , CallBack_ProtoBuff_TREASURY_BATTLE_END);

            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.BAOKU, (short)BaokuDataPool.RES_TREASURY_UPDATE)
                , CallBack_ProtoBuff_TREASURY_UPDATE);
        }

        void CallBack_ProtoBuff_TREASURY_TEAM(byte[] _msgData)
        {
            ResTreasuryTeamMessage proto = SocketManager.ProtoBuf_Deserialize<ResTreasuryTeamMessage>(_msgData);

            // All three fields must be set before initUI, which reads soilderTeams, team1 and
            // treasury.
            BaokuManager.GetInstance().soilderTeams = proto.rst;
            BaokuManager.GetInstance().team1 = proto.kapais.ToArray();
            BaokuManager.GetInstance().treasury = proto.treasury;

            BaokuManager.GetInstance().initUI();
        }

        void CallBack_ProtoBuff_TREASURY_BATTLE_END(byte[] _msgData)
        {
            Debug.Log("BaokuController 宝库战斗结算");
            // Baoku.flag_send_win is reset to false as soon as any battle-end reply arrives,
            // before the payload is parsed.
            Baoku.flag_send_win = false;
            ResTreasuryBattleEndMessage proto = SocketManager.ProtoBuf_Deserialize<ResTreasuryBattleEndMessage>(_msgData);

            int code = proto.code;
            // The reward counters are read and then zeroed, so the next battle starts from 0. For
            // example, if box_rewards_coins holds 30 here, the settlement shows +30 and the
            // counter goes back to 0.
            int coin = BaokuManager.GetInstance().box_rewards_coins;
            int gems = BaokuManager.GetInstance().box_rewards_gems;
            BaokuManager.GetInstance().box_rewards_coins = 0;
            BaokuManager.GetInstance().box_rewards_gems = 0;
            List<CS_Kapai> kapais = proto.kapais;

            BaokuManager.GetInstance().call_ui_battle_end(code, coin, gems, kapais);
        }

        void CallBack_ProtoBuff_TREASURY_UPDATE(byte[] _msgData)
        {
        }
    }
}
