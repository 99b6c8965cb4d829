/*
 * Holds twelve fund figures as nullable doubles. Each figure sits behind a property that reads and
 * writes its backing field directly, with no checks, conversion or derived values. A null means
 * the figure was not supplied, which callers can tell apart from a real zero. The Serializable
 * mark lets field-based formatters persist an instance, so the private field names form part of
 * the stored shape.
 */
namespace QUABERIX.Common.Models
{
    using System;
    /// <summary>
    /// 基金數據
    /// </summary>
    [Serializable]
    public class FundData
    {
        /// <summary>
        /// Change
        /// </summary>
        private double? _mChange;

        /// <summary>
        /// ChangePct
        /// </summary>
        private double? _mChangePct;

        /// <summary>
        /// LastOneWeek
        /// </summary>
        private double? _mLastOneWeek;

        /// <summary>
        /// LastOneMonth
        /// </summary>
        private double? _mLastOneMonth;

        /// <summary>
        /// LastThreeMonth
        /// </summary>
        private double? _mLastThreeMonth;

        /// <summary>
        /// LastSixMonth
        /// </summary>
        private double? _mLastSixMonth;

        /// <summary>
        /// SinceThisYear
        /// </summary>
        private double? _mSinceThisYear;

        /// <summary>
        /// LastOneYear
        /// </summary>
        private double? _mLastOneYear;

        /// <summary>
        /// LastThreeYear
        /// </summary>
        private double? _mLastThreeYear;

        /// <summary>
        /// LastFiveYear
        /// </summary>
        private double? _mLastFiveYear;

        /// <summary>
        /// SinceInception
        /// </summary>
        private double? _mSinceInception;

        /// <summary>
        /// AnnualizedReturn
        /// </summary>
        private double? _mAnnualizedReturn;

        /// <summary>
        /// Change
        /// </summary>      
        public double? Change 
        {
            // Returns null until a value is assigned, because a nullable double field starts with
            // no value.
            get { return this._mChange; }
            // Stores the value exactly as given; NaN or infinity pass through, since nothing here
            // validates input.
            set { this._mChange = value; }          
        }

        /// <summary>
        /// ChangePct
        /// </summary>    
        public double? ChangePct
        {
            get { return this._mChangePct; }
            // Nothing ties ChangePct to Change; setting one leaves the other untouched, so callers
            // must keep the pair consistent themselves.
            set { this._mChangePct = value; }   
        }

        /// <summary>
        /// LastOneWeek
        /// </summary>     
        public double? LastOneWeek
        {
            // Reading .Value on a null result throws InvalidOperationException, so use HasValue or
            // GetValueOrDefault when the figure may be missing.
            get { return this._mLastOneWeek; }
            set { this._mLastOneWeek = value; }
        }

        /// <summary>
        /// LastOneMonth
        /// </summary>     
        public double? LastOneMonth
        {
            get { return this._mLastOneMonth; }
            set { this._mLastOneMonth = value; }            
        }

        /// <summary>
        /// LastThreeMonth
        /// </summary>  
        public double? LastThreeMonth
        {
            get { return this._mLastThreeMonth; }
            // Assigning null clears a stored figure back to the unset state.
            set { this._mLastThreeMonth = value; }
        }

        /// <summary>
        /// LastSixMonth
        /// </summary>       
        public double? LastSixMonth
        {
            get { return this._mLastSixMonth; }
            set { this._mLastSixMonth = value; }            
        }

        /// <summary>
        /// SinceThisYear
        /// </summary>    
        public double? SinceThisYear
        {
            get { return this._mSinceThisYear; }
            set { this._mSinceThisYear = value; }           
        }

        /// <summary>
        /// LastOneYear
        /// </summary>     
        public double? LastOneYear
        {
            get { return this._mLastOneYear; }
            set { this._mLastOneYear = value; }           
        }

        /// <summary>
        /// LastThreeYear
        /// </summary>     
        public double? LastThreeYear
        {
            get { return this._mLastThreeYear; }
            // Renaming a backing field such as this one changes the field-based serialized form
            // and can stop previously stored data from being read back.
            set { this._mLastThreeYear = value; }    
        }

        /// <summary>
        /// LastFiveYear
        /// </summary>    
        public double? LastFiveYear
        {
            get { return this._mLastFiveYear; }
            set { this._mLastFiveYear = value; }          
        }

        /// <summary>
        /// SinceInception
        /// </summary>    
        public double? SinceInception
        {
            get { return this._mSinceInception; }
            set { this._mSinceInception = value; }
        }

        /// <summary>
        /// AnnualizedReturn
        /// </summary>     
        public double? AnnualizedReturn
        {
            get { return this._mAnnualizedReturn; }
            // AnnualizedReturn is only stored, never computed from SinceInception or any period
            // figure; every property here is independent of the others.
            set { this._mAnnualizedReturn = value; }
        }
    }
}
