namespace game.mall
{
    class MallDataPool
    {
        //------------------------ requriest
        public static int REQ_Mall_Config = 1;
        public static int REQ_Mall_BUY = 2;

        //------------------------ response
        public static int RES_Mall_Config = 501;
        public static int RES_Mall_BUY = 502;
    }

    /// <summary>
    /// Goods ids, in the order of the ten shop slots. ReqBuyMessage.id and ResBuyMessage.code carry
    /// them. LV1 to LV6 are the gem packs bought in-app (ids 10004 to 10009, MallManager.arr_goodId).
    /// </summary>
    public enum SHOP_INDEX
    {
        XIAO_KABAO = 10001,
        DA_KABAO = 10002,
        CHAOJI_KABAO = 10003,
        LV1 = 10004,
        LV2 = 10005,
        LV3 = 10006,
        LV4 = 10007,
        LV5 = 10008,
        LV6 = 10009,
        YAOSHI = 10010,
    }

    /// <summary>
    /// ResBuyMessage.deduct_type: which currency was charged. An absent deduct_type reads as 0,
    /// which matches neither.
    /// </summary>
    public enum COIN_INDEX
    {
        MONEY1 = 1,
        MONEY2 = 2,
    }
}
