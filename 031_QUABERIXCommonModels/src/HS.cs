/*
 * Plain data holders for price snapshot figures, per-date records of share-related values and
 * indexed title entries, each built from private fields exposed through get/set properties that
 * store and return values unchanged. Two group classes, ExeRightGroup and F10IndexGroup, pair a
 * ProdCode and HqTypeCode with a list of item records (ExeRightInfo and F10IndexInfo
 * respectively). Their constructors create an empty list, so a new group can be filled with Add
 * straight away. No property validates, converts or derives anything and no member reads another,
 * so fields may be set in any order and keep their defaults (zero for numbers, null for strings)
 * until assigned.
 */
namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Holds one snapshot of price figures with int dates and timestamps, and every field is
    /// independent: setting OpenPrice to 10 and LastPrice to 11 on a fresh object leaves
    /// PriceChange and ChangePct at 0 until a caller sets them too.
    /// </summary>
    public class ExchangeBestPriceData
    {
        /// <summary>
        /// An unchecked int code; the class gives no meaning to any particular value and accepts
        /// negatives and zero alike.
        /// </summary>
        private int businessType;

        private decimal openPrice;

        private decimal lastPrice;

        private decimal highPrice;

        private decimal lowPrice;

        private decimal priceChange;

        /// <summary>
        /// Stored as given; nothing here recomputes it from PriceChange and LastPrice, so the two
        /// can disagree if a caller updates only one.
        /// </summary>
        private decimal changePct;

        /// <summary>
        /// Dates and timestamps in this class are plain ints with no format or range check, so how
        /// they encode time is decided entirely by the code that fills them.
        /// </summary>
        private int marketDate;

        private int dataTimestamp;

        /// <summary>
        /// No check ties HighPrice to LowPrice or either to its timestamp, so a snapshot whose
        /// HighPrice is below LowPrice is kept exactly as set.
        /// </summary>
        private int highTimestamp;

        private int lowTimestamp;

        private decimal businessFinalPrice;

        private int businessLastClosedate;

        private int openTimestamp;

        private decimal lastExtPrice;

        private decimal lastTotalBalance;

        private decimal totalBalance;

        /// <summary>
        /// The only reference-typed field in this class, so it is null on a new instance while
        /// every numeric field starts at zero; code that formats or compares it should allow for
        /// null.
        /// </summary>
        private string contributorName;

        private decimal wavgPrice;

        private decimal volumePiece;

        /// <summary>
        /// Like BusinessType, an int code with no range check and a default of zero, which cannot
        /// be told apart from an explicit zero.
        /// </summary>
        private int bsType;

        public int BusinessType
        {
            get
            {
                return businessType;
            }

            set
            {
                businessType = value;
            }

        }

        public decimal OpenPrice
        {
            get
            {
                return openPrice;
            }

            set
            {
                openPrice = value;
            }

        }

        public decimal LastPrice
        {
            get
            {
                return lastPrice;
            }

            set
            {
                lastPrice = value;
            }

        }

        public decimal HighPrice
        {
            get
            {
                return highPrice;
            }

            set
            {
                highPrice = value;
            }

        }

        public decimal LowPrice
        {
            get
            {
                return lowPrice;
            }

            set
            {
                lowPrice = value;
            }

        }

        public decimal PriceChange
        {
            get
            {
                return priceChange;
            }

            set
            {
                priceChange = value;
            }

        }

        public decimal ChangePct
        {
            get
            {
                return changePct;
            }

            set
            {
                changePct = value;
            }

        }

        public int MarketDate
        {
            get
            {
                return marketDate;
            }

            set
            {
                marketDate = value;
            }

        }

        public int DataTimestamp
        {
            get
            {
                return dataTimestamp;
            }

            set
            {
                dataTimestamp = value;
            }

        }

        public int HighTimestamp
        {
            get
            {
                return highTimestamp;
            }

            set
            {
                highTimestamp = value;
            }

        }

        public int LowTimestamp
        {
            get
            {
                return lowTimestamp;
            }

            set
            {
                lowTimestamp = value;
            }

        }

        public decimal BusinessFinalPrice
        {
            get
            {
                return businessFinalPrice;
            }

            set
            {
                businessFinalPrice = value;
            }

        }

        public int BusinessLastClosedate
        {
            get
            {
                return businessLastClosedate;
            }

            set
            {
                businessLastClosedate = value;
            }

        }

        public int OpenTimestamp
        {
            get
            {
                return openTimestamp;
            }

            set
            {
                openTimestamp = value;
            }

        }

        public decimal LastExtPrice
        {
            get
            {
                return lastExtPrice;
            }

            set
            {
                lastExtPrice = value;
            }

        }

        public decimal LastTotalBalance
        {
            get
            {
                return lastTotalBalance;
            }

            set
            {
                lastTotalBalance = value;
            }

        }

        public decimal TotalBalance
        {
            get
            {
                return totalBalance;
            }

            set
            {
                totalBalance = value;
            }

        }

        public string ContributorName
        {
            get
            {
                return contributorName;
            }

            set
            {
                contributorName = value;
            }

        }

        public decimal WavgPrice
        {
            get
            {
                return wavgPrice;
            }

            set
            {
                wavgPrice = value;
            }

        }

        public decimal VolumePiece
        {
            get
            {
                return volumePiece;
            }

            set
            {
                volumePiece = value;
            }

        }

        public int BsType
        {
            get
            {
                return bsType;
            }

            set
            {
                bsType = value;
            }

        }
    }
    /// <summary>
    /// One dated record of share counts and prices; the count fields are int while RationedPX and
    /// the two B fields are decimal, so fractional values fit only in the decimal fields and
    /// anything assigned to an int field must already be whole and within int range.
    /// </summary>
    public class ExeRightInfo
    {
        private int date;

        private int allottedPS;

        private int rationedPS;

        private decimal rationedPX;

        private int bonusPS;

        /// <summary>
        /// Each direction pairs a string A with a decimal B; they are separate fields, and nothing
        /// checks that one is set when the other is, so an unset A reads as null while an unset B
        /// reads as 0.
        /// </summary>
        private string exerForwardA;

        private decimal exerForwardB;

        private string exerBackwardA;

        private decimal exerBackwardB;

        public int Date
        {
            get
            {
                return date;
            }

            set
            {
                date = value;
            }

        }

        public int AllottedPS
        {
            get
            {
                return allottedPS;
            }

            set
            {
                allottedPS = value;
            }

        }

        public int RationedPS
        {
            get
            {
                return rationedPS;
            }

            set
            {
                rationedPS = value;
            }

        }

        public decimal RationedPX
        {
            get
            {
                return rationedPX;
            }

            set
            {
                rationedPX = value;
            }

        }

        public int BonusPS
        {
            get
            {
                return bonusPS;
            }

            set
            {
                bonusPS = value;
            }

        }

        public string ExerForwardA
        {
            get
            {
                return exerForwardA;
            }

            set
            {
                exerForwardA = value;
            }

        }

        public decimal ExerForwardB
        {
            get
            {
                return exerForwardB;
            }

            set
            {
                exerForwardB = value;
            }

        }

        public string ExerBackwardA
        {
            get
            {
                return exerBackwardA;
            }

            set
            {
                exerBackwardA = value;
            }

        }

        public decimal ExerBackwardB
        {
            get
            {
                return exerBackwardB;
            }

            set
            {
                exerBackwardB = value;
            }

        }
    }
    /// <summary>
    /// Collects the ExeRightInfo records for one ProdCode and HqTypeCode pair; records keep the
    /// order they are added in, and duplicates or records with equal Date are not rejected.
    /// </summary>
    public class ExeRightGroup
    {
        private string prodCode;

        private string hqTypeCode;

        private System.Collections.Generic.List<ExeRightInfo> exeRightInfoArray;
        /// <summary>
        /// Assigning through the property means ExeRightInfoArray is not null right after
        /// construction; only a later assignment of null makes Add or enumeration throw.
        /// </summary>
        public ExeRightGroup()
        {
            ExeRightInfoArray = new System.Collections.Generic.List<ExeRightInfo>();
        }

        public string ProdCode
        {
            get
            {
                return prodCode;
            }

            set
            {
                prodCode = value;
            }

        }

        public string HqTypeCode
        {
            get
            {
                return hqTypeCode;
            }

            set
            {
                hqTypeCode = value;
            }

        }

        /// <summary>
        /// The getter hands out the live list rather than a copy, so adding or removing through it
        /// changes this group directly, and the setter stores the caller's list reference, after
        /// which both sides share the same list.
        /// </summary>
        public System.Collections.Generic.List<ExeRightInfo> ExeRightInfoArray
        {
            get
            {
                return exeRightInfoArray;
            }
            set
            {
                exeRightInfoArray = value;
            }
        }
    }
    /// <summary>
    /// A dated record with its own field set; it shares no base type with ExeRightInfo, so neither
    /// can be passed where the other is expected, and here BonusPerShare is decimal while the
    /// similar count in ExeRightInfo is int.
    /// </summary>
    public class ExRightsInfo
    {
        private int date;

        private int givePerShare;

        private int rationPerShare;

        private decimal rationPrice;

        private decimal bonusPerShare;

        public int Date
        {
            get
            {
                return date;
            }

            set
            {
                date = value;
            }

        }

        public int GivePerShare
        {
            get
            {
                return givePerShare;
            }

            set
            {
                givePerShare = value;
            }

        }

        public int RationPerShare
        {
            get
            {
                return rationPerShare;
            }

            set
            {
                rationPerShare = value;
            }

        }

        public decimal RationPrice
        {
            get
            {
                return rationPrice;
            }

            set
            {
                rationPrice = value;
            }

        }

        public decimal BonusPerShare
        {
            get
            {
                return bonusPerShare;
            }

            set
            {
                bonusPerShare = value;
            }

        }
    }
    /// <summary>
    /// One index entry made of a long key, a title string and an int group number; the title is
    /// null until set and the group number defaults to zero.
    /// </summary>
    public class F10IndexInfo
    {
        /// <summary>
        /// Declared long, the only 64-bit field in these classes, so keys beyond int range can be
        /// stored here without truncation.
        /// </summary>
        private long f10FilePK;

        private string f10Title;

        private int f10Group;

        public long F10FilePK
        {
            get
            {
                return f10FilePK;
            }
            set
            {
                f10FilePK = value;
            }
        }

        public string F10Title
        {
            get
            {
                return f10Title;
            }
            set
            {
                f10Title = value;
            }
        }

        public int F10Group
        {
            get
            {
                return f10Group;
            }
            set
            {
                f10Group = value;
            }
        }
    }
    /// <summary>
    /// Same shape as ExeRightGroup plus an int CRC; the class only stores CRC and never computes it
    /// from F10IndexArray, so adding or removing entries leaves CRC at its old value until a caller
    /// assigns a new one.
    /// </summary>
    public class F10IndexGroup
    {
        private string prodCode;

        private string hqTypeCode;

        private int crc;

        private System.Collections.Generic.List<F10IndexInfo> f10IndexArray;
        /// <summary>
        /// As in ExeRightGroup, the list is created through the property, so a new group starts
        /// with an empty, non-null F10IndexArray.
        /// </summary>
        public F10IndexGroup()
        {
            F10IndexArray = new System.Collections.Generic.List<F10IndexInfo>();
        }

        public string ProdCode
        {
            get
            {
                return prodCode;
            }
            set
            {
                prodCode = value;
            }
        }

        public string HqTypeCode
        {
            get
            {
                return hqTypeCode;
            }
            set
            {
                hqTypeCode = value;
            }
        }

        public int CRC
        {
            get
            {
                return crc;
            }
            set
            {
                crc = value;
            }
        }

        /// <summary>
        /// Returns and stores the list by reference, so entries added through the getter show up in
        /// this group at once, and a list passed to the setter stays shared with the caller.
        /// </summary>
        public System.Collections.Generic.List<F10IndexInfo> F10IndexArray
        {
            get
            {
                return f10IndexArray;
            }
            set
            {
                f10IndexArray = value;
            }
        }
    }
}
