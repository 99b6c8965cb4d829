/*
 * Models a bond quote snapshot that carries a list of paired bid and offer rows instead of flat
 * prices. BondQDBJSnapshot tags itself with a BondSubscribeThemeType and a market code, and holds
 * a BidOffers list whose BondQDBJBid entries each pair one buy side with one sale side, plus an
 * accrued-interest value and their own record status. All properties are plain get/set over
 * private fields with no checks. Both snapshot constructors set RecordStatus to 1, while a bid's
 * RecordStatus starts at 0 because that class has no constructor.
 */
namespace QUABERIX.Common.Models
{
    using System;
    using System.Collections.Generic;

    public class BondQDBJSnapshot : QuoteCode
    {
        /// <summary>
        /// Sets RecordStatus to 1 so a new snapshot does not start at the int default of 0, and
        /// BidOffers stays null until assigned.
        /// </summary>
        public BondQDBJSnapshot()
        {
            RecordStatus = 1;
        }

        /// <summary>
        /// The parameterless base constructor runs implicitly, and the inherited MarketCode is then
        /// set through its property, so no product code reaches the base here. RecordStatus is set
        /// to 1 as in the parameterless form.
        /// </summary>
        public BondQDBJSnapshot(BondSubscribeThemeType themeType, string marketCode)
        {
            RecordStatus = 1;
            ThemeType = themeType;
            MarketCode = marketCode;
        }

        public BondSubscribeThemeType ThemeType
        {
            get
            {
                return themeType;
            }

            set
            {
                themeType = value;
            }
        }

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
        /// Accepts any int, and only the constructors pick 1 as its starting value.
        /// </summary>
        public int RecordStatus
        {
            get
            {
                return recordStatus;
            }

            set
            {
                recordStatus = value;
            }
        }

        /// <summary>
        /// The setter keeps the caller's list reference, so later changes to that list show through
        /// this snapshot, and the getter hands out that same list. It is null until assigned, so
        /// readers have to check for null before iterating.
        /// </summary>
        public List<BondQDBJBid> BidOffers
        {
            get
            {
                return bidOffers;
            }

            set
            {
                bidOffers = value;
            }
        }

        private BondSubscribeThemeType themeType;
        private DateTime initDate;
        private string marketNo;
        private int recordStatus;
        private List<BondQDBJBid> bidOffers;
    }

    /// <summary>
    /// One row of BidOffers, with the buy fields and sale fields side by side in one object. Unset
    /// fields on either side read as null strings or zero numbers.
    /// </summary>
    public class BondQDBJBid
    {
        public string BuyOrderNo
        {
            get
            {
                return buyOrderNo;
            }

            set
            {
                buyOrderNo = value;
            }
        }

        /// <summary>
        /// Stored as a bare int like SaleQuoteTime, with no format or unit applied here.
        /// </summary>
        public int BuyQuoteTime
        {
            get
            {
                return buyQuoteTime;
            }

            set
            {
                buyQuoteTime = value;
            }
        }

        public string BuyQuoter
        {
            get
            {
                return buyQuoter;
            }

            set
            {
                buyQuoter = value;
            }
        }

        /// <summary>
        /// Net price, quantity, all price and profit ratio are independent decimals, and the class
        /// never computes BuyAllPrice from BuyNetPrice and AccruedInterest or from any other pair.
        /// </summary>
        public decimal BuyNetPrice
        {
            get
            {
                return buyNetPrice;
            }

            set
            {
                buyNetPrice = value;
            }
        }

        public decimal BuyQty
        {
            get
            {
                return buyQty;
            }

            set
            {
                buyQty = value;
            }
        }

        public decimal BuyAllPrice
        {
            get
            {
                return buyAllPrice;
            }

            set
            {
                buyAllPrice = value;
            }
        }

        public decimal BuyProfitRatio
        {
            get
            {
                return buyProfitRatio;
            }

            set
            {
                buyProfitRatio = value;
            }
        }

        public string SaleOrderNo
        {
            get
            {
                return saleOrderNo;
            }

            set
            {
                saleOrderNo = value;
            }
        }

        public int SaleQuoteTime
        {
            get
            {
                return saleQuoteTime;
            }

            set
            {
                saleQuoteTime = value;
            }
        }

        public string SaleQuoter
        {
            get
            {
                return saleQuoter;
            }

            set
            {
                saleQuoter = value;
            }
        }

        public decimal SaleNetPrice
        {
            get
            {
                return saleNetPrice;
            }

            set
            {
                saleNetPrice = value;
            }
        }

        public decimal SaleQty
        {
            get
            {
                return saleQty;
            }

            set
            {
                saleQty = value;
            }
        }

        public decimal SaleAllPrice
        {
            get
            {
                return saleAllPrice;
            }

            set
            {
                saleAllPrice = value;
            }
        }

        public decimal SaleProfitRatio
        {
            get
            {
                return saleProfitRatio;
            }

            set
            {
                saleProfitRatio = value;
            }
        }

        /// <summary>
        /// A single value for the whole row, not one per side.
        /// </summary>
        public decimal AccruedInterest
        {
            get
            {
                return accruedInterest;
            }

            set
            {
                accruedInterest = value;
            }
        }

        /// <summary>
        /// Defaults to 0, not 1 as in BondQDBJSnapshot, because nothing in this class assigns it
        /// before a caller does.
        /// </summary>
        public int RecordStatus
        {
            get
            {
                return recordStatus;
            }

            set
            {
                recordStatus = value;
            }
        }

        /// <summary>
        /// The buy group and the sale group of backing fields mirror each other field for field, so
        /// a change to one side's shape usually needs the same change on the other.
        /// </summary>
        private string buyOrderNo;
        private int buyQuoteTime;
        private string buyQuoter;
        private decimal buyNetPrice;
        private decimal buyQty;
        private decimal buyAllPrice;
        private decimal buyProfitRatio;
        private string saleOrderNo;
        private int saleQuoteTime;
        private string saleQuoter;
        private decimal saleNetPrice;
        private decimal saleQty;
        private decimal saleAllPrice;
        private decimal saleProfitRatio;
        private decimal accruedInterest;
        private int recordStatus;
    }
}
