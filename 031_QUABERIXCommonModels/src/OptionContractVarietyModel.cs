/*
 * Pairs an underlying instrument, given by its market code and product code, with an option market
 * code and an option variety string. All four values are plain string properties with no logic.
 */
using System.Runtime.CompilerServices;

namespace QUABERIX.Common.Models
{
    public class OptionContractVarietyModel
    {
        /// <summary>
        /// All four strings start null, because the constructor assigns nothing.
        /// </summary>
        private string _underlyingMarketCode;
        private string _underlyingProdCode;
        private string _optionMarketCode;
        /// <summary>
        /// Backing field for OptionVarity; every value, including null or empty, is stored
        /// unchanged.
        /// </summary>
        private string _optionVarity;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OptionContractVarietyModel() { }

        public string UnderlyingMarketCode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _underlyingMarketCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _underlyingMarketCode = value; }
        }
        public string UnderlyingProdCode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _underlyingProdCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _underlyingProdCode = value; }
        }
        public string OptionMarketCode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _optionMarketCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _optionMarketCode = value; }
        }
        public string OptionVarity {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _optionVarity; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _optionVarity = value; }
        }
    }
}
