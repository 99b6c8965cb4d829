using System.Runtime.InteropServices;

namespace OBVITIX
{
    /// <summary>
    /// Static description of one instrument. Order volume limits are doubles and come separately
    /// for market and limit orders, so a volume check must pick the pair matching the order type.
    /// Dates are held as int, not DateTime. Option-only fields such as ExercisePrice and the
    /// exercise dates sit beside futures delivery dates in the same record. Every char code
    /// marshals as U2, matching the native two-byte layout.
    /// </summary>
    public class TALBERIARspQryInstrumentField
    {
        /// <summary>
        /// 品种交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }

        /// <summary>
        /// 合约名称
        /// </summary>
        public string InstrumentName { get; set; }

        /// <summary>
        /// 合约英文名称
        /// </summary>
        public string InstrumentEngName { get; set; }

        /// <summary>
        /// 品种代码
        /// </summary>
        public string ProductID { get; set; }

        /// <summary>
        /// 品种类型
        /// </summary>
        public char ProductType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }

        /// <summary>
        /// 市价单最大下单量
        /// </summary>
        public double MaxMarketOrderVolume { get; set; }

        /// <summary>
        /// 市价单最小下单量
        /// </summary>
        public double MinMarketOrderVolume { get; set; }

        /// <summary>
        /// 限价单最大下单量
        /// </summary>
        public double MaxLimitOrderVolume { get; set; }

        /// <summary>
        /// 限价单最小下单量
        /// </summary>
        public double MinLimitOrderVolume { get; set; }

        /// <summary>
        /// 合约数量乘数
        /// </summary>
        public double VolumeMultiple { get; set; }

        /// <summary>
        /// 最小变动价位
        /// </summary>
        public double PriceTick { get; set; }

        /// <summary>
        /// 基础商品代码
        /// </summary>
        public string UnderlyingInstrID { get; set; }

        /// <summary>
        /// 执行价
        /// </summary>
        public double ExercisePrice { get; set; }

        /// <summary>
        /// 期权类型
        /// </summary>
        public char OptionsType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }

        /// <summary>
        /// 交易标记
        /// </summary>
        public char TradingFlag { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }

        /// <summary>
        /// 上市日
        /// </summary>
        public int MarketDate { get; set; }

        /// <summary>
        /// 到期日
        /// </summary>
        public int ExpireDate { get; set; }

        /// <summary>
        /// 开始行权日
        /// </summary>
        public int BeginExerciseDate { get; set; }

        /// <summary>
        /// 结束行权日
        /// </summary>
        public int EndExerciseDate { get; set; }

        /// <summary>
        /// 开始交割日
        /// </summary>
        public int BeginDeliveryDate { get; set; }

        /// <summary>
        /// 结束交割日
        /// </summary>
        public int EndDeliveryDate { get; set; }

        /// <summary>
        /// 币种（货币单位）
        /// </summary>
        public char CurrencyID { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }

        /// <summary>
        /// 合约组合类型
        /// </summary>
        public char CombType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
    }
}
