using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
    /// <summary>
    /// 请求 期货持仓推送(10012)
    /// </summary>
    public class Sub10012 : ISubscriber
    {
        /// <summary>
        /// 期货返回类型
        /// </summary>
        /// <remarks>
        /// 固定设值为 10012
        /// </remarks>
        public int IssueType { get { return 10012; } }
        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 产品类型
        /// </summary>
        /// <remarks>
        /// 0 所有产品 2 IH 1 IF 3 IC C 商品期货
        /// </remarks>
        public char FutuProductType { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutucodeType { get; set; }

        /// <summary>
        /// 功能号
        /// </summary>
        /// <remarks>
        /// 固定设值为: 620001
        /// </remarks>
        public int FunctionID { get { return 620001; } }

        /// <summary>
        /// 数据封包
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Fields are declared first and values follow in the same order, so the Nth AddValue
            // fills the Nth AddField. Reordering either block alone shifts every value into the
            // wrong field.
            packer.AddField("IssueType", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("I6", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("I7", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("I9", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // IssueType always packs the constant 10012, which identifies this push type.
            packer.AddValue(IssueType);
            packer.AddValue(ExchangeType);
            packer.AddValue(FutuProductType);
            packer.AddValue(FutucodeType);
        }

        /// <summary>
        /// 请求主题
        /// </summary>
        public string TopicName()
        {
            // The topic name must match the server-side topic exactly, or the subscription
            // receives nothing.
            return "VELMENIA.PUSH_FUTU_POSITION";
        }

        public void InitFilter(IMC2SubscribeParameter param)
        {
            // Filter keys reuse the packed field names I6, I7 and I9, so a filter and its field
            // must be renamed together.
            param.SetFilter("I6", ExchangeType);
            // SetFilter takes strings, so the char becomes a one-character string, e.g. '1'
            // becomes "1". An unset property gives "\0" rather than an empty string.
            param.SetFilter("I7", FutuProductType.ToString());
            param.SetFilter("I9", FutucodeType);
        }
    }
}
