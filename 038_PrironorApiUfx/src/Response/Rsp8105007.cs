/*
 * Holds one response record as a flat set of typed values and fills it from an IT2UnPacker. Parser
 * reads twenty-seven values in a fixed order, each looked up by its own string key. It writes each
 * value through its public property setter into the matching private field. RequestID, ErrorNo and
 * ErrorInfo are never read by Parser, so they keep whatever a caller assigns, or 0, 0 and null if
 * nothing does. Every property is a plain get/set over one field with no checks, so values are
 * stored exactly as the unpacker returns them.
 */
namespace Prironor.Api.Ufx.Response
{
    using Comm;
    using System.Runtime.CompilerServices;
    using Prironor.Api.Ufx.T2Conn;

    /// <summary>
    /// Implements IApiRsp with one private field behind each public property. The parameterless
    /// constructor leaves every field at its language default, so until Parser runs, ints read 0,
    /// doubles 0.0, chars '\0' and strings null.
    /// </summary>
    public class Rsp8105007 : IApiRsp
    {
        /// <summary>
        /// These three fields hold request and error data. No line in Parser touches them, so they
        /// are filled only by direct property assignment from outside this class.
        /// </summary>
        private int requestId;
        private int errorNo;
        private string errorInfo;
        private string arbitCode;
        private string exchangeType;
        /// <summary>
        /// Before Parser runs this holds '\0'. After Parser it holds whatever GetChar returned, and
        /// the call passes ' ' as its second argument. A caller comparing against ' ' can therefore
        /// see different values depending on whether Parser has run.
        /// </summary>
        private char arbitStatus;
        private int futulegCount;
        private int maxLimitAmount;
        private int minLimitAmount;
        private int buyAmount;
        private int sellAmount;
        private int totalBuyAmount;
        private int totalSellAmount;
        private double futuPriceStep;
        private double highLimitPrice;
        private double lowLimitPrice;
        private double highBuyPrice;
        private double lowSellPrice;
        private double futuHighPrice;
        private double futuLowPrice;
        private double uplimitedPrice;
        private double downlimitedPrice;
        private string arbitKind;
        private string nativeCode;
        private int priorityLevel;
        private char weaveType;
        /// <summary>
        /// Both dates are kept as plain ints, and nothing in this class splits or checks them.
        /// </summary>
        private int finalTradeDate;
        private int expireDate;
        private double futuLastPrice;
        private string positionStr;

        /// <summary>
        /// Filling depends only on the unpacker's answers for the keys below. The t2 argument can
        /// be omitted because it defaults to null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // String values use GetStr with "" as the second argument. ArbitCode, ExchangeType,
            // ArbitKind, NativeCode and PositionStr all follow this pattern.
            ArbitCode = unPacker.GetStr("Enp+mo5Id8BYN3Sh-XNWEnb0jN3mVndBgfQz~SJ1aQS6fU6_WqzADm76Ov_gsVw2", "");
            ExchangeType = unPacker.GetStr("Hc-3nFs8ILhi8pcBaLzpJuvvUZz3TpYLKYCG27kCF5P7iC6tXfx2EzSUr_-3x50d", "");
            // Char values use GetChar with ' ' as the second argument. This pattern applies to
            // ArbitStatus and WeaveType.
            ArbitStatus = unPacker.GetChar("7TrEeS8aPiuU6TFXbvLIPLqGfJsjpcRPBYNKC%mV7GD5rbc707mEhcN4nqnAbB7ME", ' ');
            // Count and amount values use GetInt with 0 as the second argument. The same call
            // shape is repeated for every int property down to ExpireDate.
            FutulegCount = unPacker.GetInt("1wX0FikKBEcHXL8Qq4EWFOG2O2txJ_O8f2BQBeBX%6TUehDkm5SUTQa1~4cMb6mS4G", 0);
            MaxLimitAmount = unPacker.GetInt("cqzh6-vZ0VrwMGo~cgD4XH8wFgAOMJoILTMsOrwXgv9b9~wet9M9LxP-Na2DvDGER", 0);
            MinLimitAmount = unPacker.GetInt("zbw92iZgl9PAOXvi8KrH_ichCRC4O00cIfKk3LyEs0MXszFTFANQ7sL7hBrdEbsZt", 0);
            BuyAmount = unPacker.GetInt("80m%N1y1lpVF81_kdzxJfIaAlm-c0ZtsAmy4d3RB-L4PD-EQXOnMRlgkgsaGHXmOu", 0);
            SellAmount = unPacker.GetInt("IxFSWbGRWKzomQCyntplpMmTdTUxqjyWFcyJNmobppmUh4k%xnmSh68KLptSV5c3m", 0);
            TotalBuyAmount = unPacker.GetInt("_FAGv1AsGGRC70ppCWqtzH8v~FcVnAAITfwhoHQdpzgHyBNVtUnMCN8fIDbkI815d", 0);
            TotalSellAmount = unPacker.GetInt("zM3exrsMoXiPZfGpO3xalgIeMz2vdSKIRh3kEGPWfb7kP1vOlo4V4IYs04M3hbWrL", 0);
            // Price values use GetDouble with 0.0 as the second argument. The same call shape is
            // repeated for every double property, including FutuLastPrice near the end.
            FutuPriceStep = unPacker.GetDouble("8kQO1lFKAqvyHFmRfqhgfCaWp-ASJVuajph-f-s-RIqvntBpLNIqZO48h77p8Wq6j", 0.0);
            HighLimitPrice = unPacker.GetDouble("xY5tmsvCCGLYwqBvH3E1Vd5MzhL50uUl6CRSUE%mQOF47Hirfv1kHMLCsJbNAJLcC", 0.0);
            LowLimitPrice = unPacker.GetDouble("fzQZh5MSOwQiaB5FAIJOqSmaXHQLOfaOYWYlSXXZa-Ta-FWTiwLSxAOyi40aOhcMP", 0.0);
            HighBuyPrice = unPacker.GetDouble("D7%pKxXqFKpxkrXCeKEuFzmFBWPv~pzKFG41wiMEBYu_mBZKOIY03MFLr2TDcw4lf", 0.0);
            LowSellPrice = unPacker.GetDouble("WNxwlUooJ%7%TaSMVjeOb39bb6PQsFgt6qPyMzOXOwpf1KuO56wiUTqRP5B1RVzYm", 0.0);
            FutuHighPrice = unPacker.GetDouble("5M19lnd9_%otd9IC47HEedE9UIkqfRM1vxmvMVZwxq9XIZsvg9SlhEwoeYqa14oQ4", 0.0);
            FutuLowPrice = unPacker.GetDouble("CIWG0X8QYXKyMCjHO0XugeQVvDLgqoaL3pGprPqGIIGYvD9OQk%B9BU4KEX0m_Ahl", 0.0);
            UplimitedPrice = unPacker.GetDouble("szqXNQHDuMkLNA%0Y_y6Bmbh3QncZUXBQ5W27f4QhhVUFc4MW%UcWn5EBJbo2Fhyr", 0.0);
            DownlimitedPrice = unPacker.GetDouble("szAznBIV3chfgPYSe%CbGppScL%JzXHkM4MALM41c4G6vU4IYBeQCGWCG3IPm%wA0", 0.0);
            ArbitKind = unPacker.GetStr("0KjhkIh%2VzXXcbXAhZk~YEpaW-39hdK4Rp5P93B8YNMCCVcCefsdLloNPpqQBx3~", "");
            NativeCode = unPacker.GetStr("H5m8GhwFbzscObcmK5IUZ8ZR1NgSknZ-l9M6ZqH8qqGY79sqF8xslOmgDdRZ0~m6", "");
            PriorityLevel = unPacker.GetInt("G5g6dHodrU09aqXDfxUJG3kQytjYY0C~ms7rDWLxL5aMSIMTJx5lCekFKQK74P6%", 0);
            WeaveType = unPacker.GetChar("2JSQeAU7dHhrDkBDla2WQwWJBg20sLJ-%7t%NSh8LVu9tQvhGFiIhgZGPjYWazW6j", ' ');
            // Both dates are read as whole ints in one GetInt call each, with no parsing of their
            // parts.
            FinalTradeDate = unPacker.GetInt("3ftDSW1gx4ofGGrkXTKboF%4q%yXmlQi0UOoqkJ%zP%RC1Ge3eSGzdab7gtiKvFVS", 0);
            ExpireDate = unPacker.GetInt("Afw4Aeulsc3wText~CvJEic7t-vdaZfealjURGah7fa7agqgivD6MCY8XAVr~XnI", 0);
            FutuLastPrice = unPacker.GetDouble("IwKSaoF9bqLt568hHaoh4VQKbHkbxebeG%hTfsoz2DeQutMkj83QMShNg3w6dVbZ", 0.0);
            // PositionStr is read last. Nothing after it depends on the order, so reordering these
            // lines changes only the sequence of unpacker calls, not the stored results.
            PositionStr = unPacker.GetStr("582sLzJBQsEx7ewyqofNU9h45rNND_E4PXfZW2kUaas04KU7SmiK2VuEoS1qSjja", "");
        }

        /// <summary>
        /// Performs no work, so a new instance holds only default values until Parser or the
        /// setters fill it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp8105007()
        {
        }

        /// <summary>
        /// Parser does not set this property. It is the only way to place a request id on this
        /// object.
        /// </summary>
        public int RequestID
        {
            // NoInlining tells the JIT never to inline this accessor, so each get and set stays a
            // real method call. The same attribute is on every accessor in this class.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.requestId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.requestId = value;
            }
        }

        /// <summary>
        /// Parser does not set this property. It stays 0 unless assigned directly.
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
        /// Parser does not set this property. It stays null unless assigned directly.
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
        /// Set by Parser from a GetStr call; reads null before that.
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
        /// Set by Parser from GetChar; reads '\0' before Parser and the unpacker's char afterwards.
        /// </summary>
        public char ArbitStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.arbitStatus;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.arbitStatus = value;
            }
        }

        /// <summary>
        /// Set by Parser from GetInt. The class never compares it with any other value.
        /// </summary>
        public int FutulegCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.futulegCount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.futulegCount = value;
            }
        }

        /// <summary>
        /// MaxLimitAmount and MinLimitAmount, below, are independent fields; setting one never
        /// adjusts or checks the other.
        /// </summary>
        public int MaxLimitAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.maxLimitAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.maxLimitAmount = value;
            }
        }

        public int MinLimitAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.minLimitAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.minLimitAmount = value;
            }
        }

        public int BuyAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.buyAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.buyAmount = value;
            }
        }

        public int SellAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.sellAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.sellAmount = value;
            }
        }

        /// <summary>
        /// Stored separately from BuyAmount; no sum or relation between them is computed here.
        /// </summary>
        public int TotalBuyAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.totalBuyAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.totalBuyAmount = value;
            }
        }

        public int TotalSellAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.totalSellAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.totalSellAmount = value;
            }
        }

        /// <summary>
        /// Set by Parser from GetDouble. No price in this class is rounded to this step.
        /// </summary>
        public double FutuPriceStep
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.futuPriceStep;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.futuPriceStep = value;
            }
        }

        /// <summary>
        /// The limit and bound prices from here through DownlimitedPrice are each stored as read,
        /// with no ordering enforced between high and low values.
        /// </summary>
        public double HighLimitPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.highLimitPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.highLimitPrice = value;
            }
        }

        public double LowLimitPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.lowLimitPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.lowLimitPrice = value;
            }
        }

        public double HighBuyPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.highBuyPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.highBuyPrice = value;
            }
        }

        public double LowSellPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.lowSellPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.lowSellPrice = value;
            }
        }

        public double FutuHighPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.futuHighPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.futuHighPrice = value;
            }
        }

        public double FutuLowPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.futuLowPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.futuLowPrice = value;
            }
        }

        /// <summary>
        /// Like the other double properties, holds 0.0 both before Parser runs and when the
        /// unpacker returns 0.0.
        /// </summary>
        public double UplimitedPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.uplimitedPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.uplimitedPrice = value;
            }
        }

        public double DownlimitedPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.downlimitedPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.downlimitedPrice = value;
            }
        }

        /// <summary>
        /// Set by Parser from GetStr with "" as the second argument; null before Parser.
        /// </summary>
        public string ArbitKind
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.arbitKind;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.arbitKind = value;
            }
        }

        public string NativeCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.nativeCode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.nativeCode = value;
            }
        }

        /// <summary>
        /// Set by Parser from GetInt. No range is checked.
        /// </summary>
        public int PriorityLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.priorityLevel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.priorityLevel = value;
            }
        }

        /// <summary>
        /// The second char property, filled like ArbitStatus: '\0' before Parser, the GetChar
        /// result after.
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
        /// Holds the int read by Parser; FinalTradeDate and ExpireDate are not compared with each
        /// other.
        /// </summary>
        public int FinalTradeDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.finalTradeDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.finalTradeDate = value;
            }
        }

        public int ExpireDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.expireDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.expireDate = value;
            }
        }

        /// <summary>
        /// Set by Parser from GetDouble. It is the last double read.
        /// </summary>
        public double FutuLastPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.futuLastPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.futuLastPrice = value;
            }
        }

        /// <summary>
        /// Filled by the final Parser call. It reads null on a fresh instance and, after Parser,
        /// holds whatever GetStr returned.
        /// </summary>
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
    }
}
