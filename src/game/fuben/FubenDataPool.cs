/*
 * Holds the fuben command codes; FubenController registers its handlers under the RES_ values.
 */
using UnityEngine;

namespace game.fuben {
    class FubenDataPool  {

        public static  int REQ_KAPAI_NEW = 10;
        
        public static  int REQ_BATTLE_END = 12;

        public static int RES_SELECT_FUBEN_LIST = 510;

        public static int RES_FUBEN_TEAM = 511;

        public static int RES_BATTLE_END = 512;
    }
}
