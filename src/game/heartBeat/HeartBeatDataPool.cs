/*
 * Holds the heartbeat request and response command codes as short values.
 */
using UnityEngine;

namespace game.heartBeat {
    class HeartBeatDataPool {

         public static short REQ_HEARTBEAT = 1;

         public static short RES_HEATTBEAT = 2;

    }
}
