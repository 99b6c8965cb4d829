/*
 * Holds the fields of a request that closes a combined option position: a request number, an
 * exchange type, a code and a one-character offset type. Each field is exposed through a plain
 * get/set property that applies no checks.
 */
namespace Prironor.DataModel.Request
{
    public class ReqOptOffsetAction
    {
        int requestID;
        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID
        {
            get { return requestID; }
            set { requestID = value; }
        }
        string futuExchType;
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string FutuExchType
        {
            get { return futuExchType; }
            set { futuExchType = value; }
        }
        string futuCode;
        /// <summary>
        /// 委托代码
        /// </summary>
        public string FutuCode
        {
            get { return futuCode; }
            set { futuCode = value; }
        }
        /// <summary>
        /// Stored as a char, so the offset type is a single code character, and it stays '\0' until
        /// it is set.
        /// </summary>
        char offsetType;
        /// <summary>
        /// 组合平仓
        /// </summary>
        public char OffsetType
        {
            get { return offsetType; }
            set { offsetType = value; }
        }
    }
}
