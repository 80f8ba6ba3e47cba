/// <summary>
/// These module numbers are paired with a per-module request code in eProtocalCommand when sending
/// socket messages. For example, FUBEN (110) is paired with FubenDataPool.REQ_BATTLE_END.
/// </summary>
public class Modules  {
    public static short Base = 2;
    public static short LOGIN = 101;
    public static short PLAYER = 102;
    public static short SCENE = 103;
    public static short KAPAI = 104;
    public static short SOILDER_TEAM = 105;
    public static short RANK = 106;
    public static short BAOKU = 107;
    public static short MALL = 108;
    public static short CROSS_RANK = 109;
    public static short FUBEN = 110;
    public static short ACHIEVE = 111;
}
