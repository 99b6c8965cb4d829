/*
 * Carries one risk notice as eight mutable values: account, exchange and code strings, a risk id
 * and free text, and two single-char codes for flag and type. Each property reads or writes only
 * its own field, with NoInlining on every accessor and no validation, so fields can be filled in
 * any order and unset ones stay null or '\0'.
 */
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Rsponse
{
    public class PushRiskRtn
    {
        private string _traderAccount;

        private string _exchangeType;

        private string _futuCode;

        /// <summary>
        /// Unlike the flag and type below, this code type is a string, so it can hold values longer
        /// than one character or be null.
        /// </summary>
        private string _futucodeType;

        private string _futuRiskId;

        /// <summary>
        /// Flag and type default to '\0' until set, and the getters return whatever char was
        /// stored, unchecked.
        /// </summary>
        private char _futuRiskFlag;

        private char _futuRiskType;

        private string _futuRiskContent;

        public string TraderAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _traderAccount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _traderAccount = value;
            }
        }

        public string ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _exchangeType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _exchangeType = value;
            }
        }

        public string FutuCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _futuCode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _futuCode = value;
            }
        }

        public string FutucodeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _futucodeType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _futucodeType = value;
            }
        }

        public string FutuRiskId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _futuRiskId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _futuRiskId = value;
            }
        }

        public char FutuRiskFlag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _futuRiskFlag;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _futuRiskFlag = value;
            }
        }

        public char FutuRiskType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _futuRiskType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _futuRiskType = value;
            }
        }

        /// <summary>
        /// Stored as given, with no length limit, trimming or encoding step, so a null or empty
        /// text is returned as such.
        /// </summary>
        public string FutuRiskContent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _futuRiskContent;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _futuRiskContent = value;
            }
        }
    }
}
