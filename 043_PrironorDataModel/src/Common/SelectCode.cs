namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 选择合约类
    /// </summary>
    public class SelectCode
    {
        //代码
        private string StrCode;
        //交易所
        private string StrExchange;

        /// <summary>
        /// 代码
        /// </summary>
        public string Code
        {
            get { return StrCode; }
            set { StrCode = value; }
        }

        /// <summary>
        /// 交易所 类型 SH SZ SHF DCE ZCE GZF CC NEQ 
        /// </summary>
        public string ExChangeType
        {
            // Stored as free text; nothing here checks it against the exchange codes listed above,
            // so any string is accepted.
            get { return StrExchange; }
            set { StrExchange = value; }
        }

    }
}
