/*
 * Holds an instrument's reference data: current month, exercise price and date, exchange type,
 * code, name, HqTypeCode and finance name. Three properties keep their values through the
 * inherited GetValue and SetValue helpers. The other five use plain private fields whose setters
 * only assign, so whatever SetValue does on assignment applies to the first three alone.
 */
using HSUCF.WPF.Core;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq.Rsponse
{
    public class RspQryHQMarketReference : ViewModelBase
    {
        /// <summary>
        /// CurrMonth, ExePrice and ExeDate have no backing field here; each passes itself as a
        /// lambda to GetValue and SetValue, and the base class holds the value.
        /// </summary>
        public string CurrMonth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => CurrMonth); }
            set { SetValue(() => CurrMonth, value); }
        }

        public double ExePrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => ExePrice); }
            set { SetValue(() => ExePrice, value); }
        }

        public int ExeDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => ExeDate); }
            set { SetValue(() => ExeDate, value); }
        }
        /// <summary>
        /// From here on each property uses an ordinary field, so setting it calls nothing in the
        /// base class.
        /// </summary>
        private string _ExchangeType;
        public string ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ExchangeType; }
            set
            {
                _ExchangeType = value;
            }
        }
        private string _CodeName;
        public string CodeName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _CodeName; }
            set
            {
                _CodeName = value;
            }
        }

        private string _Code;
        public string Code
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Code; }
            set
            {
                _Code = value;
            }
        }
        private string _HqTypeCode;
        public string HqTypeCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _HqTypeCode; }
            set
            {
                _HqTypeCode = value;
            }
        }

        private string _FinanceName;
        public string FinanceName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _FinanceName; }
            set
            {
                _FinanceName = value;
            }
        }
    }
}
