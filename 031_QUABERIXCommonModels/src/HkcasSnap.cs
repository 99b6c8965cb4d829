namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 回報狀態碼請參照
    /// </summary>
    public class HkcasSnap : QuoteCode
    {
        /// <summary>
        /// 狀態
        /// </summary>
        private int _mStatus;

        /// <summary>
        /// PopcPrice
        /// </summary>
        private decimal _mPopcPrice;

        /// <summary>
        /// SVol
        /// </summary>
        private decimal _mSVol;

        /// <summary>
        /// ReferencePrice
        /// </summary>
        private decimal _mReferencePrice;

        /// <summary>
        /// UpPrice
        /// </summary>
        private decimal _mUpPrice;

        /// <summary>
        /// DownPrice
        /// </summary>
        private decimal _mDownPrice;

        /// <summary>
        /// Amount
        /// </summary>
        private decimal _mAmount;

        /// <summary>
        /// OrdImbDirection
        /// </summary>
        private string _mOrdImbDirection;

        /// <summary>
        /// DataTime
        /// </summary>
        private int _mDataTime;

        /// <summary>
        /// PosUpperBidPrice
        /// </summary>
        private decimal _mPosUpperBidPrice;

        /// <summary>
        /// PosLowBidPrice
        /// </summary>
        private decimal _mPosLowBidPrice;

        /// <summary>
        /// PosUpperAskPrice
        /// </summary>
        private decimal _mPosUpperAskPrice;

        /// <summary>
        /// PosLowAskPrice
        /// </summary>
        private decimal _mPosLowAskPrice;

        /// <summary>
        /// MarketStatus
        /// </summary>
        private int _mMarketStatus;

        /// <summary>
        /// 狀態
        /// </summary>
        public int Status
        {
            // Status and MarketStatus are separate integer fields with no defined set of values in
            // this class. Both start at 0, so an unfilled snapshot cannot be told apart from one
            // whose real code is 0.
            get { return this._mStatus; }
            set { this._mStatus = value; }
        }

        /// <summary>
        /// PopcPrice
        /// </summary>       
        public decimal PopcPrice
        {
            // The price fields are decimals that default to 0. A snapshot with no auction price
            // reads as a price of 0, so display code needs another signal, such as Status, before
            // it shows these values.
            get { return this._mPopcPrice; }
            set { this._mPopcPrice = value; }
        }

        /// <summary>
        /// SVol
        /// </summary>      
        public decimal SVol
        {
            get { return this._mSVol; }
            set { this._mSVol = value; }
        }

        /// <summary>
        /// ReferencePrice
        /// </summary>      
        public decimal ReferencePrice
        {
            get { return this._mReferencePrice; }
            set { this._mReferencePrice = value; }
        }

        /// <summary>
        /// UpPrice
        /// </summary>     
        public decimal UpPrice
        {
            // UpPrice and DownPrice are stored as given, with no check that UpPrice is at least
            // DownPrice or that ReferencePrice falls between them.
            get { return this._mUpPrice; }
            set { this._mUpPrice = value; }
        }

        /// <summary>
        /// DownPrice
        /// </summary>     
        public decimal DownPrice
        {
            get { return this._mDownPrice; }
            set { this._mDownPrice = value; }
        }

        /// <summary>
        /// Amount
        /// </summary>     
        public decimal Amount
        {
            get { return this._mAmount; }
            set { this._mAmount = value; }
        }

        /// <summary>
        /// OrdImbDirection
        /// </summary>     
        public string OrdImbDirection
        {
            // OrdImbDirection is the only reference-type field here and is null until it is set.
            // Its text is kept exactly as received.
            get { return this._mOrdImbDirection; }
            set { this._mOrdImbDirection = value; }
        }

        /// <summary>
        /// DataTime
        /// </summary>     
        public int DataTime
        {
            // DataTime is a plain int with no conversion, and it reads 0 when unset.
            get { return this._mDataTime; }
            set { this._mDataTime = value; }
        }

        /// <summary>
        /// PosUpperBidPrice
        /// </summary>     
        public decimal PosUpperBidPrice
        {
            // The four Pos bid and ask bounds are independent values, and no ordering between
            // upper and lower is enforced.
            get { return this._mPosUpperBidPrice; }
            set { this._mPosUpperBidPrice = value; }
        }

        /// <summary>
        /// PosLowBidPrice
        /// </summary>     
        public decimal PosLowBidPrice
        {
            get { return this._mPosLowBidPrice; }
            set { this._mPosLowBidPrice = value; }
        }

        /// <summary>
        /// PosUpperAskPrice
        /// </summary>     
        public decimal PosUpperAskPrice
        {
            get { return this._mPosUpperAskPrice; }
            set { this._mPosUpperAskPrice = value; }
        }

        /// <summary>
        /// PosLowAskPrice
        /// </summary>
        public decimal PosLowAskPrice
        {
            get { return this._mPosLowAskPrice; }
            set { this._mPosLowAskPrice = value; }
        }

        /// <summary>
        /// MarketStatus
        /// </summary>
        public int MarketStatus
        {
            get { return this._mMarketStatus; }
            set { this._mMarketStatus = value; }
        }
    }
}
