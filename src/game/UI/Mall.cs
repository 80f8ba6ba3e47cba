/*
 * Mall screen script. Start asks MallManager to load its config. ui_call_setGoodId stores a
 * selected item id, which ui_call_buy later passes to MallManager. ui_call_buy_by_money buys a
 * given id directly, without touching the stored one.
 */
using ProtoBuf;
using UnityEngine;
using game.login;
using game.mall;

namespace game.UI
{
	class Mall : MonoBehaviour
	{
		/// <summary>
		/// This stays 0 until ui_call_setGoodId runs, so calling ui_call_buy before any selection
		/// passes id 0.
		/// </summary>
		private int good_id ;
		// Use this for initialization
		void Start()
		{
            Singleton<MallManager>.Instance.ui_call_config();
		}


        //返回大厅
        public void ui_call_backToDating()
        {
            Singleton<MallManager>.Instance.ui_call_backToDating();
        }


        //设置商品
        public void ui_call_setGoodId(int good_id)
        {
            this.good_id = good_id;
        }

        //购买商品
        public void ui_call_buy()
        {
			Singleton<MallManager>.Instance.ui_call_buy(good_id);
        }


		//购买商品 
		public void ui_call_buy_by_money(int goodId)
		{
			Singleton<MallManager>.Instance.ui_call_buy(goodId);
		}



	}
}
