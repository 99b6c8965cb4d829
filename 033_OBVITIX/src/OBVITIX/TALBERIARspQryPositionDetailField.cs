using System.Runtime.InteropServices;

namespace OBVITIX
{
    /// <summary>
    /// One opening trade still held. Direction and TradeType are two-byte chars; TradeType 0 means
    /// a normal trade including combinations, and 1 means a combination trade without single legs.
    /// LegID is the leg index, held as a double.
    /// </summary>
    public class TALBERIARspQryPositionDetailField
    {
        /// <summary>
        /// 账户
        /// </summary>
        public string AccountID { get; set; }

        /// <summary>
        /// 成交编号
        /// </summary>
        public string TradeID { get; set; }

        /// <summary>
        /// 开仓日期
        /// </summary>
        public int OpenDate { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char Direction { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }

        /// <summary>
        /// 套保类型
        /// </summary>
        public char HedgeType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }

        /// <summary>
        /// 成交数量
        /// </summary>
        public double TradeVolume { get; set; }

        /// <summary>
        /// 持仓均价
        /// </summary>
        public double PositionPrice { get; set; }

        /// <summary>
        /// 当日已平仓数量
        /// </summary>
        public double TodayCloseVolume { get; set; }

        /// <summary>
        /// 组合持仓ID（交易核心生成的组合持仓ID，唯一定位表中的一笔记录）
        /// </summary>
        public string ArbitragePositionID { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        public double LegID { get; set; }

        /// <summary>
        /// 成交类型（0：普通成交（包含组合）、1：组合成交，不含单成分）
        /// </summary>
        public char TradeType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        
        /// <summary>
        /// 占用的保证金
        /// </summary>
        public double PositionMargin { get; set; }

        /// <summary>
        /// 合成合约代码
        /// </summary>
        public string CombInstrumentID { get; set; }
    }
}
