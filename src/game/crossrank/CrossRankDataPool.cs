/*
 * Command ids for the cross-rank module; each response id is its request id plus 500, e.g. 9 and
 * 509.
 */
using gprotocol;
using UnityEngine;

namespace game.crossrank
{
    class CrossRankDataPool
    { 
        //------------------------ requriest
        public static int REQ_CrossRank_UUID = 9;
        public static int REQ_CrossRank_BP = 10;

        //------------------------ response
        public static int RES_CrossRank_UUID = 509;
        public static int RES_CrossRank_BP = 510;
    }
}
