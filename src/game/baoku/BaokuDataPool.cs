/*
 * Constants for the treasury module: the result codes sent in a battle-end request, plus the
 * command ids for requests and their responses.
 */
using gprotocol;
using UnityEngine;

namespace game.baoku
{
    class BaokuDataPool
    {
        //战斗结束状态 0-失败 1-成功
        public static int BATTLE_LOSE = 0;
        /// <summary>
        /// These are the code values BaokuManager puts in the battle-end request: 1 for a win, 0
        /// for a loss.
        /// </summary>
        public static int BATTLE_WIN = 1;

        //------------------------ requriest
        public static int REQ_TREASURY_BATTLE_END = 10;
        public static int REQ_TREASURY_DESTROY_BOX = 11;
        public static int REQ_TREASURY_ADD_KEY = 13;

        //------------------------ response
        public static int RES_TREASURY_TEAM = 501;
        public static int RES_TREASURY_BATTLE_END = 510;
        public static int RES_TREASURY_DESTROY_BOX = 511;
        public static int RES_TREASURY_UPDATE = 512;
        public static int RES_TREASURY_ADD_KEY = 513;
    }
}
