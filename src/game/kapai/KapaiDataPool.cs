/*
 * Holds card-module constants: two bonus kinds (attack 1, HP 2), the response codes
 * KapaiController listens for, and the request codes KapaiListener sends.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace game.kapai {
    class KapaiDataPool  {

        public static int ADDITION_ATTACK = 1;

        public static int ADDITION_HP = 2;

        public static short RES_SELECT_PLAYER_KAPAI_LIST = 501;

        public static short RES_KAPAI_REMOVE = 502;

        public static short RES_KAPAI_CARD_LIST = 503;

        public static short REQ_GET_CARD_LIST = 1;

        public static short REQ_KAPAI_NEW = 2;

        public static short REQ_KAPAI_UPDATE = 3;

        public static short REQ_KAPAI_SELL = 4;

    }
}
