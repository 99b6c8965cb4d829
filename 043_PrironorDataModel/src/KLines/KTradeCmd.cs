/*
 * Holds two plain data objects built on ViewModelBase: a trade command with its entrust, account
 * and exit-price details, and a price-line setup with pressure, support, profit, stop and
 * break-through prices. Some properties go through the base class's GetValue and SetValue, keyed
 * by a lambda that names the property. The rest are plain auto-properties that bypass the base
 * class. Neither class has any methods or call order of its own.
 */
using HSUCF.WPF.Core;

namespace Prironor.DataModel.KLines
{
    public class KTradeCmd : ViewModelBase
    {
        /// <summary>
        /// CodeName and EntrustCode are the only KTradeCmd members stored through
        /// GetValue/SetValue; every other member here is an auto-property or a field, so whatever
        /// the base class does on SetValue does not happen for them.
        /// </summary>
        public string CodeName
        {
            get { return GetValue(() => CodeName); }
            set { SetValue(() => CodeName, value); }
        }

        public double TargetProfitPrice { get; set; }

        public double StopLossPrice { get; set; }

        public string EntrustCode
        {
            get { return GetValue(() => EntrustCode); }
            set { SetValue(() => EntrustCode, value); }
        }

        public string ExchangeType { get; set; }

        public double EntrustPrice { get; set; }

        public double EntrustType { get; set; }

        /// <summary>
        /// EntrustKp and EntrustBs are single chars, so each holds a one-character code rather than
        /// a string.
        /// </summary>
        public char EntrustKp { get; set; }

        public char EntrustBs { get; set; }

        public string Refex { get; set; }

        public string Account { get; set; }

        public string KCmd { get; set; }

        public int EntrustAmount { get; set; }

        public int EntrustNo { get; set; }

        public int RequestID { get; set; }

        public string TradeUnit { get; set; }

        public double ExePrice { get; set; }

        public string ExeCondition { get; set; }

        public bool IsRuned { get; set; }//是否已执行

        public int TargetProfitSpot { get; set; }

        public int StopLossSpot { get; set; }

        public char Type { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// State is a public field, not a property, so WPF data binding and anything else that
        /// works on properties cannot reach it, unlike the members around it.
        /// </summary>
        public CmdState State;

        public int FloatSopt { get; set; }

        public int BusAmount { get; set; }
    }

    /// <summary>
    /// Every price member and ProfitSopt here go through GetValue/SetValue; only Key and LineType
    /// are plain auto-properties.
    /// </summary>
    public class PLineTrade : ViewModelBase
    {
        public double PressurePrice
        {
            get { return GetValue(() => PressurePrice); }
            set { SetValue(() => PressurePrice, value); }
        }

        public double SupportingPrice
        {
            get { return GetValue(() => SupportingPrice); }
            set { SetValue(() => SupportingPrice, value); }
        }

        public double ProfitPrice {
            get { return GetValue(() => ProfitPrice); }
            set { SetValue(() => ProfitPrice, value); }
        }

        public double StopPrice
        {
            get { return GetValue(() => StopPrice); }
            set { SetValue(() => StopPrice, value); }
        }

        public double TopThroughPrice
        {
            get { return GetValue(() => TopThroughPrice); }
            set { SetValue(() => TopThroughPrice, value); }
        }

        public double DownThroughPrice
        {
            get { return GetValue(() => DownThroughPrice); }
            set { SetValue(() => DownThroughPrice, value); }
        }

        public double ProfitSopt
        {
            get { return GetValue(() => ProfitSopt); }
            set { SetValue(() => ProfitSopt, value); }
        }

        /// <summary>
        /// Key and LineType bypass the base class, so setting them takes no part in its
        /// GetValue/SetValue handling.
        /// </summary>
        public string Key { get; set; }

        public string LineType { get; set; }
    }
}
