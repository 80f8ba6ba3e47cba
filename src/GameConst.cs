/// <summary>
/// Holds the server host and port that Client passes to SocketManager.Connect.
/// </summary>
public class GameConst
{
    // 服务器IP
    public const string IP = "gameserver.example";

    // 端口号
    public const int Port = 9528;
}
