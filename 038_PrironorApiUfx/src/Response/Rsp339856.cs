using System;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 期货平仓查询-339856
    /// </summary>
    public class Rsp339856 : IApiRsp
    {
        //The RequestID property value  
        private int _RequestID;
        /// <summary>
        /// RequestID is never set by Parser. It keeps whatever value the caller assigned, or 0 if
        /// none was assigned.
        /// </summary>
        public int RequestID
        {
            get { return _RequestID; }
            set { _RequestID = value; }
        }

        //The Error No. property value  
        private int _ErrorNo;
        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo
        {
            get { return _ErrorNo; }
            set { _ErrorNo = value; }
        }

        //The Error Info property value  
        private string _ErrorInfo;
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get { return _ErrorInfo; }
            set { _ErrorInfo = value; }
        }

        //The Position Str property value  
        private string _PositionStr;
        /// <summary>
        /// 持仓串
        /// </summary>
        public string PositionStr
        {
            get { return _PositionStr; }
            set { _PositionStr = value; }
        }

        //The Entrust Date property value  
        private int _InitDate;
        /// <summary>
        /// 委托日期
        /// </summary>
        public int InitDate
        {
            get { return _InitDate; }
            set { _InitDate = value; }
        }

        //The Serial No. property value  
        private int _SerialNo;
        /// <summary>
        /// 委托序列号
        /// </summary>
        public int SerialNo
        {
            get { return _SerialNo; }
            set { _SerialNo = value; }
        }

        //The Futures Exchange Type property value  
        private string _FutuExchType;
        /// <summary>
        /// 期货交易类型
        /// </summary>
        public string FutuExchType
        {
            get { return _FutuExchType; }
            set { _FutuExchType = value; }
        }

        //The Futures Account property value  
        private string _FuturesAccount;
        /// <summary>
        /// 期货资金账号
        /// </summary>
        public string FuturesAccount
        {
            get { return _FuturesAccount; }
            set { _FuturesAccount = value; }
        }

        //The Futures Code property value  
        private string _FutuCode;
        /// <summary>
        /// 交易代码
        /// </summary>
        public string FutuCode
        {
            get { return _FutuCode; }
            set { _FutuCode = value; }
        }

        //The Money Type property value  
        private string _MoneyType;
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType
        {
            get { return _MoneyType; }
            set { _MoneyType = value; }
        }

        //The Futures Direction property value  
        private char _FuturesDirection;
        /// <summary>
        /// 实时类型
        ///    多、空、期权买、期权卖、备兑开仓、认购锁定、认沽锁定、
        ///    备兑平仓、备兑证实、备兑证虚
        /// </summary>
        public char FuturesDirection
        {
            get { return _FuturesDirection; }
            set { _FuturesDirection = value; }
        }

        //The Entrust Bs property value  
        private char _EntrustBs;
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs
        {
            get { return _EntrustBs; }
            set { _EntrustBs = value; }
        }

        //The Hedge Flag property value  
        private char _HedgeType;
        /// <summary>
        /// 套保类型
        /// </summary>
        public char HedgeType
        {
            get { return _HedgeType; }
            set { _HedgeType = value; }
        }

        //The Futures Business Price property value  
        private double _FutuBusinessPrice;
        /// <summary>
        /// 成交价格
        /// </summary>
        public double FutuBusinessPrice
        {
            get { return _FutuBusinessPrice; }
            set { _FutuBusinessPrice = value; }
        }

        //The Amount Per Hand property value  
        private int _AmountPerHand;
        /// <summary>
        /// 每手数量
        /// </summary>
        public int AmountPerHand
        {
            get { return _AmountPerHand; }
            set { _AmountPerHand = value; }
        }

        //The Business Flag property value  
        private int _BusinessFlag;
        /// <summary>
        /// 成交标志
        /// </summary>
        public int BusinessFlag
        {
            get { return _BusinessFlag; }
            set { _BusinessFlag = value; }
        }

        //The Business Time property value  
        private int _BusinessTime;
        /// <summary>
        /// 成交时间
        /// </summary>
        public int BusinessTime
        {
            get { return _BusinessTime; }
            set { _BusinessTime = value; }
        }

        //The Business Amount property value  
        private int _BusinessAmount;
        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount
        {
            get { return _BusinessAmount; }
            set { _BusinessAmount = value; }
        }

        //The Business Fare property value  
        private double _BusinessFare;
        /// <summary>
        /// 手续费
        /// </summary>
        public double BusinessFare
        {
            get { return _BusinessFare; }
            set { _BusinessFare = value; }
        }

        //The Drop Income property value  
        private double _DropIncome;
        /// <summary>
        /// 盯市平盈
        /// </summary>
        public double DropIncome
        {
            get { return _DropIncome; }
            set { _DropIncome = value; }
        }

        //The Drop Income Float property value  
        private double _DropIncomeFloat;
        /// <summary>
        /// 浮动盯市平盈
        /// </summary>
        public double DropIncomeFloat
        {
            get { return _DropIncomeFloat; }
            set { _DropIncomeFloat = value; }
        }

        //The Business Id property value  
        private string _BusinessId;
        /// <summary>
        /// 成交编号
        /// </summary>
        public string BusinessId
        {
            get { return _BusinessId; }
            set { _BusinessId = value; }
        }

        //The Entrust No. property value  
        private int _EntrustNo;
        /// <summary>
        /// 委托号
        /// </summary>
        public int EntrustNo
        {
            get { return _EntrustNo; }
            set { _EntrustNo = value; }
        }

        //The Deliver Fare property value  
        private double _DeliverFare;
        /// <summary>
        /// 交割手续费
        /// </summary>
        public double DeliverFare
        {
            get { return _DeliverFare; }
            set { _DeliverFare = value; }
        }

        /// <summary>
        /// 解析数据
        /// </summary>
        /// <param name="unPacker">响应数据</param>
        /// <param name="t2">T2数据处理工具类(注意：即将过期、不建议使用）</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Every field is read with a fallback, so a record that lacks a field still parses.
            // The fallback is stored as if it were the real value: 0 for numbers, "" for strings,
            // ' ' for chars. A zero price or quantity can therefore mean either "absent" or "sent
            // as zero", and the code cannot tell them apart.
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            // PositionStr is kept as an opaque string. Its content is not interpreted here.
            PositionStr = unPacker.GetStr("position_str", "");
            InitDate = unPacker.GetInt("init_date", 0);
            SerialNo = unPacker.GetInt("serial_no", 0);
            FutuExchType = unPacker.GetStr("futu_exch_type", "");
            FuturesAccount = unPacker.GetStr("futures_account", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            MoneyType = unPacker.GetStr("money_type", "");
            // The three single-character codes default to a space, not '\0'. Code that compares
            // against the direction, buy/sell or hedge letters should treat ' ' as "not supplied".
            FuturesDirection = unPacker.GetChar("futures_direction", ' ');
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            HedgeType = unPacker.GetChar("hedge_type", ' ');
            // The price and money fields are read as double. Sums of fees or profit across many
            // records carry binary floating-point rounding; for example, 0.1 + 0.2 gives
            // 0.30000000000000004.
            FutuBusinessPrice = unPacker.GetDouble("futu_business_price", 0.00);
            AmountPerHand = unPacker.GetInt("amount_per_hand", 0);
            BusinessFlag = unPacker.GetInt("business_flag", 0);
            // BusinessTime is an int, like InitDate. Any leading zeros in the gateway's packed
            // time are lost, so formatting it for display needs zero padding to a fixed width.
            BusinessTime = unPacker.GetInt("business_time", 0);
            // BusinessAmount and AmountPerHand arrive as separate values. If a total underlying
            // quantity is ever derived from them, it is their product; for example, 3 × 10 = 30.
            // The multiplication should be done in a wider type if large values are possible.
            BusinessAmount = unPacker.GetInt("business_amount", 0);
            BusinessFare = unPacker.GetDouble("business_fare", 0.00);
            DropIncome = unPacker.GetDouble("drop_income", 0.00);
            DropIncomeFloat = unPacker.GetDouble("drop_income_float", 0.00);
            BusinessId = unPacker.GetStr("business_id", "");
            EntrustNo = unPacker.GetInt("entrust_no", 0);
            DeliverFare = unPacker.GetDouble("deliver_fare", 0.00);
        }
    }


}
