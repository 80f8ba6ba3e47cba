/// <summary>
/// 协议命令: 模块id + 命令id, 值相同即相等
/// </summary>
public struct eProtocalCommand
{
    public short module;
    public short cmd;

    public eProtocalCommand(short module, short cmd)
    {
        this.module = module;
        this.cmd = cmd;
    }

    /// <summary>
    /// Module 3 and cmd 501 print as "(3,501)", as in MessageCenter's unhandled-message log.
    /// </summary>
    public override string ToString()
    {
        return "(" + module + "," + cmd + ")";
    }
}
