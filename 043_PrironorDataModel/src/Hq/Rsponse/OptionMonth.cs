/*
 * Plain container for one option month's display text, remaining days, related codes, exchange
 * type, instrument ID and exercise end date, exposed as eight get/set properties over private
 * fields. Nothing is validated or derived, and no change notifications are raised, so bound views
 * do not refresh on their own when a value changes.
 */
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq.Rsponse
{
    public class OptionMonth
    {
        private string _month;
        private string _disMonth;
        private int _remainingDays;
        private string _targetCode;
        private string _subjectCode;
        private string _exchangeType;
        private string _instrumentID;
        private int _exeEndDate;

        /// <summary>
        /// The lowercase name is the public property name, so bindings and callers must use month
        /// as written.
        /// </summary>
        public string month
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _month; }
            set { _month = value; }
        }

        public string DisMonth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _disMonth; }
            set { _disMonth = value; }
        }

        /// <summary>
        /// RemainingDays is stored as given and is not computed from ExeEndDate anywhere in this
        /// class.
        /// </summary>
        public int RemainingDays
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _remainingDays; }
            set { _remainingDays = value; }
        }

        public string TargetCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _targetCode; }
            set { _targetCode = value; }
        }

        public string SubjectCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _subjectCode; }
            set { _subjectCode = value; }
        }

        public string ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _exchangeType; }
            set { _exchangeType = value; }
        }

        public string InstrumentID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _instrumentID; }
            set { _instrumentID = value; }
        }

        public int ExeEndDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _exeEndDate; }
            set { _exeEndDate = value; }
        }
    }
}
