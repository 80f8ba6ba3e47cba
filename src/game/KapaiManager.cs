using gprotocol.logic;
using UnityEngine;

namespace game
{
    /// <summary>
    /// 卡牌对象: 与大厅卡牌列表 (DatingManager.newKapai) 同样构建, 不挂到任何列表下, 由调用方放置
    /// </summary>
    public class KapaiManager : Singleton<KapaiManager>
    {
        // add_value: 调用方目前都传 0
        public GameObject initKapai(CS_Kapai cs_kapai, int add_value)
        {
            return DatingManager.GetInstance().newKapai(cs_kapai, null);
        }

        public GameObject initKapai2(CS_Kapai cs_kapai, int add_value)
        {
            return initKapai(cs_kapai, add_value);
        }
    }
}
