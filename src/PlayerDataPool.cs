using gprotocol;

public class PlayerDataPool
{
    public static int RES_PLAYER = 501;

    // 重命名
    public static int REQ_PLAYER_RENAME = 10; // 重命名
    public static int REQ_PLAYER_RENAME_CHECK = 11; //  重命名校验
    public static int RES_PLAYER_RENAME = 510; /**  重命名返回协议*/
    public static int RES_PLAYER_RENAME_CHECK = 511; /**  重命名校验返回协议*/
    public static int CAN_RENAME = 0; /** 可以重命名 */
    public static int CANNOT_RENAME = 1; /**不可以重命名 */

    public static int BATTLE_WIN = 1; /** 胜利 */

    public static int BATTLE_LOSE = 0; /**失败  t*/
}
