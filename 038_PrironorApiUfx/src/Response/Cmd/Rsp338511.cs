/*
 * Holds one Rsp338511 reply, which carries instruction, order and trade fields, and fills it from
 * a T2 unpacker. A caller creates the object, calls Parser with the unpacker of a received
 * message, and then reads the properties. Parser writes every property except RequestID, which
 * keeps its earlier value. Most properties come from one typed unpacker read each, keyed by a name
 * from zgnUYztRHj2. Message and Sequence are instead reset to an empty string and zero on every
 * call. ExtraParamLen and ExtraParam are read as two independent fields.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;


namespace Prironor.Api.Ufx.Response.Cmd
{
    /// <summary>
    /// State is twenty-four private fields, each with one get/set property and nothing else. Parser
    /// assigns twenty-three of them in one pass, so the object describes the last message parsed
    /// plus the caller's RequestID.
    /// </summary>
    public class Rsp338511 : IApiRsp
    {
        /// <summary>
        /// 本次请求的标记，整数值
        /// </summary>
        private int _requestId;

        /// <summary>
        /// 本次请求的标记，整数值
        /// </summary>
        public int RequestID
        {
            // NoInlining keeps the JIT from inlining this accessor; every getter, setter and
            // Parser in this class carries the same attribute, so each property access stays a
            // real method call.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _requestId; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _requestId = value; }
        }

        /// <summary>
        /// 错误码
        /// </summary>
        private int _errorNo;

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _errorNo; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _errorNo = value; }
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        private string _errorInfo;

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _errorInfo; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _errorInfo = value; }
        }

        /// <summary>
        /// 指令集代码
        /// </summary>
        private string _cmdId;

        /// <summary>
        /// 指令集代码
        /// </summary>
        public string CmdId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _cmdId; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _cmdId = value; }
        }

        /// <summary>
        /// 策略类型
        /// </summary>
        private string _strategyType;

        /// <summary>
        /// 策略类型
        /// </summary>
        public string StrategyType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _strategyType; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _strategyType = value; }
        }

        /// <summary>
        /// 产品代码
        /// </summary>
        private string _prodAccount;

        /// <summary>
        /// 产品代码
        /// </summary>
        public string ProdAccount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _prodAccount; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _prodAccount = value; }
        }

        /// <summary>
        /// 组合策略编号
        /// </summary>
        private string _combiNo;

        /// <summary>
        /// 组合策略编号
        /// </summary>
        public string CombiNo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _combiNo; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _combiNo = value; }
        }

        /// <summary>
        /// 席位号
        /// </summary>
        private string _traderId;

        /// <summary>
        /// 席位号
        /// </summary>
        public string TraderId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _traderId; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _traderId = value; }
        }

        /// <summary>
        /// 交易所类型
        /// </summary>
        private string _exchangeType;

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _exchangeType; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _exchangeType = value; }
        }

        /// <summary>
        /// 委托代码
        /// </summary>
        private string _entrustCode;

        /// <summary>
        /// 委托代码
        /// </summary>
        public string EntrustCode
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _entrustCode; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _entrustCode = value; }
        }

        /// <summary>
        /// 委托方向
        /// </summary>
        private char _entrustBs;

        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBs
        {
            // The field starts as '\0' until Parser runs. Parser passes ' ' to GetChar as its
            // second argument, so a space, not '\0', is what Parser supplies there.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _entrustBs; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _entrustBs = value; }
        }

        /// <summary>
        /// Unlike its neighbours this field and its property carry no summary. It is a double,
        /// while TradeAmount and CancelAmount are int, so arithmetic across them mixes types. For
        /// example, EntrustAmount 1000.0 minus TradeAmount 300 converts 300 to double and yields
        /// 700.0.
        /// </summary>
        private double _entrustAmount;

        /// <summary>
        /// Parser fills this with GetDouble, the same call it uses for EntrustPrice and TradePrice.
        /// </summary>
        public double EntrustAmount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _entrustAmount; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _entrustAmount = value; }
        }

        /// <summary>
        /// 委托价格
        /// </summary>
        private double _entrustPrice;

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _entrustPrice; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _entrustPrice = value; }
        }

        /// <summary>
        /// 扩展指令参数长度
        /// </summary>
        private int _extraParamLen;

        /// <summary>
        /// 扩展指令参数长度
        /// </summary>
        public int ExtraParamLen
        {
            // Stored separately from ExtraParam; neither setter looks at the other, so this count
            // can differ from ExtraParam.Length.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _extraParamLen; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _extraParamLen = value; }
        }

        /// <summary>
        /// 扩展指令参数
        /// </summary>
        private byte[] _extraParam;

        /// <summary>
        /// 扩展指令参数
        /// </summary>
        public byte[] ExtraParam
        {
            // The getter returns the same array reference the field holds, so a caller that
            // changes elements of the returned array changes this object's data too. Parser passes
            // null to GetRaw, so code reading this property has to allow for null.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _extraParam; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _extraParam = value; }
        }

        /// <summary>
        /// 指令状态
        /// </summary>
        private char _cmdStatus;

        /// <summary>
        /// 指令状态
        /// </summary>
        public char CmdStatus
        {
            // Parser fills this with GetChar and a space as the second argument, the same pattern
            // as EntrustBs.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _cmdStatus; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _cmdStatus = value; }
        }

        /// <summary>
        /// 风控返回信息
        /// </summary>
        private string _message;

        /// <summary>
        /// 风控返回信息
        /// </summary>
        public string Message
        {
            // Parser does not read this from the unpacker; it always sets an empty string. Any
            // other text here comes only from a caller's later assignment.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _message; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _message = value; }
        }

        /// <summary>
        /// 发起日期
        /// </summary>
        private int _initDate;

        /// <summary>
        /// 发起日期
        /// </summary>
        public int InitDate
        {
            // Dates and times in this class are plain int values; Parser stores what GetInt
            // returns without converting or checking them.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _initDate; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _initDate = value; }
        }

        /// <summary>
        /// 发起流水
        /// </summary>
        private int _sequence;

        /// <summary>
        /// 发起流水
        /// </summary>
        public int Sequence
        {
            // Parser always sets this to 0 rather than reading it. After any Parser call it is 0
            // until a caller assigns it.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _sequence; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _sequence = value; }
        }

        /// <summary>
        /// 委托日期
        /// </summary>
        private int _orderDate;

        /// <summary>
        /// 委托日期
        /// </summary>
        public int OrderDate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _orderDate; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _orderDate = value; }
        }

        /// <summary>
        /// 委托时间
        /// </summary>
        private int _orderTime;

        /// <summary>
        /// 委托时间
        /// </summary>
        public int OrderTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _orderTime; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _orderTime = value; }
        }

        /// <summary>
        /// 成交数量
        /// </summary>
        private int _tradeAmount;

        /// <summary>
        /// 成交数量
        /// </summary>
        public int TradeAmount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _tradeAmount; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _tradeAmount = value; }
        }

        /// <summary>
        /// 成交价格
        /// </summary>
        private double _tradePrice;

        /// <summary>
        /// 成交价格
        /// </summary>
        public double TradePrice
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _tradePrice; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _tradePrice = value; }
        }

        /// <summary>
        /// 撤单数量
        /// </summary>
        private int _cancelAmount;

        /// <summary>
        /// 撤单数量
        /// </summary>
        public int CancelAmount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _cancelAmount; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _cancelAmount = value; }
        }


        /// <summary>
        /// 解包
        /// </summary>
        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            {
                // Every line follows one pattern: zgnUYztRHj2 turns a number into the field name,
                // a typed unpacker getter reads that field, and the setter stores the result. The
                // second argument depends on the type: 0 for int and double, an empty string for
                // string, ' ' for char and null for raw bytes.
                ErrorNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
                ErrorInfo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
                // The string fields from CmdId to EntrustCode all go through GetStr. Nothing
                // trims, checks or converts the values, so each property holds exactly what the
                // unpacker returns.
                CmdId = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22380), "");
                StrategyType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22394), "");
                ProdAccount = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22418), "");
                CombiNo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22444), "");
                TraderId = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22462), "");
                ExchangeType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22482), "");
                EntrustCode = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22506), "");
                // EntrustBs is a char, read with GetChar; CmdStatus further down is read the same
                // way.
                EntrustBs = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22534), ' ');
                // EntrustAmount and EntrustPrice both come from GetDouble; the literal 0 is the
                // second argument in both calls.
                EntrustAmount = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22556), 0);
                EntrustPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22582), 0);

                // The length and the bytes are read under different names. The length is stored as
                // read and never compared with ExtraParam.Length, so the two values stay
                // consistent only as far as the message keeps them consistent.
                ExtraParamLen = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22792), 0);
                // GetRaw is the only call here given null as its second argument. Unlike the
                // string and number properties, ExtraParam is therefore not given a non-null value
                // by Parser.
                ExtraParam = unPacker.GetRaw(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22822), null);
                CmdStatus = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22606), ' ');
                // Message is cleared on every parse instead of being read, so a value set before
                // Parser runs is lost.
                Message = "";
                // InitDate is read from the unpacker, but its partner Sequence on the next line is
                // not.
                InitDate = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22846), 0);
                // Sequence is reset to 0 on every parse, like Message above, whatever the received
                // message contains.
                Sequence = 0;
                // OrderDate and OrderTime are read as separate ints; nothing here combines them
                // into one timestamp.
                OrderDate = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22634), 0);
                OrderTime = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22656), 0);
                // TradeAmount is read with GetInt, while EntrustAmount above uses GetDouble, so
                // the two amounts reach callers as different types.
                TradeAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22678), 0);
                // TradePrice uses GetDouble with 0, matching EntrustPrice.
                TradePrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22704), 0);
                // CancelAmount is the last assignment. Each line in this block writes a different
                // property and reads none, so reordering them does not change the state Parser
                // leaves behind.
                CancelAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22728), 0);

            }
        }
        


    }
}
