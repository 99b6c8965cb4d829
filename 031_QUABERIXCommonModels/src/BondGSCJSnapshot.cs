/*
 * Holds one bond quote snapshot as a mutable record of price fields, matching yield fields,
 * trading totals and a few identifying strings, all stored exactly as given. Every property is a
 * plain get/set over its own private field, so nothing is validated, rounded or derived, and
 * setting one property never changes another. Construction only forwards the product code, the
 * market code and optionally a name to the QuoteCode base. Every field declared here keeps its
 * type default until a caller assigns it, so the object is normally built empty and then filled
 * property by property.
 */
namespace QUABERIX.Common.Models
{
    using System;

    /// <summary>
    /// Because no setter checks ranges or consistency, combinations such as HighPrice below
    /// LowPrice, or a LastPrice outside the high/low span, are stored unchanged and any check has
    /// to happen in the caller.
    /// </summary>
    public class BondGSCJSnapshot : QuoteCode
    {
        /// <summary>
        /// Leaves every field declared here at its default: decimals at 0, strings null, InitDate
        /// at DateTime.MinValue and TimeStamp at 0.
        /// </summary>
        public BondGSCJSnapshot()
        {
        }

        /// <summary>
        /// Both codes go straight to the base constructor, and no field declared in this class is
        /// set.
        /// </summary>
        public BondGSCJSnapshot(string prodCode, string marketCode) : base(prodCode, marketCode)
        {
        }

        /// <summary>
        /// Works like the two-argument form, with the name also handed to the base constructor.
        /// </summary>
        public BondGSCJSnapshot(string prodCode, string marketCode, string name) : base(prodCode, marketCode, name)
        {
        }

        /// <summary>
        /// An unassigned InitDate reads as DateTime.MinValue, so telling an unset date from a real
        /// one needs a check against that value.
        /// </summary>
        public DateTime InitDate
        {
            get
            {
                return initDate;
            }

            set
            {
                initDate = value;
            }
        }

        /// <summary>
        /// Kept as a separate string from the market code passed to the base constructor, and
        /// nothing here relates the two or copies one into the other.
        /// </summary>
        public string MarketNo
        {
            get
            {
                return marketNo;
            }

            set
            {
                marketNo = value;
            }
        }

        /// <summary>
        /// Stored as a bare int with no unit or conversion applied here, and an unset stamp reads
        /// 0, the same as a stored zero.
        /// </summary>
        public int TimeStamp
        {
            get
            {
                return timeStamp;
            }

            set
            {
                timeStamp = value;
            }
        }

        public decimal PreClosePrice
        {
            get
            {
                return preClosePrice;
            }

            set
            {
                preClosePrice = value;
            }
        }

        public decimal PreWAvgPrice
        {
            get
            {
                return preWAvgPrice;
            }

            set
            {
                preWAvgPrice = value;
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

        public decimal ClosePrice
        {
            get
            {
                return closePrice;
            }

            set
            {
                closePrice = value;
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

        /// <summary>
        /// Change and ChangePct are stored, not computed, so setting LastPrice or PreClosePrice
        /// leaves both untouched and the caller has to keep the three in step.
        /// </summary>
        public decimal Change
        {
            get
            {
                return change;
            }

            set
            {
                change = value;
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

        public decimal WAvgPrice
        {
            get
            {
                return wAvgPrice;
            }

            set
            {
                wAvgPrice = value;
            }
        }

        /// <summary>
        /// TotalAmount, TotalBalance and TotalNum are independent decimals, and nothing here keeps
        /// them consistent with each other or with the prices.
        /// </summary>
        public decimal TotalAmount
        {
            get
            {
                return totalAmount;
            }

            set
            {
                totalAmount = value;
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

        public decimal TotalNum
        {
            get
            {
                return totalNum;
            }

            set
            {
                totalNum = value;
            }
        }

        /// <summary>
        /// Each yield field mirrors a price field by name but is kept separately, and this class
        /// never converts between a price and its yield.
        /// </summary>
        public decimal PreCloseYield
        {
            get
            {
                return preCloseYield;
            }

            set
            {
                preCloseYield = value;
            }
        }

        public decimal PreWAvgYield
        {
            get
            {
                return preWAvgYield;
            }

            set
            {
                preWAvgYield = value;
            }
        }

        public decimal OpenYield
        {
            get
            {
                return openYield;
            }

            set
            {
                openYield = value;
            }
        }

        public decimal HighYield
        {
            get
            {
                return highYield;
            }

            set
            {
                highYield = value;
            }
        }

        public decimal LowYield
        {
            get
            {
                return lowYield;
            }

            set
            {
                lowYield = value;
            }
        }

        public decimal LastYield
        {
            get
            {
                return lastYield;
            }

            set
            {
                lastYield = value;
            }
        }

        public decimal WAvgYield
        {
            get
            {
                return wAvgYield;
            }

            set
            {
                wAvgYield = value;
            }
        }

        /// <summary>
        /// Null until set, and any string value is accepted.
        /// </summary>
        public string CodeType
        {
            get
            {
                return codeType;
            }

            set
            {
                codeType = value;
            }
        }

        /// <summary>
        /// Each backing field is touched only by its own getter and setter, so the field defaults
        /// are exactly what readers see before any assignment.
        /// </summary>
        private DateTime initDate;
        private string marketNo;
        private int timeStamp;
        private decimal preClosePrice;
        private decimal preWAvgPrice;
        private decimal openPrice;
        private decimal highPrice;
        private decimal lowPrice;
        private decimal closePrice;
        private decimal lastPrice;
        private decimal change;
        private decimal changePct;
        private decimal wAvgPrice;
        private decimal totalAmount;
        private decimal totalBalance;
        private decimal totalNum;
        private decimal preCloseYield;
        private decimal preWAvgYield;
        private decimal openYield;
        private decimal highYield;
        private decimal lowYield;
        private decimal lastYield;
        private decimal wAvgYield;
        private string codeType;
    }
}
