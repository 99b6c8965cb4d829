using System.Xml.Serialization;
using Prironor.DataModel.BusinessFrame;


namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 组合持仓明细查询应答
    /// </summary>
    public class SpeedRspQryPositionCombineDetailField : IRequest, IRspErrorInfo
    {

        /// <summary>
        /// 客户代码
        /// </summary>
        public string AccountID { get; set; }

        /// <summary>
        /// 可用持仓
        /// </summary>
        public double AvailablePositionVolume { get; set; }

        /// <summary>
        /// 组合持仓合约编码
        /// </summary>
        public string CombPositionID { get; set; }

        /// <summary>
        /// 组合类型
        /// </summary>
        public string CombStrategyID { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char Direction { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 投机套保标志
        /// </summary>
        public  char HedgeType{get;set;}


        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }

        /// <summary>
        /// 开仓日期
        /// </summary>
        public int OpenDate{get;set;}

        /// <summary>
        /// 保证金
        /// </summary>
        public double PositionMargin{get;set;}

        /// <summary>
        /// 数量
        /// </summary>
        public double TotalCombVolume{get;set;}

        /// <summary>
        /// 拆单总持仓
        /// </summary>
        public  double TotalSplitVolume{get;set;}

        /// <summary>
        /// 持仓量
        /// </summary>
        public  double YdPositionVolume{get;set;}

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID{get;set;}


        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo{get;set;}
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo{get;set;}

        /// <summary>
        /// Leaves every property at its type default until a caller sets it: strings such as
        /// AccountID, CombPositionID and ErrorInfo are null, the volumes, PositionMargin, OpenDate,
        /// RequestID and ErrorNo are 0, and Direction and HedgeType are the '\0' char. A fresh
        /// instance therefore has ErrorNo 0 and a null ErrorInfo. Code reading these fields must
        /// treat null strings and a 0 date or volume as "not filled in", not as real values.
        /// </summary>
        public SpeedRspQryPositionCombineDetailField()
        {
        }
    }
}
