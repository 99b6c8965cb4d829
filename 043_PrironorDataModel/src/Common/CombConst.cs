/*
 * Holds data classes that pair a CmdId string with an order response, order return, trade return
 * or instruction, plus a CombFund record of double-valued fund and PL figures. CombOrderRsp,
 * CombTradeRtn and CombInsRtn are plain auto-property holders with no behaviour. CombOrderRtn and
 * CombFund implement INotifyPropertyChanged: each of their notifying setters stores the value,
 * then raises PropertyChanged with the property's name, so bound listeners re-read it.
 */
using System.ComponentModel;

namespace Prironor.DataModel.Common
{
    /**
         * @class    CombOrderRsp
         * @brief ??
         */
    public class CombOrderRsp
    { 
        /// <summary>
        /// CmdId is a plain auto-property on CombOrderRsp, CombOrderRtn, CombTradeRtn and
        /// CombInsRtn, so these four classes share a string field of the same name.
        /// </summary>
        public string CmdId { get; set; }
        public Rsponse.RspEntrust Order {get;set;}

      

    }

    /**
     * @class    CombOrderRtn
     * @brief ??
     */
    public class CombOrderRtn : INotifyPropertyChanged
    {
        /// <summary>
        /// CurrPrice is the only CombOrderRtn property with a backing field and notification;
        /// changes to CombId, CombName, CmdId or OrderRtn raise no PropertyChanged event.
        /// </summary>
        private double _currPrice;

        public string CombId { get; set; }
        public string CombName { get; set; }
        public string CmdId { get; set; }
        public double CurrPrice
        {
            get { return _currPrice; }
            // The event fires on every assignment, even when the new value equals the old one, so
            // listeners can be called repeatedly for the same price.
            set
            {
                _currPrice = value;
                // The string must match the property name exactly, because listeners match on it;
                // renaming the property without updating this literal silently stops their
                // updates.
                Notify("CurrPrice");
            }
        }
        public Rsponse.RspQryOrder OrderRtn { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The null check avoids a NullReferenceException when nothing has subscribed; with no
        /// subscribers the call does nothing.
        /// </summary>
        void Notify(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }

    /**
    * @class    CombTradeRtn
    * @brief ??
    */
    public class CombTradeRtn
    {
        public string CmdId { get; set; }
        public Rsponse.RspQryBusiness TradeRtn { get; set; }

    }

    /**
    * @class    CombInsRtn
    * @brief ??
    */
    public class CombInsRtn
    {
        public string CmdId { get; set; }
        public Instruction Ins { get; set; }

    }


    /**
    * @class    CombFund
    * @brief ????
    */
    public class CombFund : INotifyPropertyChanged
    {
        /// <summary>
        /// The fields are independent: no setter recomputes another field, so the class keeps no
        /// sum or ratio between them.
        /// </summary>
        private double _useFund;
        private double _frozenFund;
        private double _fare;
        private double _closePL;
        private double _floatPL;
        private double _shortFloatPL;
        private double _longFloatPL;
        private double _shortClosePL;
        private double _longClosePL;
        private double _totlePL;
        private double _shortMoney;
        private double _longMoney;
        private double _riskExposure;

        /**
         * @brief ?????
         */
        public double UseFund
        {
            get { return _useFund; }
            // Each CombFund setter follows the same store-then-notify pattern, passing its own
            // property name to Notify.
            set { _useFund = value; Notify("UseFund"); }
        }
        /**
         * @brief ?????
         */
        public double FrozenFund
        {
            get { return _frozenFund; }
            set { _frozenFund = value; Notify("FrozenFund"); }
        }
        /**
         * @brief ???????
         */
        public double Fare
        {
            get { return _fare; }
            set { _fare = value; Notify("Fare"); }
        }
        /**
         * @brief ??????
         */
        public double ClosePL
        {
            get { return _closePL; }
            set { _closePL = value; Notify("ClosePL"); }
        }
        /**
         * @brief ????????
         */
        public double FloatPL
        {
            get { return _floatPL; }
            set { _floatPL = value; Notify("FloatPL"); }
        }
        /**
         * @brief ?????????
         */
        public double ShortFloatPL
        {
            get { return _shortFloatPL; }
            set { _shortFloatPL = value; Notify("ShortFloatPL"); }
        }
        /**
         * @brief ?????????
         */
        public double LongFloatPL
        {
            get { return _longFloatPL; }
            set { _longFloatPL = value; Notify("LongFloatPL"); }
        }
        /**
         * @brief ?????????
         */
        public double ShortClosePL
        {
            get { return _shortClosePL; }
            set { _shortClosePL = value; Notify("ShortClosePL"); }
        }
        /**
         * @brief ?????????
         */
        public double LongClosePL
        {
            get { return _longClosePL; }
            set { _longClosePL = value; Notify("LongClosePL"); }
        }
        /**
        * @brief ?????
        */
        public double TotlePL
        {
            get { return _totlePL; }
            // TotlePL is stored, not derived: setting FloatPL to 5 and ClosePL to 3 leaves TotlePL
            // at whatever was last assigned, so callers must set it themselves.
            set { _totlePL = value; Notify("TotlePL"); }
        }
        /**
         * @brief ??????
         */
        public double ShortMoney
        {
            get { return _shortMoney; }
            set { _shortMoney = value; Notify("ShortMoney"); }
        }
        /**
         * @brief ????????
         */
        public double LongMoney
        {
            get { return _longMoney; }
            set { _longMoney = value; Notify("LongMoney"); }
        }
        /**
         * @brief ???????
         */
        public double RiskExposure
        {
            get { return _riskExposure; }
            set { _riskExposure = value; Notify("RiskExposure"); }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This Notify is private to CombFund and separate from the one in CombOrderRtn; each class
        /// raises only its own PropertyChanged event.
        /// </summary>
        void Notify(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

    }

}
