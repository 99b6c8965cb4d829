/*
 * Holds one signal record as public properties, each a plain get/set over a private backing field
 * with no checks, conversions or side effects. Callers create it with the parameterless
 * constructor and then set whichever properties they need. Anything left unset keeps its type
 * default: strings read as null, the char fields as '\0' and the numeric fields as 0. Every
 * accessor and the constructor carry NoInlining, which stops the JIT from inlining them into
 * callers but does not change what they return.
 */
namespace Prironor.DataModel.Common
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// There is no Equals or GetHashCode override, so two Signal objects with identical property
    /// values still compare unequal.
    /// </summary>
    public class Signal
    {
        private int _signalNo;
        private string _gameName;
        private string _gameType;
        private string _code;
        /// <summary>
        /// The three char fields start as '\0', so a reader cannot tell an unset value from an
        /// explicit '\0' assignment.
        /// </summary>
        private char _entrustBs;
        private char _entrustKp;
        private char _hedgeType;
        private int _strategyNo;
        /// <summary>
        /// Price is stored as double and amount as int with no range check, so zero or negative
        /// values pass through unchanged.
        /// </summary>
        private double _entrustPrice;
        private int _entrustAmount;
        /// <summary>
        /// kLineIndex is kept as a string, not a number, so any text, including null or empty, is
        /// stored as given.
        /// </summary>
        private string _kLineIndex;
        private string _remark;

        /// <summary>
        /// Nothing is initialised here, which is why unset properties fall back to type defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Signal()
        {
        }

        /// <summary>
        /// The setter stores the reference as given, so null is accepted and a later get returns
        /// that same string instance.
        /// </summary>
        public string code
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._code;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._code = value;
            }
        }

        public char entrustBs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._entrustBs;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._entrustBs = value;
            }
        }

        public char entrustKp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._entrustKp;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._entrustKp = value;
            }
        }

        public int entrustAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._entrustAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._entrustAmount = value;
            }
        }

        public double entrustPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._entrustPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._entrustPrice = value;
            }
        }

        public string gameName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._gameName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._gameName = value;
            }
        }

        public string gameType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._gameType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._gameType = value;
            }
        }

        public char hedgeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._hedgeType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._hedgeType = value;
            }
        }

        public string kLineIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._kLineIndex;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._kLineIndex = value;
            }
        }

        public string remark
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._remark;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._remark = value;
            }
        }

        /// <summary>
        /// signalNo and strategyNo are independent ints; nothing here ties one to the other or
        /// checks either for uniqueness.
        /// </summary>
        public int signalNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._signalNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._signalNo = value;
            }
        }

        public int strategyNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._strategyNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._strategyNo = value;
            }
        }
    }
}
