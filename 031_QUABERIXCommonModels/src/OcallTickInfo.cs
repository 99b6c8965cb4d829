/*
 * Holds one tick record as plain data. It has integer date and time fields, a DateTime, a decimal
 * price, an amount, an unmatched amount and a DealDirection value. There is no logic, so the
 * integer Date and Time pair and the DateTime field are stored independently and nothing keeps
 * them in step. Code that fills a record must set both forms.
 */
using System;
using System.Runtime.CompilerServices;

namespace QUABERIX.Common.Models
{
    public class OcallTickInfo
    {
        private int _date;
        private int _time;
        /// <summary>
        /// Defaults to DateTime.MinValue when never assigned, and callers can only tell that apart
        /// from a real value by checking for it.
        /// </summary>
        private DateTime _dateTime;
        private decimal _price;
        private decimal _amount;
        /// <summary>
        /// Stored independently of Amount; no code here relates the two values or limits one by the
        /// other.
        /// </summary>
        private decimal _unMatchAmount;
        private DealDirection _businessDirection;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OcallTickInfo() { }

        public int Date {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _date; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _date = value; }
        }
        public int Time {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _time; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _time = value; }
        }
        public DateTime DateTime {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _dateTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _dateTime = value; }
        }
        public decimal Price {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _price; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _price = value; }
        }
        public decimal Amount {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _amount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _amount = value; }
        }
        public decimal UnMatchAmount {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _unMatchAmount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _unMatchAmount = value; }
        }
        public DealDirection BusinessDirection {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _businessDirection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _businessDirection = value; }
        }
    }
}
