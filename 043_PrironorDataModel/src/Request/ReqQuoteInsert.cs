/*
 * Carries the inputs of a two-sided quote entry as a mutable property bag. It holds one request id
 * and the exchange, account and contract, then a bid leg and an ask leg with matching flag, hedge,
 * price, volume and reference members, and finally inquiry, counter-quote, occasion and
 * quote-reference strings. Each public property reads and writes exactly one private field with no
 * checks or conversion, so whatever a caller assigns is what a later reader gets. Nothing runs on
 * construction, so unset members keep C# defaults: 0 for numbers, '\0' for chars and null for
 * strings.
 */
namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 报价录入请求
    /// </summary>
    public class ReqQuoteInsert
    {
        #region --私有变量--
        /// <summary>
        /// Stays 0 until RequestID is assigned; the class never generates or checks it.
        /// </summary>
        private int _requestId;
        private string _exchangeId;
        private string _futuresAccount;
        private string _code;
        /// <summary>
        /// The bid fields from here to _bidOrderRef mirror the ask fields below one for one, so a
        /// change to one leg's shape usually needs the same change on the other.
        /// </summary>
        private char _bidOffsetFlag;
        private char _bidHedgeType;
        /// <summary>
        /// Stored as a double, so prices carry binary floating-point rounding; a value such as 0.1
        /// is not held exactly.
        /// </summary>
        private double _bidOrderPrice;
        /// <summary>
        /// No range check: zero or negative volumes are stored as given.
        /// </summary>
        private int _bidOrderVolume;
        private string _bidOrderRef;
        private char _askOffsetFlag;
        private char _askHedgeType;
        private double _askOrderPrice;
        private int _askOrderVolume;
        private string _askOrderRef;
        /// <summary>
        /// These four trailing strings stay null unless a caller sets them, and their setters
        /// accept any value, including null and empty.
        /// </summary>
        private string _inquiryId;
        private string _forQuoteSysId;
        private string _entrustOccasion;
        private string _quoteReference;
        #endregion

		#region --公开成员--

        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID
		{
		    get {
		        return _requestId;
		    }
			set {
			    _requestId = value;
			}
		}

        /// <summary>
        /// 交易所
        /// </summary>
        public string ExchangeID
		{
		    get {
		        return _exchangeId;
		    }
			set {
			    _exchangeId = value;
			}
		}

        /// <summary>
        /// 主账号
        /// </summary>
        public string FuturesAccount
		{
		    get {
		        return _futuresAccount;
		    }
			set {
			    _futuresAccount = value;
			}
		}

        /// <summary>
        /// 合约标识
        /// </summary>
        public string Code
		{
		    get {
		        return _code;
		    }
			set {
			    _code = value;
			}
		}

        /// <summary>
        /// 买入开平标志
        /// </summary>
        public char BidOffsetFlag
		{
		    get {
		        return _bidOffsetFlag;
		    }
			// Any char is accepted here; the setter does not restrict it to a known set of flag
			// codes.
			set {
			    _bidOffsetFlag = value;
			}
		}

        /// <summary>
        /// 买入投机套保标志
        /// </summary>
        public char BidHedgeType
		{
		    get {
		        return _bidHedgeType;
		    }
			set {
			    _bidHedgeType = value;
			}
		}

        /// <summary>
        /// 买入委托价格
        /// </summary>
        public double BidOrderPrice
		{
		    get {
		        return _bidOrderPrice;
		    }
			set {
			    _bidOrderPrice = value;
			}
		}

        /// <summary>
        /// 买入委托数量
        /// </summary>
        public int BidOrderVolume
		{
		    get {
		        return _bidOrderVolume;
		    }
			set {
			    _bidOrderVolume = value;
			}
		}

        /// <summary>
        /// 买入委托引用
        /// </summary>
        public string BidOrderRef
		{
		    get {
		        return _bidOrderRef;
		    }
			set {
			    _bidOrderRef = value;
			}
		}

        /// <summary>
        /// 卖出开平标志
        /// </summary>
        public char AskOffsetFlag
		{
		    get {
		        return _askOffsetFlag;
		    }
			set {
			    _askOffsetFlag = value;
			}
		}

        /// <summary>
        ///  卖出投机套保标志
        /// </summary>
        public char AskHedgeType
		{
		    get {
		        return _askHedgeType;
		    }
			set {
			    _askHedgeType = value;
			}
		}

        /// <summary>
        /// 卖出委托价格
        /// </summary>
        public double AskOrderPrice
		{
		    get {
		        return _askOrderPrice;
		    }
			set {
			    _askOrderPrice = value;
			}
		}

        /// <summary>
        /// 卖出委托数量
        /// </summary>
        public int AskOrderVolume
		{
		    get {
		        return _askOrderVolume;
		    }
			set {
			    _askOrderVolume = value;
			}
		}

        /// <summary>
        ///  卖出委托引用
        /// </summary>
        public string AskOrderRef
		{
		    get {
		        return _askOrderRef;
		    }
			set {
			    _askOrderRef = value;
			}
		}

        /// <summary>
        ///  询价编号
        /// </summary>
        public string InquiryId
		{
		    get {
		        return _inquiryId;
		    }
			set {
			    _inquiryId = value;
			}
		}

        /// <summary>
        /// 对方报价编号
        /// </summary>
        public string ForQuoteSysID
		{
		    get {
		        return _forQuoteSysId;
		    }
			set {
			    _forQuoteSysId = value;
			}
		}

        /// <summary>
        /// 委托场合
        /// </summary>
        public string EntrustOccasion
		{
		    get {
		        return _entrustOccasion;
		    }
			set {
			    _entrustOccasion = value;
			}
		}

        /// <summary>
        /// 报价引用
        /// </summary>
        public string QuoteReference
		{
		    get {
		        return _quoteReference;
		    }
			set {
			    _quoteReference = value;
			}
		}

		#endregion
    }
}
