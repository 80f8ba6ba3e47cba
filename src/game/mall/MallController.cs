/*
 * Listens for the two mall replies only while enabled: OnEnable adds the observers and OnDisable
 * removes the same ones. The config reply hands its goods to MallManager and rebuilds the UI; the
 * buy reply goes whole to MallManager.open_package.
 */
using gprotocol;
using UnityEngine;

namespace game.mall
{
    class MallController : MonoBehaviour
    {
        void OnEnable()
        {
            Debug.Log("MallController OnEnable");
            // While this component is disabled no observer exists, and MessageCenter logs these
            // replies as unhandled.
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.MALL, (short)MallDataPool.RES_Mall_Config)
                , CallBack_ProtoBuff_Mall_Config);

            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(new eProtocalCommand(Modules.MALL, (short)MallDataPool.RES_Mall_BUY)
                , CallBack_ProtoBuff_Mall_BUY);
        }

        void OnDisable()
        {
            Debug.Log("MallController OnDisable");
            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.MALL, (short)MallDataPool.RES_Mall_Config)
                , CallBack_ProtoBuff_Mall_Config);

            SingletonMonoBehaviour<MessageCenter>.Instance.removeObserver(new eProtocalCommand(Modules.MALL, (short)MallDataPool.RES_Mall_BUY)
                , CallBack_ProtoBuff_Mall_BUY);
        }

        //商城配置: 保存商品列表并初始化界面
        void CallBack_ProtoBuff_Mall_Config(byte[] _msgData)
        {
            ResMallConfigMessage proto = SocketManager.ProtoBuf_Deserialize<ResMallConfigMessage>(_msgData);

            // Stores the reply's own list object, not a copy.
            Singleton<MallManager>.Instance.goods = proto.goods;

            Singleton<MallManager>.Instance.initUI();
        }

        //购买结果
        void CallBack_ProtoBuff_Mall_BUY(byte[] _msgData)
        {
            ResBuyMessage proto = SocketManager.ProtoBuf_Deserialize<ResBuyMessage>(_msgData);

            Singleton<MallManager>.Instance.open_package(proto);
        }
    }
}
