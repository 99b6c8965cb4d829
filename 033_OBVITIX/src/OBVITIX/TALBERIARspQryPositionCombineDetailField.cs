using System.Runtime.InteropServices;

namespace OBVITIX
{
    /// <summary>
    /// One row per contract leg of a combined position on an account; rows with the same
    /// CombPositionID belong to one combined position. Volumes are doubles, and per the field notes
    /// the non-combined yesterday volume equals YdPositionVolume minus TotalSplitVolume. For
    /// example, 10 held yesterday with 4 split leaves 6. Char fields marshal as two-byte unsigned
    /// values.
    /// </summary>
    public class TALBERIARspQryPositionCombineDetailField
    {
        /// <summary>
        /// 客户账户
        /// </summary>
        public string AccountID { get; set; }

        /// <summary>
        /// 组合持仓号，同一个组合持仓拥有同一个组合持仓号
        /// </summary>
        public string CombPositionID { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }

        /// <summary>
        /// 组合策略类型
        /// </summary>
        public string CombStrategyID { get; set; }

        /// <summary>
        /// 套保类型
        /// </summary>
        public char HedgeType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char Direction { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }

        /// <summary>
        /// 昨日持仓总数量
        /// </summary>
        public double YdPositionVolume { get; set; }

        /// <summary>
        /// 可用持仓量，即可支持自主组合的昨持仓数。
        /// 非组合昨持仓量 = 合约的昨持仓量 - 组合的总分仓量
        /// </summary>
        public double AvailablePositionVolume { get; set; }

        /// <summary>
        /// 组合的总组合量
        /// </summary>
        public double TotalCombVolume { get; set; }

        /// <summary>
        /// 组合的总分仓量
        /// </summary>
        public double TotalSplitVolume { get; set; }

        /// <summary>
        /// 持仓合约的分仓占用保证金
        /// </summary>
        public double PositionMargin { get; set; }

        /// <summary>
        /// 开仓日期
        /// </summary>
        public int OpenDate { get; set; }
    }
}
