using ProtoBuf;

namespace gprotocol
{
    /// <summary>
    /// 地图ID
    /// </summary>
    [ProtoContract(Name = @"MapEnum")]
    public enum MapEnum
    {

        /// <summary>
        /// 登陆入口页
        /// </summary>
        [ProtoEnum(Name = @"Login", Value = 0)]
        Login = 0,

        /// <summary>
        /// 大厅地图
        /// </summary>
        [ProtoEnum(Name = @"Dating", Value = 1001)]
        Dating = 1001,

        /// <summary>
        /// 战斗地图
        /// </summary>
        [ProtoEnum(Name = @"Zhandou", Value = 1002)]
        Zhandou = 1002,

        /// <summary>
        /// 宝库地图
        /// </summary>
        [ProtoEnum(Name = @"Baoku", Value = 1003)]
        Baoku = 1003,

        /// <summary>
        /// 跨服竞技场地图
        /// </summary>
        [ProtoEnum(Name = @"CrossRank", Value = 1004)]
        CrossRank = 1004,

        /// <summary>
        /// 商城地图
        /// </summary>
        [ProtoEnum(Name = @"Mall", Value = 1005)]
        Mall = 1005,

        /// <summary>
        /// 副本-选关地图
        /// </summary>
        [ProtoEnum(Name = @"Fuben_Level", Value = 1006)]
        Fuben_Level = 1006,

        /// <summary>
        /// 副本-战斗地图
        /// </summary>
        [ProtoEnum(Name = @"Fuben_Zhandou", Value = 1100)]
        Fuben_Zhandou = 1100,

        /// <summary>
        /// 副本-战斗地图1
        /// </summary>
        [ProtoEnum(Name = @"Fuben_Zhandou_1", Value = 1101)]
        Fuben_Zhandou_1 = 1101,

        /// <summary>
        /// 副本-战斗地图2
        /// </summary>
        [ProtoEnum(Name = @"Fuben_Zhandou_2", Value = 1102)]
        Fuben_Zhandou_2 = 1102,

        /// <summary>
        /// 副本-战斗地图3
        /// </summary>
        [ProtoEnum(Name = @"Fuben_Zhandou_3", Value = 1103)]
        Fuben_Zhandou_3 = 1103,
    }
}
