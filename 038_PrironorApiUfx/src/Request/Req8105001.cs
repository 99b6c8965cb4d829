/*
 * Turns a set of plain properties into one outbound request with function number 8105001. The
 * caller fills the properties, then InitParams writes them into an IT2Packer as a single row. The
 * packer first receives twenty field declarations and then twenty values. Each value lands in the
 * field declared at the same position, so the two lists must keep the same order and length. The
 * password is never packed as text: it goes through Pwd, which turns it into encoded bytes for a
 * raw field, and RequestID is not packed at all.
 */
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Holds the order fields as settable properties. Nothing is checked or defaulted here, so
    /// whatever the caller leaves unset is passed to the packer unchanged.
    /// </summary>
    public class Req8105001 : IApiReq
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 操作分支机构
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 营业部代码
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// Packed fifth, into the fifth declared field, a string field like the other identifiers
        /// around it.
        /// </summary>
        public string TradeID { get; set; }

        /// <summary>
        /// 交易员代码
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 委托密码（降级时使用）
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 密码类型
        /// </summary>
        public char PasswordType { get; set; }

        /// <summary>
        /// 令牌
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 资管用户代码
        /// </summary>
        public string TraderId { get; set; }

        /// <summary>
        /// 产品代码
        /// </summary>
        public string ProdAccount { get; set; }

        /// <summary>
        /// 券商代码
        /// </summary>
        public string BrokerId { get; set; }

        /// <summary>
        /// 接入平台类型
        /// </summary>
        public char AccessPlatType { get; set; }

        /// <summary>
        /// 资金账户（客户号）
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// 买卖标志
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 多空方向
        /// </summary>
        public char FuturesDirection { get; set; }

        /// <summary>
        /// 投机套保标志
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double FutuEntrustPrice { get; set; }

        /// <summary>
        /// Recomputed on every read: Tool.PwdString2Byte converts Password to bytes, and
        /// Crypto.EncodeExCSharp encodes them. The result is the seventh value, which matches the
        /// seventh declared field, the only TYPE_RAW one.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        /// <summary>
        /// Fixed function number of this request, the same digits as the class name.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 8105001;
            }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // These declarations only set the row layout. Each type must agree with the value
            // packed at the same position below; for example, the int OpBranchNo goes into this
            // first TYPE_INT field, and the double FutuEntrustPrice goes into the final
            // TYPE_DOUBLE field.
            packer.AddField("UF8_11034", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("UF8_11032", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("UF8_12826", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("UF8_5278", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("UF8_14606", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("UF8_14454", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("UF8_11022", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("UF8_11026", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("UF8_14608", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("UF8_14606", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("UF8_14634", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("UF8_14662", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("UF8_11288", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("UF8_7062", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("UF8_14706", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("UF8_11126", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("UF8_14702", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("UF8_14710", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("UF8_14718", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);

            // Values follow declaration order one to one. Adding a property here without a
            // matching AddField at the same position shifts every later value into the wrong
            // field.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.TradeID);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.TraderId);
            packer.AddValue(this.ProdAccount);
            packer.AddValue(this.BrokerId);
            packer.AddValue(this.AccessPlatType);
            packer.AddValue(this.FundAccount);
            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.EntrustBs);
            packer.AddValue(this.FuturesDirection);
            packer.AddValue(this.HedgeType);
            packer.AddValue(this.FutuEntrustPrice);
        }
    }
}
