using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 向速度客户端返回一条对应合约
    /// </summary>   
    public class SpeedRspQryInstrumentField : IRequest, IRspErrorInfo
    {
        /// <summary>
        /// 交割开始日期
        /// </summary>
        public int BeginDeliveryDate { get; set; }
        /// <summary>
        /// 行权开始日
        /// </summary>
        public int BeginExerciseDate { get; set; }
        /// <summary>
        /// 交割终止日
        /// </summary>
        public int EndDeliveryDate { get; set; }
        /// <summary>
        /// 行权终止日
        /// </summary>
        public int EndExerciseDate { get; set; }
        /// <summary>
        /// 合约交易所代码
        /// </summary>
        public string ExchangeID { get; set; }
        /// <summary>
        /// 执行价
        /// </summary>
        public double ExercisePrice { get; set; }
        /// <summary>
        /// 到期日
        /// </summary>
        public int ExpireDate { get; set; }
        /// <summary>
        /// 合约英文名称
        /// </summary>
        public string InstrumentEngName { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }
        /// <summary>
        /// 合约名称
        /// </summary>
        public string InstrumentName { get; set; }
        /// <summary>
        /// 所属日期
        /// </summary>
        public int MarketDate { get; set; }
        /// <summary>
        /// 限价单最大下单量
        /// </summary>
        public double MaxLimitOrderVolume { get; set; }
        /// <summary>
        /// 最大保证金边界
        /// </summary>
        public char MaxMarginSideAlgorithm { get; set; }
        /// <summary>
        /// 最大保证金交易的品种ID
        /// </summary>
        public string MaxMarginSideProductID { get; set; }
        /// <summary>
        /// 市价单最大下单量
        /// </summary>
        public double MaxMarketOrderVolume { get; set; }
        /// <summary>
        /// 限价单最小下单量
        /// </summary>
        public double MinLimitOrderVolume { get; set; }
        /// <summary>
        /// 市价单最小下单量
        /// </summary>
        public double MinMarketOrderVolume { get; set; }
        /// <summary>
        /// 期权类型
        /// </summary>
        public char OptionsType { get; set; }
        /// <summary>
        /// 最小变动价位
        /// </summary>
        public double PriceTick { get; set; }
        /// <summary>
        /// 商品代码
        /// </summary>
        public string ProductID { get; set; }
        /// <summary>
        /// 商品类型
        /// </summary>
        public char ProductType { get; set; }
        /// <summary>
        /// 当前交易状态
        /// </summary>
        public char TradingFlag { get; set; }
        /// <summary>
        /// 基础商品代码
        /// </summary>
        public string UnderlyingInstrID { get; set; }
        /// <summary>
        /// 合约数量乘数
        /// </summary>
        public double VolumeMultiple { get; set; }
        /// <summary>
        /// 客户端请求ID
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误编号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string ErrorInfo { get; set; }
    }
}
