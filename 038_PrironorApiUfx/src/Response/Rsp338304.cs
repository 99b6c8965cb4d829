/*
 * Holds one futures contract's margin and fee settings from a T2 response and fills them in a
 * single Parser call, which reads the error code, the error text and each business field by tag
 * name into the matching property. Tag names come partly from TagDictionary constants and partly
 * from string literals written into Parser, so renaming a tag means checking both places. Each
 * read passes a default chosen by type: 0, an empty string, a space or 0d.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Implements IApiRsp. The api_response properties carry request and error data, and the
    /// work_response properties carry the contract settings exactly as read, since every setter
    /// stores its value with no conversion or check.
    /// </summary>
    public class Rsp338304 : IApiRsp
    {
        #region field api_response
        // 返回请求编号，返回这个值后发送应答
        private int _requestID;
        /// <summary>
        /// Parser does not assign RequestID, so it keeps whatever value it held before a parse,
        /// which is 0 on a new instance.
        /// </summary>
        public int RequestID
        {
            get { return _requestID; }
            set { _requestID = value; }
        }

        // 用户委托响应错误信息
        private int _errorNo;
        /// <summary>
        /// Nothing in this class branches on ErrorNo: Parser reads the business fields the same way
        /// whether the error number is 0 or not, so a nonzero value does not stop those fields from
        /// being filled.
        /// </summary>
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
        // 资金帐号
        private string _fundAccount;
        public string FundAccount
        {
            get { return _fundAccount; }
            set { _fundAccount = value; }
        }

        // 币种代码
        private string _moneyType;
        public string MoneyType
        {
            get { return _moneyType; }
            set { _moneyType = value; }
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

        // 期货合约名称
        private string _futuName;
        public string FutuName
        {
            get { return _futuName; }
            set { _futuName = value; }
        }

        // 代码类别
        private string _futucodeType;
        public string FutucodeType
        {
            get { return _futucodeType; }
            set { _futucodeType = value; }
        }

        // 停板标志
        //“0”    未停板   
        //“1”    临时停板
        //“2”    一般停板
        //“3”    强制停板
        private char _stopFlag;
        public char StopFlag
        {
            get { return _stopFlag; }
            set { _stopFlag = value; }
        }

        // 开仓保证金比例（%）
        //开仓保证金比例，这个比例是对产品的比例
        private double _openRatio;
        /// <summary>
        /// OpenRatio, DropRatio and DropTodayRatio are stored as doubles just as read, with no
        /// scaling of the percentage values.
        /// </summary>
        public double OpenRatio
        {
            get { return _openRatio; }
            set { _openRatio = value; }
        }

        // 每手金额（产品单位）
        private int _amountPerHand;
        public int AmountPerHand
        {
            get { return _amountPerHand; }
            set { _amountPerHand = value; }
        }

        // 弃仓保证金比例（%）
        //弃仓保证金比例，这个比例是对产品的比例
        private double _dropRatio;
        public double DropRatio
        {
            get { return _dropRatio; }
            set { _dropRatio = value; }
        }

        // 今仓弃仓保证金比例（%）
        //今弃仓保证金比例，这个比例是对产品的比例
        private double _dropTodayRatio;
        public double DropTodayRatio
        {
            get { return _dropTodayRatio; }
            set { _dropTodayRatio = value; }
        }

        // 开仓金额（元）
        //开仓保证金金额是按照元计的
        private double _openFare;
        public double OpenFare
        {
            get { return _openFare; }
            set { _openFare = value; }
        }

        // 弃仓开仓金额（元）
        //弃仓开仓保证金金额是按照元计的
        private double _dropFare;
        public double DropFare
        {
            get { return _dropFare; }
            set { _dropFare = value; }
        }

        // 今仓弃仓开仓金额（元）
        //今仓弃仓开仓保证金金额是按照元计的
        private double _dropTodayFare;
        public double DropTodayFare
        {
            get { return _dropTodayFare; }
            set { _dropTodayFare = value; }
        }

        // 组合面目
        private string _positionStr;
        public string PositionStr
        {
            get { return _positionStr; }
            set { _positionStr = value; }
        }

        // 保证金收取方式
        //“0”   按金额收取  
        //“1”   按比例收取
        private char _futufareType;
        /// <summary>
        /// The ratio fields and the fare fields are kept side by side; this class stores
        /// FutufareType but does not use it to choose between them.
        /// </summary>
        public char FutufareType
        {
            get { return _futufareType; }
            set { _futufareType = value; }
        }

        // 账户类别
        //“1”    专户
        //“2”    公共
        private char _futuProductType;
        public char FutuProductType
        {
            get { return _futuProductType; }
            set { _futuProductType = value; }
        }

        // 买卖方向
        //详见字典表买卖方向
        private char _entrustBs;
        public char EntrustBs
        {
            get { return _entrustBs; }
            set { _entrustBs = value; }
        }

        // 投机套保标志
        private char _hedgeType;
        public char HedgeType
        {
            get { return _hedgeType; }
            set { _hedgeType = value; }
        }

        // 顺加逆加手续费比例
        private double _openDropRatio;
        public double OpenDropRatio
        {
            get { return _openDropRatio; }
            set { _openDropRatio = value; }
        }

        // 顺加逆加手续费收取标准
        private double _openDropFare;
        public double OpenDropFare
        {
            get { return _openDropFare; }
            set { _openDropFare = value; }
        }
        #endregion

        /// <summary>
        /// Each property read here is assigned, so calling Parser again on the same instance
        /// replaces those values rather than merging with them. The read order differs from the
        /// declaration order, and no read depends on the result of another.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt(TagDictionary.Error_no, 0);
            ErrorInfo = unPacker.GetStr(TagDictionary.Error_info, "");
            // Char reads default to a space, which is none of the codes listed for FutufareType,
            // FutuProductType or StopFlag, so that default stays distinguishable from every listed
            // state.
            FutufareType = unPacker.GetChar(TagDictionary.Futufare_type, ' ');
            FutuProductType = unPacker.GetChar(TagDictionary.Futu_product_type, ' ');
            // These tags are given as literal strings rather than TagDictionary constants, so
            // their spelling is checked only against what the unpacker holds and not at compile
            // time.
            FundAccount = unPacker.GetStr("fund_account", "");
            MoneyType = unPacker.GetStr("money_type", "");
            FutuName = unPacker.GetStr("futu_name", "");
            StopFlag = unPacker.GetChar("stop_flag", ' ');
            OpenRatio = unPacker.GetDouble(TagDictionary.Open_ratio, 0d);
            AmountPerHand = unPacker.GetInt("amount_per_hand", 0);
            DropRatio = unPacker.GetDouble("drop_ratio", 0d);
            OpenFare = unPacker.GetDouble("open_fare", 0d);
            DropFare = unPacker.GetDouble("drop_fare", 0d);
            FutucodeType = unPacker.GetStr(TagDictionary.Futucode_type, "");
            FutuCode = unPacker.GetStr(TagDictionary.Futu_code, "");
            EntrustBs = unPacker.GetChar(TagDictionary.Entrust_bs, ' ');
            HedgeType = unPacker.GetChar(TagDictionary.Hedge_type, ' ');
            OpenDropRatio = unPacker.GetDouble(TagDictionary.Open_drop_ratio, 0d);
            DropTodayRatio = unPacker.GetDouble(TagDictionary.Drop_today_ratio, 0d);
            OpenDropFare = unPacker.GetDouble(TagDictionary.Open_drop_fare, 0d);
            DropTodayFare = unPacker.GetDouble(TagDictionary.Drop_today_fare, 0d);
            // PositionStr is stored as a plain string with an empty default; its contents are not
            // parsed here.
            PositionStr = unPacker.GetStr(TagDictionary.Position_str, "");
            ExchangeType = unPacker.GetStr(TagDictionary.Exchange_type, "");
        }
    }
}
