/*
 * Holds one pushed order record (identifiers, account fields, single-character status codes,
 * prices, margins, fees and amounts) and fills it from a T2 unpacker. A caller creates an instance
 * with the empty constructor and then calls Parser with an unpacker. Parser reads each key with
 * GetStr, GetInt, GetChar or GetDouble, by the property's type, and stores each result through the
 * matching property setter. Every key name comes from the same lookup call, given a numeric
 * argument. The properties are plain get/set wrappers over private fields, and none of them checks
 * or converts the value it is given.
 */
namespace Prironor.Api.Ufx.Response
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Implements IApiRsp through the virtual Parser shown below. No member checks values against
    /// each other, for example amounts against status codes, so whatever Parser reads is stored as
    /// it is.
    /// </summary>
    public class Push10000 : IApiRsp
    {
        /// <summary>
        /// The only public field, and it has no property wrapper. Nothing in this class reads or
        /// writes it, so it is false on a new instance until the code holding the instance assigns
        /// it, and Parser does not reset it.
        /// </summary>
        public bool IsEnd;
        /// <summary>
        /// String fields start as null on a fresh instance. Those that Parser assigns are given the
        /// value GetStr returns, with an empty string passed as the second argument, so after
        /// parsing they need not be null.
        /// </summary>
        private string topicName;
        /// <summary>
        /// Int fields start at 0, and Parser passes 0 as GetInt's second argument. A 0 therefore
        /// does not show whether the field was parsed.
        /// </summary>
        private int issueType;
        private int initDate;
        private string tradeUnit;
        private string traderId;
        private string prodAccount;
        private string brokerId;
        private string fundAccount;
        /// <summary>
        /// Char fields start as '\0', but Parser passes ' ' as GetChar's second argument. After
        /// Parser runs, a code field can hold a space where a fresh instance holds '\0', so any
        /// check against one of the two values depends on whether Parser has run.
        /// </summary>
        private char accessPlatType;
        private int branchNo;
        private int entrustNo;
        private string moneyType;
        private char futuresDirection;
        private char entrustBs;
        private char hedgeType;
        private char entrustStatus;
        private char entrustType;
        private char forcedropReason;
        private char volumeCondition;
        private char timeCondition;
        private int batchNo;
        private int origEntrustNo;
        /// <summary>
        /// The three time fields are plain ints. Nothing here splits them into hours, minutes or
        /// seconds or checks their range.
        /// </summary>
        private int entrustTime;
        private int reportTime;
        private int feedbackTime;
        /// <summary>
        /// Margin and fare fields are doubles, so sums of them carry binary rounding. For example,
        /// 0.1 + 0.2 yields 0.30000000000000004, so comparing totals with == can fail where decimal
        /// arithmetic would not.
        /// </summary>
        private double entrustMargin;
        private double entrustFare;
        private double exchEntrustMargin;
        private double currEntrustMargin;
        private double currEntrustFare;
        private double currExchEntrustMargin;
        private double futuEntrustPrice;
        private double businessBalance;
        private double entrustPrice2;
        /// <summary>
        /// Amount fields are ints, stored as read. Nothing here makes business plus withdraw
        /// amounts add up to the entrust amount.
        /// </summary>
        private int entrustAmount;
        private int businessAmount;
        private int withdrawAmount;
        private int fexMinVolume;
        private string operatorNo;
        private string exchangeType;
        private string ptinvestAccount;
        private string futuCode;
        /// <summary>
        /// Parser never assigns futuName, so it stays null unless FutuName is set directly.
        /// </summary>
        private string futuName;
        private string entrustProp;
        private string confirmId;
        private string errorMessage;
        private char organProp;
        private int directNo;
        private char weaveType;
        private string arbitCode;
        private string secondCode;
        /// <summary>
        /// A double read by Parser with 0.0 as the second argument, like the other price fields.
        /// </summary>
        private double springPrice;
        /// <summary>
        /// Parser does not assign validData, so it changes only through the ValidData setter.
        /// </summary>
        private int validData;
        private char realMode;
        /// <summary>
        /// From errorNo down to currEntrustPremium, Parser assigns only ptEntrustReference,
        /// ptSessionNo, entrustSerialNo, combiNo and currDate. The others change only through their
        /// setters and otherwise keep null, 0 or 0.0.
        /// </summary>
        private int errorNo;
        private string errorInfo;
        private int requestID;
        private string ptEntrustReference;
        private int ptSessionNo;
        private int entrustSerialNo;
        private string combiNo;
        private string futuresAccount;
        private string reportId;
        private string firmId;
        private int clientGroup;
        private string entrustOccasion;
        private string positionStr;
        private double deltaEntrustFare;
        private double deltaEntrustMargin;
        private double deltaEntrustPremium;
        private string withdrawReference;
        private double currEntrustPremium;
        private int currDate;

        /// <summary>
        /// The first key Parser reads, through GetStr with an empty string as the second argument.
        /// </summary>
        public string TopicName
        {
            // NoInlining stops the JIT from inlining this accessor, so each read of TopicName is a
            // real method call and appears as its own frame in stack traces. The same attribute is
            // on every accessor, on Parser and on the constructor.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.topicName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.topicName = value;
            }
        }

        /// <summary>
        /// Set by Parser through GetInt. On a fresh instance it is 0.
        /// </summary>
        public int IssueType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.issueType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.issueType = value;
            }
        }

        /// <summary>
        /// Parser stores this as a plain int. No date parsing, range check or conversion to
        /// DateTime happens here, so callers handle the format themselves.
        /// </summary>
        public int InitDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.initDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.initDate = value;
            }
        }

        /// <summary>
        /// Parser reads it as a string right after InitDate. Any string, including an empty one, is
        /// accepted by the setter.
        /// </summary>
        public string TradeUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.tradeUnit;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.tradeUnit = value;
            }
        }

        /// <summary>
        /// Read by Parser with GetStr. The setter stores the reference unchanged, so null is
        /// possible when the property is set directly.
        /// </summary>
        public string TraderId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.traderId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.traderId = value;
            }
        }

        /// <summary>
        /// Read by Parser with GetStr and an empty string as the second argument.
        /// </summary>
        public string ProdAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.prodAccount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.prodAccount = value;
            }
        }

        /// <summary>
        /// Read by Parser with GetStr. No trimming or case change is applied here.
        /// </summary>
        public string BrokerId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.brokerId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.brokerId = value;
            }
        }

        /// <summary>
        /// Parser reads this after AccessPlatType, although its field is declared before
        /// accessPlatType.
        /// </summary>
        public string FundAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.fundAccount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.fundAccount = value;
            }
        }

        /// <summary>
        /// Holds one character. It is '\0' on a fresh instance and at least whatever GetChar
        /// returns after Parser, which passes ' ' as the second argument.
        /// </summary>
        public char AccessPlatType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.accessPlatType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.accessPlatType = value;
            }
        }

        /// <summary>
        /// Read by Parser with GetInt. The setter accepts any int, negatives included.
        /// </summary>
        public int BranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.branchNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.branchNo = value;
            }
        }

        /// <summary>
        /// Read by Parser with GetInt. This and OrigEntrustNo are separate ints, and nothing here
        /// links the two.
        /// </summary>
        public int EntrustNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustNo = value;
            }
        }

        /// <summary>
        /// A string, although the other code-like fields of this record are chars. Parser reads it
        /// with GetStr.
        /// </summary>
        public string MoneyType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.moneyType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.moneyType = value;
            }
        }

        /// <summary>
        /// One of a run of single-char codes that Parser reads in a row. Each is read through
        /// GetChar with ' ' as the second argument.
        /// </summary>
        public char FuturesDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.futuresDirection;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.futuresDirection = value;
            }
        }

        /// <summary>
        /// A single char read by Parser. A code longer than one character cannot be held by this
        /// property.
        /// </summary>
        public char EntrustBs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustBs;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustBs = value;
            }
        }

        public char HedgeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.hedgeType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.hedgeType = value;
            }
        }

        /// <summary>
        /// Parser reads it with GetChar. No set of allowed status characters is enforced, so any
        /// char is stored.
        /// </summary>
        public char EntrustStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustStatus;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustStatus = value;
            }
        }

        /// <summary>
        /// Read by Parser with GetChar, right after EntrustStatus.
        /// </summary>
        public char EntrustType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustType = value;
            }
        }

        public char ForcedropReason
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.forcedropReason;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.forcedropReason = value;
            }
        }

        /// <summary>
        /// Read by Parser with GetChar. It is independent of TimeCondition, which Parser reads
        /// next.
        /// </summary>
        public char VolumeCondition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.volumeCondition;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.volumeCondition = value;
            }
        }

        public char TimeCondition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.timeCondition;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.timeCondition = value;
            }
        }

        /// <summary>
        /// Read by Parser with GetInt, before OrigEntrustNo and the three time fields.
        /// </summary>
        public int BatchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.batchNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.batchNo = value;
            }
        }

        /// <summary>
        /// Read by Parser with GetInt and stored without comparing it to EntrustNo.
        /// </summary>
        public int OrigEntrustNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.origEntrustNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.origEntrustNo = value;
            }
        }

        /// <summary>
        /// A plain int time that Parser reads with GetInt. No check that it comes before ReportTime
        /// or FeedbackTime is made.
        /// </summary>
        public int EntrustTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustTime = value;
            }
        }

        public int ReportTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.reportTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.reportTime = value;
            }
        }

        public int FeedbackTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.feedbackTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.feedbackTime = value;
            }
        }

        /// <summary>
        /// The first double Parser reads, with 0.0 as the second argument to GetDouble.
        /// </summary>
        public double EntrustMargin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustMargin;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustMargin = value;
            }
        }

        public double EntrustFare
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustFare;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustFare = value;
            }
        }

        public double ExchEntrustMargin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.exchEntrustMargin;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.exchEntrustMargin = value;
            }
        }

        /// <summary>
        /// Parser fills this and CurrEntrustFare and CurrExchEntrustMargin independently of the
        /// non-Curr margin and fare values. No difference or sum between them is computed here.
        /// </summary>
        public double CurrEntrustMargin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.currEntrustMargin;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.currEntrustMargin = value;
            }
        }

        public double CurrEntrustFare
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.currEntrustFare;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.currEntrustFare = value;
            }
        }

        public double CurrExchEntrustMargin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.currExchEntrustMargin;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.currExchEntrustMargin = value;
            }
        }

        /// <summary>
        /// A double price. A value such as 3512.2 may not be exactly representable in binary, so
        /// callers that round or compare it should allow for a tiny error.
        /// </summary>
        public double FutuEntrustPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.futuEntrustPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.futuEntrustPrice = value;
            }
        }

        /// <summary>
        /// Read by Parser with GetDouble. It is not recomputed from a price and an amount here.
        /// </summary>
        public double BusinessBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.businessBalance;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.businessBalance = value;
            }
        }

        public double EntrustPrice2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustPrice2;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustPrice2 = value;
            }
        }

        /// <summary>
        /// Read by Parser with GetInt. Counts above int.MaxValue, 2147483647, cannot be held by
        /// this property.
        /// </summary>
        public int EntrustAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustAmount = value;
            }
        }

        public int BusinessAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.businessAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.businessAmount = value;
            }
        }

        /// <summary>
        /// Read by Parser with GetInt. Nothing stops WithdrawAmount plus BusinessAmount from
        /// exceeding EntrustAmount.
        /// </summary>
        public int WithdrawAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.withdrawAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.withdrawAmount = value;
            }
        }

        public int FexMinVolume
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.fexMinVolume;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.fexMinVolume = value;
            }
        }

        /// <summary>
        /// Parser reads this string with GetStr, after the int amount fields.
        /// </summary>
        public string OperatorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.operatorNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.operatorNo = value;
            }
        }

        public string ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.exchangeType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.exchangeType = value;
            }
        }

        /// <summary>
        /// Read by Parser with GetStr and an empty string as the second argument.
        /// </summary>
        public string PtinvestAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ptinvestAccount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ptinvestAccount = value;
            }
        }

        public string FutuCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.futuCode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.futuCode = value;
            }
        }

        /// <summary>
        /// Parser does not assign FutuName, although it reads FutuCode. FutuName stays null until
        /// set directly.
        /// </summary>
        public string FutuName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.futuName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.futuName = value;
            }
        }

        public string EntrustProp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustProp;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustProp = value;
            }
        }

        public string ConfirmId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.confirmId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.confirmId = value;
            }
        }

        /// <summary>
        /// Parser fills this string, but ErrorNo and ErrorInfo below are not filled by Parser.
        /// </summary>
        public string ErrorMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.errorMessage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.errorMessage = value;
            }
        }

        /// <summary>
        /// Read by Parser with GetChar. On a fresh instance it is '\0'.
        /// </summary>
        public char OrganProp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.organProp;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.organProp = value;
            }
        }

        public int DirectNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.directNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.directNo = value;
            }
        }

        /// <summary>
        /// Read by Parser with GetChar, between DirectNo and ArbitCode.
        /// </summary>
        public char WeaveType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.weaveType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.weaveType = value;
            }
        }

        /// <summary>
        /// Parser reads this with a second argument taken from the lookup call, not the
        /// empty-string literal used for most other strings.
        /// </summary>
        public string ArbitCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.arbitCode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.arbitCode = value;
            }
        }

        public string SecondCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.secondCode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.secondCode = value;
            }
        }

        /// <summary>
        /// Read by Parser with GetDouble, immediately after SecondCode.
        /// </summary>
        public double SpringPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.springPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.springPrice = value;
            }
        }

        /// <summary>
        /// Not assigned by Parser. It is 0 unless set directly.
        /// </summary>
        public int ValidData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.validData;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.validData = value;
            }
        }

        /// <summary>
        /// Read by Parser with GetChar, right before PtEntrustReference.
        /// </summary>
        public char RealMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.realMode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.realMode = value;
            }
        }

        /// <summary>
        /// Not filled by Parser. It stays 0 on a parsed instance unless the holder sets it.
        /// </summary>
        public int ErrorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.errorNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.errorNo = value;
            }
        }

        /// <summary>
        /// Not filled by Parser, unlike ErrorMessage. It stays null unless set directly.
        /// </summary>
        public string ErrorInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.errorInfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.errorInfo = value;
            }
        }

        /// <summary>
        /// Not filled by Parser. Its value comes only from the setter, 0 by default.
        /// </summary>
        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.requestID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.requestID = value;
            }
        }

        /// <summary>
        /// Parser reads this with GetStr, in the group that ends with CombiNo.
        /// </summary>
        public string PtEntrustReference
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ptEntrustReference;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ptEntrustReference = value;
            }
        }

        public int PtSessionNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ptSessionNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ptSessionNo = value;
            }
        }

        public int EntrustSerialNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustSerialNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustSerialNo = value;
            }
        }

        /// <summary>
        /// The last string Parser reads.
        /// </summary>
        public string CombiNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.combiNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.combiNo = value;
            }
        }

        /// <summary>
        /// From here through CurrEntrustPremium, no property is assigned by Parser, so each holds
        /// its type default or the last value given to its setter.
        /// </summary>
        public string FuturesAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.futuresAccount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.futuresAccount = value;
            }
        }

        public string ReportId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.reportId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.reportId = value;
            }
        }

        public string FirmId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.firmId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.firmId = value;
            }
        }

        public int ClientGroup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.clientGroup;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.clientGroup = value;
            }
        }

        public string EntrustOccasion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustOccasion;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustOccasion = value;
            }
        }

        public string PositionStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.positionStr;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.positionStr = value;
            }
        }

        /// <summary>
        /// A double left at 0.0 by Parser, like the other Delta values. No delta is computed here
        /// from the Curr and non-Curr fields.
        /// </summary>
        public double DeltaEntrustFare
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.deltaEntrustFare;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.deltaEntrustFare = value;
            }
        }

        public double DeltaEntrustMargin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.deltaEntrustMargin;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.deltaEntrustMargin = value;
            }
        }

        public double DeltaEntrustPremium
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.deltaEntrustPremium;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.deltaEntrustPremium = value;
            }
        }

        public string WithdrawReference
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.withdrawReference;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.withdrawReference = value;
            }
        }

        /// <summary>
        /// Not assigned by Parser, unlike the other Curr fields. It keeps 0.0 or its last set
        /// value.
        /// </summary>
        public double CurrEntrustPremium
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.currEntrustPremium;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.currEntrustPremium = value;
            }
        }

        /// <summary>
        /// Assigned by Parser as the final step, through GetInt with 0 as the second argument.
        /// </summary>
        public int CurrDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.currDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.currDate = value;
            }
        }

        /// <summary>
        /// Virtual, so a subclass can override it to read more keys and call base.Parser to fill
        /// these properties. Every assignment goes through a property setter in a fixed order, and
        /// the method returns nothing. Properties it does not assign keep their earlier values, so
        /// reusing one instance for a second record carries those values over from the first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Each key name is the string returned by the lookup call for the given number, and
            // the second argument matches the property type: an empty string, 0, ' ' or 0.0.
            this.TopicName = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x7d8), "");
            this.IssueType = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x7f0), 0);
            this.InitDate = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x374), 0);
            this.TradeUnit = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x83a), "");
            this.TraderId = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x984), "");
            this.ProdAccount = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x99a), "");
            this.BrokerId = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x9b6), "");
            // AccessPlatType is read before FundAccount, the reverse of their declaration order.
            // Within this method the two assignments do not depend on each other.
            this.AccessPlatType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x9cc), ' ');
            this.FundAccount = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x3a0), "");
            this.BranchNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x38a), 0);
            this.EntrustNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x4ee), 0);
            this.MoneyType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x9f0), "");
            // From here through TimeCondition, each code is read as one char with ' ' as the
            // second argument.
            this.FuturesDirection = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xa08), ' ');
            this.EntrustBs = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x4b6), ' ');
            this.HedgeType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xa2e), ' ');
            this.EntrustStatus = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x4ce), ' ');
            this.EntrustType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x606), ' ');
            this.ForcedropReason = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xa46), ' ');
            this.VolumeCondition = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xa6a), ' ');
            this.TimeCondition = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xa8e), ' ');
            // These five ints are read back to back and stored without any cross-check, for
            // example that ReportTime is not earlier than EntrustTime.
            this.BatchNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x5d4), 0);
            this.OrigEntrustNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xaae), 0);
            this.EntrustTime = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xad0), 0);
            this.ReportTime = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x59a), 0);
            this.FeedbackTime = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xaec), 0);
            // Margin, fare and price values are read with GetDouble and 0.0 as the second
            // argument. They are stored as doubles, with no rounding to a tick size or to cents.
            this.EntrustMargin = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xb0a), 0.0);
            this.EntrustFare = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xb2a), 0.0);
            this.ExchEntrustMargin = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xb46), 0.0);
            this.CurrEntrustMargin = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xb70), 0.0);
            this.CurrEntrustFare = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xb9a), 0.0);
            this.CurrExchEntrustMargin = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xbc0), 0.0);
            this.FutuEntrustPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xbf4), 0.0);
            this.BusinessBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x66e), 0.0);
            this.EntrustPrice2 = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xc1c), 0.0);
            // The three amounts and FexMinVolume are read with GetInt. No relation between them is
            // checked before they are stored.
            this.EntrustAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x5b4), 0);
            this.BusinessAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x520), 0);
            this.WithdrawAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xc3c), 0);
            this.FexMinVolume = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xc5e), 0);
            // A run of string fields read with an empty-string second argument.
            this.OperatorNo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x820), "");
            this.ExchangeType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x3ec), "");
            this.PtinvestAccount = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xc7e), "");
            this.FutuCode = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xca2), "");
            this.EntrustProp = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x6aa), "");
            this.ConfirmId = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xcb8), "");
            this.ErrorMessage = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xcd0), "");
            // OrganProp and WeaveType are chars, and DirectNo between them is an int. Each uses
            // the matching getter.
            this.OrganProp = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xcec), ' ');
            this.DirectNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x88a), 0);
            this.WeaveType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xd04), ' ');
            // ArbitCode and SecondCode take their second argument from the lookup call, the same
            // numeric argument for both, instead of an empty-string literal, so they share one
            // fallback value.
            this.ArbitCode = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xd1c), A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xd34));
            this.SecondCode = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xd3a), A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xd34));
            // SpringPrice is read with GetDouble and 0.0, between the two arbitrage codes and
            // RealMode.
            this.SpringPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xd54), 0.0);
            this.RealMode = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xd70), ' ');
            // These four fields are read in sequence with GetStr or GetInt as their types require.
            this.PtEntrustReference = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x8a0), "");
            this.PtSessionNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x8cc), 0);
            this.EntrustSerialNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x8ea), 0);
            this.CombiNo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x910), "");
            unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xd86), 0);
            // CurrDate is the last value read. After this line, the properties listed as not
            // filled by Parser still hold whatever they held before the call.
            this.CurrDate = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xdb4), 0);
        }

        /// <summary>
        /// Assigns nothing, so strings start null, ints 0, doubles 0.0, chars '\0' and IsEnd false
        /// until Parser or a setter changes them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Push10000()
        {
        }
    }
}
