/*
 * Holds one reply record as typed fields and fills them from an IT2UnPacker. The class implements
 * IApiRsp: a caller creates an instance, calls Parser with an unpacker, then reads the public
 * properties. Parser reads each field by its snake_case wire name and stores it through the
 * matching property setter. Text, whole-number, decimal and single-character codes each go into a
 * field of the matching .NET type. RequestID is the one property Parser leaves alone.
 */
using System;
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Each property wraps one private field below with no checks. Any value, including a null
    /// string, can be assigned directly as well as through Parser.
    /// </summary>
    public class Rsp6411506 : IApiRsp
    {
        /// <summary>
        /// Per its property's documentation, the component supplies the request sequence number.
        /// Unlike the other fields, it arrives through the setter, not from the unpacked data.
        /// </summary>
        private int requestID;
        /// <summary>
        /// Holds the numeric error code. Because it is an int, a success code written as 0000 is
        /// stored and compared as 0.
        /// </summary>
        private int errorNo;
        private string errorInfo;
        private string tradeUnit;
        private string moneyType;
        private string exchangeType;
        private string futuCode;
        private string futuName;
        private string futucodeType;
        /// <summary>
        /// This field and the four char fields after positionStr each hold a one-character code
        /// rather than a string. Parser passes a space as the second argument when reading all of
        /// them.
        /// </summary>
        private char stopFlag;
        private double openRatio;
        /// <summary>
        /// The contract multiplier is an int, while the ratio and amount fields around it are
        /// double. Those values therefore carry binary floating-point rounding; for example, 0.1 is
        /// held only approximately.
        /// </summary>
        private int amountPerHand;
        private double dropRatio;
        private double dropTodayRatio;
        private double openFare;
        private double dropFare;
        private double dropTodayFare;
        /// <summary>
        /// The position direction is kept as a string, although the order-type and hedge codes that
        /// follow it are single chars.
        /// </summary>
        private string positionStr;
        private char futufareType;
        private char futuProductType;
        private char entrustBs;
        private char hedgeType;
        private double openDropRatio;
        private double openDropFare;

        /// <summary>
        /// 请求序号，COMPONENT传入
        /// </summary>
        public Int32 RequestID
        {
            // NoInlining tells the JIT to keep this accessor as a separate call instead of folding
            // its body into callers. The same attribute sits on every accessor and on Parser. It
            // changes only how the calls are compiled, not what they return.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return requestID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { requestID = value; }
        }
        /// <summary>
        /// 发送成功：0000-；发送失败：错误代码
        /// </summary>
        public Int32 ErrorNo
        {
            // A nonzero value is the failure code, with the text in ErrorInfo. Both are filled by
            // the first two reads in Parser.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return errorNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { errorNo = value; }
        }
        /// <summary>
        /// 错误提示
        /// </summary>
        public String ErrorInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return errorInfo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { errorInfo = value; }
        }
        /// <summary>
        /// 交易单位（外盘参数）
        /// </summary>
        public String TradeUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return tradeUnit; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { tradeUnit = value; }
        }
        /// <summary>
        /// 交易币种 (取字典：FutuMoneyType)
        /// </summary>
        public String MoneyType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return moneyType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { moneyType = value; }
        }
        /// <summary>
        /// 交易所代码 (取字典：FutuExchangeType)
        /// </summary>
        public String ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return exchangeType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { exchangeType = value; }
        }
        /// <summary>
        /// 合约代码
        /// </summary>
        public String FutuCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return futuCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { futuCode = value; }
        }
        /// <summary>
        /// 合约名称
        /// </summary>
        public String FutuName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return futuName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { futuName = value; }
        }
        /// <summary>
        /// 交易代码类型（取字典：:FutuCodeType）
        /// </summary>
        public String FutucodeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return futucodeType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { futucodeType = value; }
        }
        /// <summary>
        /// 停牌标志(取字典：YesOrNo)
        /// </summary>
        public Char StopFlag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return stopFlag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { stopFlag = value; }
        }
        /// <summary>
        /// 合约开仓保证金比例
        /// </summary>
        public Double OpenRatio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return openRatio; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { openRatio = value; }
        }
        /// <summary>
        /// 合约乘数(每手对应的数量)
        /// </summary>
        public Int32 AmountPerHand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return amountPerHand; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { amountPerHand = value; }
        }
        /// <summary>
        /// 维持保证金比例
        /// </summary>
        public Double DropRatio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return dropRatio; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { dropRatio = value; }
        }
        /// <summary>
        /// 维持保证金比例(当日)
        /// </summary>
        public Double DropTodayRatio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return dropTodayRatio; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { dropTodayRatio = value; }
        }
        /// <summary>
        /// 开仓保证金金额
        /// </summary>
        public Double OpenFare
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return openFare; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { openFare = value; }
        }
        /// <summary>
        /// 维持保证金金额
        /// </summary>
        public Double DropFare
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return dropFare; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { dropFare = value; }
        }
        /// <summary>
        /// 维持保证金金额(当日)
        /// </summary>
        public Double DropTodayFare
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return dropTodayFare; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { dropTodayFare = value; }
        }
        /// <summary>
        /// 持仓方向(取字典：:PositionStr)
        /// </summary>
        public String PositionStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return positionStr; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { positionStr = value; }
        }
        /// <summary>
        /// 保证金类型
        /// </summary>
        public Char FutufareType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return futufareType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { futufareType = value; }
        }
        /// <summary>
        /// 期货期权类型
        /// </summary>
        public Char FutuProductType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return futuProductType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { futuProductType = value; }
        }
        /// <summary>
        /// 委托类别(取字典：EntrustBs)
        /// </summary>
        public Char EntrustBs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return entrustBs; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { entrustBs = value; }
        }
        /// <summary>
        /// 委托投机套保(取字典：HedgeType)
        /// </summary>
        public Char HedgeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return hedgeType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { hedgeType = value; }
        }
        /// <summary>
        /// 开仓维持保证金比例
        /// </summary>
        public Double OpenDropRatio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return openDropRatio; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { openDropRatio = value; }
        }
        /// <summary>
        /// 开仓维持金额
        /// </summary>
        public Double OpenDropFare
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return openDropFare; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { openDropFare = value; }
        }

        /// <summary>
        /// Every call overwrites all the parsed fields, so reusing an instance for a second reply
        /// replaces the earlier values rather than merging them. unPacker is dereferenced without a
        /// check, so passing null throws NullReferenceException at the first GetInt.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The second argument of each Get call follows one pattern: 0 for numeric fields, an
            // empty string for text and a space for chars. For error_no that 0 is the same value
            // as the success code.
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            TradeUnit = unPacker.GetStr("trade_unit", "");
            MoneyType = unPacker.GetStr("money_type", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            FutuName = unPacker.GetStr("futu_name", "");
            FutucodeType = unPacker.GetStr("futucode_type", "");
            // stop_flag is read with GetChar, so only a single character is kept. The property's
            // documentation ties its values to the YesOrNo dictionary.
            StopFlag = unPacker.GetChar("stop_flag", ' ');
            OpenRatio = unPacker.GetDouble("open_ratio", 0);
            // amount_per_hand is read with GetInt, so it stays a whole count per lot. The ratio
            // and fare fields are read with GetDouble.
            AmountPerHand = unPacker.GetInt("amount_per_hand", 0);
            DropRatio = unPacker.GetDouble("drop_ratio", 0);
            DropTodayRatio = unPacker.GetDouble("drop_today_ratio", 0);
            OpenFare = unPacker.GetDouble("open_fare", 0);
            DropFare = unPacker.GetDouble("drop_fare", 0);
            DropTodayFare = unPacker.GetDouble("drop_today_fare", 0);
            // RequestID is never set here, so after parsing it keeps whatever it held before, or
            // its type default (0) on a fresh instance.
            PositionStr = unPacker.GetStr("position_str", "");
            // These four codes use GetChar with a space as the second argument, the same
            // convention as stop_flag.
            FutufareType = unPacker.GetChar("futufare_type", ' ');
            FutuProductType = unPacker.GetChar("futu_product_type", ' ');
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            HedgeType = unPacker.GetChar("hedge_type", ' ');
            // These last two reads cover the opening maintenance ratio and amount. Parser returns
            // void, so the outcome of the reply is read afterwards from ErrorNo and ErrorInfo on
            // this object.
            OpenDropRatio = unPacker.GetDouble("open_drop_ratio", 0);
            OpenDropFare = unPacker.GetDouble("open_drop_fare", 0);
        }

    }
}
