/*
 * Message codes for the SOILDER_TEAM module: requests 1 and 2, matching replies 501 and 502.
 */
namespace game.team
{
    class SoilderTeamDataPool
    {
        public static int REQ_PLAYER_TEAM_LIST = 1;
        public static int REQ_UPDATE_TEAM = 2;
        public static int RES_PLAYER_TEAM_LIST = 501;
        public static int RES_UPDATE_TEAM = 502;
    }
}
