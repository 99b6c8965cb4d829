namespace QUABERIX.Common.Models
{
    using System;
    /// <summary>
    /// FX Option Data
    /// </summary>
    [Serializable]
    public class FXOptionData
    {       
        /// <summary>
        /// StartRestDate
        /// </summary>
        private int _StartRestDate;

        /// <summary>
        /// StartRestDateTime
        /// </summary>
        private System.DateTime _StartRestDateTime;

        /// <summary>
        /// NativeRate
        /// </summary>
        private decimal _NativeRate;

        /// <summary>
        ///  ForeignRate
        /// </summary>
        private decimal _ForeignRate;

        /// <summary>
        /// SwapPoint
        /// </summary>
        private decimal _SwapPoint;

        /// <summary>
        /// SpotPrice
        /// </summary>
        private decimal _SpotPrice;

        /// <summary>
        /// ExcutionPrice
        /// </summary>
        private decimal _ExcutionPrice;

        /// <summary>
        /// RiseOpt
        /// </summary>
        private decimal _RiseOpt;

        /// <summary>
        /// DropOpt
        /// </summary>
        private decimal _DropOpt;

        /// <summary>
        /// StartRestDate
        /// </summary>
        public int StartRestDate
        {
            // StartRestDate is an int and StartRestDateTime is a DateTime, and the class keeps
            // them separately without syncing them. Changing one does not update the other.
            get { return this._StartRestDate; }
            set { this._StartRestDate = value; }
        }

        /// <summary>
        /// StartRestDateTime
        /// </summary>     
        public System.DateTime StartRestDateTime
        {
            // Left unset, this holds DateTime.MinValue, which is the default of the struct, and
            // not a null.
            get { return this._StartRestDateTime; }
            set { this._StartRestDateTime = value; }
        }

        /// <summary>
        /// NativeRate
        /// </summary>     
        public decimal NativeRate
        {
            // All rates and prices here are decimals, so an unset field reads as 0 and cannot be
            // told apart from a real zero.
            get { return this._NativeRate; }
            set { this._NativeRate = value; }
        }

        /// <summary>
        ///  ForeignRate
        /// </summary>      
        public decimal ForeignRate
        {
            get { return this._ForeignRate; }
            set { this._ForeignRate = value; }
        }

        /// <summary>
        /// SwapPoint
        /// </summary>       
        public decimal SwapPoint
        {
            // The setters do no calculation. SwapPoint is not checked against SpotPrice or the two
            // rates, and every input is kept as supplied.
            get { return this._SwapPoint; }
            set { this._SwapPoint = value; }
        }

        /// <summary>
        /// SpotPrice
        /// </summary>      
        public decimal SpotPrice
        {
            get { return this._SpotPrice; }
            set { this._SpotPrice = value; }
        }

        /// <summary>
        /// ExcutionPrice
        /// </summary>       
        public decimal ExcutionPrice
        {
            get { return this._ExcutionPrice; }
            set { this._ExcutionPrice = value; }
        }

        /// <summary>
        /// RiseOpt
        /// </summary>      
        public decimal RiseOpt
        {
            // RiseOpt and DropOpt are stored values only; this class does not compute them from
            // the other inputs.
            get { return this._RiseOpt; }
            set { this._RiseOpt = value; }
        }

        /// <summary>
        /// DropOpt
        /// </summary>      
        public decimal DropOpt
        {
            get { return this._DropOpt; }
            set { this._DropOpt = value; }
        }
    }
}
