/*
 * Holds one response record for a futures contract's opening margin and fills it from a T2
 * unpacker in a single Parser call. Parser reads the error code and text, then each business
 * field, with every tag name taken from TagDictionary. Each read passes a default chosen by type:
 * 0, an empty string, a space or 0d.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp338305 : IApiRsp
    {
        #region field api_response
        // 返回请求编号，返回这个值后发送应答
        private int _requestID;
        /// <summary>
        /// Parser leaves RequestID unassigned, so it keeps whatever value it held before, which is
        /// 0 on a new instance.
        /// </summary>
        public int RequestID
        {
            get { return _requestID; }
            set { _requestID = value; }
        }

        // 用户委托响应错误信息
        private int _errorNo;
        public int ErrorNo
        {
            get { return _errorNo; }
            set { _errorNo = value; }
        }

        // 用户委托响应错误信息
        private string _errorInfo;
        public string ErrorInfo
        {
            get { return _errorInfo; }
            set { _errorInfo = value; }
        }
        #endregion

        #region field work_response
        // 交易限量单位
        private string _tradeUnit;
        public string TradeUnit
        {
            get { return _tradeUnit; }
            set { _tradeUnit = value; }
        }

        // 交易所类型
        private string _exchangeType;
        public string ExchangeType
        {
            get { return _exchangeType; }
            set { _exchangeType = value; }
        }

        // 期货合约代码
        private string _futuCode;
        public string FutuCode
        {
            get { return _futuCode; }
            set { _futuCode = value; }
        }

        // 买卖方向
        //1 ： 买 
        //2 ： 卖
        private char _entrustBs;
        /// <summary>
        /// A space, the default Parser passes for this read, matches neither listed direction code,
        /// so it can be told apart from both.
        /// </summary>
        public char EntrustBs
        {
            get { return _entrustBs; }
            set { _entrustBs = value; }
        }

        // 投机套保标志
        //详见字典表投机套保标志
        private char _hedgeType;
        public char HedgeType
        {
            get { return _hedgeType; }
            set { _hedgeType = value; }
        }

        // 开仓保证金比例
        //开仓保证金比例（%），这个比例是对产品的比例。
        private double _openRatio;
        public double OpenRatio
        {
            get { return _openRatio; }
            set { _openRatio = value; }
        }

        // 开仓保证金
        //开仓保证金（%），这个是开仓保证金比例与产品买卖最大可下手数相乘得到的数字。
        private double _openMargin;
        /// <summary>
        /// OpenMargin is read straight from the packet; Parser does not compute it from OpenRatio,
        /// so this class does not keep the two values consistent with each other.
        /// </summary>
        public double OpenMargin
        {
            get { return _openMargin; }
            set { _openMargin = value; }
        }

        // 组合面目
        private string _positionStr;
        public string PositionStr
        {
            get { return _positionStr; }
            set { _positionStr = value; }
        }

        // 账户类别
        //详见字典表账户类别
        private char _futuProductType;
        public char FutuProductType
        {
            get { return _futuProductType; }
            set { _futuProductType = value; }
        }

        // 代码类别
        private string _futucodeType;
        public string FutucodeType
        {
            get { return _futucodeType; }
            set { _futucodeType = value; }
        }
        #endregion

        /// <summary>
        /// Parser reads the error pair first and then the business fields, each by its own
        /// TagDictionary key, and overwrites each property it reads, so reusing an instance for
        /// another packet replaces those values. ErrorNo is not checked before the business reads.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt(TagDictionary.Error_no, 0);
            ErrorInfo = unPacker.GetStr(TagDictionary.Error_info, "");
            ExchangeType = unPacker.GetStr(TagDictionary.Exchange_type, "");
            HedgeType = unPacker.GetChar(TagDictionary.Hedge_type, ' ');
            FutuProductType = unPacker.GetChar(TagDictionary.Futu_product_type, ' ');
            FutucodeType = unPacker.GetStr(TagDictionary.Futucode_type, "");
            FutuCode = unPacker.GetStr(TagDictionary.Futu_code, "");
            EntrustBs = unPacker.GetChar(TagDictionary.Entrust_bs, ' ');
            OpenRatio = unPacker.GetDouble(TagDictionary.Open_ratio, 0d);
            OpenMargin = unPacker.GetDouble(TagDictionary.Open_margin, 0d);
            PositionStr = unPacker.GetStr(TagDictionary.Position_str, "");
        }
    }
}
