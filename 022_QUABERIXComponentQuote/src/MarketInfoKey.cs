/*
 * Holds the codes and names of a market block, and derives the market code Mic from HqTypeCode
 * whenever HqTypeCode is assigned.
 */
namespace QUABERIX.Component.Quote
{
    public class MarketInfoKey
    {
        #region BlockCode - String

        private string _blockCode;

        /// <summary>
        /// BlockCode
        /// </summary>
        public string BlockCode
        {
            get { return _blockCode; }
            set { _blockCode = value; }
        }

        #endregion

        #region BlockName - String

        private string _blockName;
        /// <summary>
        /// BlockName
        /// </summary>
        public string BlockName
        {
            get { return _blockName; }
            set { _blockName = value; }
        }

        #endregion

        #region SimpleBolckName - String

        private string _simpleBlockName;

        /// <summary>
        /// SimpleBolckName
        /// </summary>
        public string SimpleBolckName
        {
            get { return _simpleBlockName; }
            set { _simpleBlockName = value; }
        }

        #endregion

        #region HqTypeCode - String

        private string _hqTypeCode;
        /// <summary>
        /// HqTypeCode
        /// </summary>
        public string HqTypeCode
        {
            get { return _hqTypeCode; }
            set
            {
                _hqTypeCode = value;
                // Mic keeps the part before the first dot. For example, "SGX.001" gives "SGX", and
                // a value without a dot gives the whole value. Null or empty gives an empty
                // string.
                Mic = string.IsNullOrEmpty(value) ? string.Empty : value.Split('.')[0];
            }
        }

        #endregion

        #region MarketCodeMic - string

        private string _micMarketCode;
        /// <summary>
        /// 市场代码
        /// </summary>
        public string Mic
        {
            get { return _micMarketCode; }
            // The setter is private, so Mic changes only through HqTypeCode and matches the last
            // value assigned there. Before HqTypeCode is ever set, Mic is null.
            private set { _micMarketCode = value; }
        }

        #endregion



    }
}
