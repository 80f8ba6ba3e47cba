/*
 * Command ids for the achievement module: one request id and one response id.
 */
using gprotocol;
using UnityEngine;

namespace game.achievement
{
    class AchievementDataPool
    {
        //------------------------ requriest
        public static short REQ_GET_ACHIEVE_LIST = 1;

        //------------------------ response
        public static int RES_ACHIEVE_LIST = 501;


    }
}
