/*
 * Builds the request for function 8105008 from operator, account, credential and order properties,
 * and writes it into a T2 packer. InitParams declares 24 typed fields on the packer and then
 * appends 24 values in the same order, so the packer pairs each value with a field by position
 * alone. The password is never packed as text: reading Pwd converts Password to bytes and encodes
 * it, and that encoded array is what gets sent.
 */
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
    /// <summary>
    /// Callers fill the properties and then pass a packer to InitParams; FunctionID returns the
    /// constant 8105008 whatever the properties hold.
    /// </summary>
    public class Req8105008 : IApiReq
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { set; get; }

        /// <summary>
        /// 操作营业部
        /// </summary>
        public int OpBranchNo { set; get; }

        /// <summary>
        /// 操作方式
        /// </summary>
        public char OpEntrustWay { set; get; }

        /// <summary>
        /// 操作站点
        /// </summary>
        public string OpStation { set; get; }

        /// <summary>
        /// 客户营业部
        /// </summary>
        public int BranchNo { set; get; }

        /// <summary>
        /// 交易账号
        /// </summary>
        public string TraderAccount { set; get; }

        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorNo { set; get; }

        /// <summary>
        /// 交易密码
        /// </summary>
        public string Password { set; get; }

        /// <summary>
        /// 密码类型
        /// </summary>
        public char PasswordType { set; get; }

        /// <summary>
        /// 身份码
        /// </summary>
        public string UserToken { set; get; }

        /// <summary>
        /// 设备序列号
        /// </summary>
        public string TraderId { set; get; }

        /// <summary>
        /// 产品账号
        /// </summary>
        public string ProdAccount { set; get; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { set; get; }

        /// <summary>
        /// 委托编码
        /// </summary>
        public int EntrustNo { set; get; }

        /// <summary>
        /// 客户端自定义委托引用
        /// </summary>
        public string PtEntrustReference { set; get; }

        /// <summary>
        /// 客户端自定义会话号
        /// </summary>
        public int PtSessionNo { set; get; }

        /// <summary>
        /// YDXT_ENTRUST_REF
        /// </summary>
        public string WithdrawReference { set; get; }

        /// <summary>
        /// 发起日期
        /// </summary>
        public int InitDate { set; get; }

        /// <summary>
        /// Packed as an int in the eighteenth position, between InitDate and FutuEntrustPrice, so
        /// its place in InitParams decides which declared field receives it.
        /// </summary>
        public int EntrustAmount { set; get; }

        /// <summary>
        /// 期货委托价格
        /// </summary>
        public double FutuEntrustPrice { set; get; }

        /// <summary>
        /// 折算价格
        /// </summary>
        public double SpringPrice { set; get; }

        /// <summary>
        /// 确认编号
        /// </summary>
        public string ConfirmId { set; get; }

        /// <summary>
        /// MIFID指示符
        /// </summary>
        public char ManualOrderIndicator { set; get; }

        /// <summary>
        /// 算法ID
        /// </summary>
        public string MifidAlgorithmId { set; get; }

        /// <summary>
        /// 算法类型
        /// </summary>
        public int MifidAlgorithmIdType { set; get; }

        /// <summary>
        /// Computed again on every read rather than stored: Password goes through PwdString2Byte
        /// and then Crypto.EncodeExCSharp, so a change to Password shows up in the next read.
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(Password)); } }

        /// <summary>
        /// 功能号
        /// </summary>
        public int FunctionID { get { return 8105008; } }

        /// <summary>
        /// Declares the full field list first and then fills a single row of values; the code keeps
        /// 24 AddField calls and 24 AddValue calls, in matching order.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // add field
            packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // A field's declared type must agree with the value in the same position:
            // withdraw_flag is TYPE_CHAR and receives the second value, OpEntrustWay, a char.
            packer.AddField("withdraw_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("ptoe_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("result_type", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("position_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared TYPE_RAW because the seventh value is the byte array produced by Pwd, not a
            // string.
            packer.AddField("pword", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("pword_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("oe_trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("invest_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("str_value1", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("clear_type", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("cost_price", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("business_flag", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("entrust_amount", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("mobile_tel", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("interest_rate", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // This field and the next are TYPE_DOUBLE because the nineteenth and twentieth values,
            // FutuEntrustPrice and SpringPrice, are doubles.
            packer.AddField("margin_amount", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("email", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("product_oe_flag", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("lock_reference", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("reserved_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("reserved_value", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // 输入字段值
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(TraderAccount);
            packer.AddValue(OperatorNo);
            // Reads the property, so the password is encoded at this moment and only the encoded
            // bytes enter the packer.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(TraderId);
            packer.AddValue(ProdAccount);
            packer.AddValue(ExchangeType);
            // The thirteenth value, an int, goes into the thirteenth declared field, which is
            // TYPE_INT.
            packer.AddValue(EntrustNo);
            packer.AddValue(PtEntrustReference);
            packer.AddValue(PtSessionNo);
            packer.AddValue(WithdrawReference);
            packer.AddValue(InitDate);
            packer.AddValue(EntrustAmount);
            packer.AddValue(FutuEntrustPrice);
            packer.AddValue(SpringPrice);
            packer.AddValue(ConfirmId);
            packer.AddValue(ManualOrderIndicator);
            packer.AddValue(MifidAlgorithmId);
            // The twenty-fourth and last value completes the row and matches the final declared
            // field, reserved_value, of type TYPE_INT.
            packer.AddValue(MifidAlgorithmIdType);
        }
    }
}
