/*
 * Builds the parameter packet for function 8106006, a futures order declaration, from settable
 * request properties. InitParams writes the whole request into the supplied packer in two passes.
 * First it declares eighteen named fields with their wire types, then it appends one value per
 * field in the same order, so the packet carries a single row. The operator password is not sent
 * as text: the Pwd property converts Password to bytes and passes them through
 * Crypto.EncodeExCSharp each time it is read, and that result is packed as a raw field. RequestID
 * is kept on the object but is not written into the packet.
 */
using Prironor.Api.Ufx.Impl;
using System;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 8106006 期货下单申报请求
    /// </summary>
    public class Req8106006 : IApiReq
    {
        /// <summary>
        /// 用于对应返回结果
        /// </summary>
        public Int32 RequestID { get; set; }

        /// <summary>
        /// 操作分支机构
        /// </summary>
        public Int32 OpBranchNo { get; set; }

        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 操作站点
        /// </summary>
        public String OpStation { get; set; }

        /// <summary>
        /// 分支机构代码
        /// </summary>
        public Int32 BranchNo { get; set; }

        /// <summary>
        /// 操作员代码
        /// </summary>
        public String OperatorNo { get; set; }

        /// <summary>
        /// 操作员密码
        /// </summary>
        public String Password { get; set; }

        /// <summary>
        /// 终端标识串
        /// </summary>
        public String UserToken { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public String TradeUnit { get; set; }

        /// <summary>
        /// 期货交易员
        /// </summary>
        public String TraderId { get; set; }

        /// <summary>
        /// 产品账户
        /// </summary>
        public String ProdAccount { get; set; }

        /// <summary>
        /// 期货公司
        /// </summary>
        public String BrokerId { get; set; }

        /// <summary>
        /// 接入平台类型
        /// </summary>
        public char AccessPlatType { get; set; }

        /// <summary>
        /// 资金账户
        /// </summary>
        public String FundAccount { get; set; }

        /// <summary>
        /// 期货合约代码
        /// </summary>
        public String FutuCode { get; set; }

        /// <summary>
        /// 期货交易所
        /// </summary>
        public String ExchangeType { get; set; }

        /// <summary>
        /// 投机套保标志
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// Order quantity for the declaration; InitParams sends it under the wire name
        /// entrust_amount, which does not match this property's name.
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 批量持仓串
        /// </summary>
        public String PositionStr { get; set; }

        /// <summary>
        /// 获取密码信息
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }

        /// <summary>
        /// 功能号
        /// </summary>
        public Int32 FunctionID { get { return 8106006; } }

        /// <summary>
        /// 打包参数
        /// </summary>
        /// <param name="packer">打包对象</param>
        /// <param name="t2">连接对象</param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // All field declarations come before any AddValue call, and their sequence fixes the
            // column order. The Nth AddValue below fills the Nth field declared here, so adding or
            // moving a field means making the same change in both lists. Every field is declared
            // with the same pair of size arguments, 16000000 and 4.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared as raw rather than string because the value supplied for it is the encoded
            // byte array from Pwd, not the Password text.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("future_trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Several wire names differ from the properties that feed them: ProdAccount goes out
            // as account_code, BrokerId as future_branch_id, FundAccount as future_account,
            // FutuCode as main_code, ExchangeType as main_exch_type and HedgeType as is_hedge.
            packer.AddField("account_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("future_branch_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("access_plat_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("future_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("main_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("main_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("is_hedge", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("entrust_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);


            // Values are appended in exactly the declared field order. OpEntrustWay,
            // AccessPlatType and HedgeType are char values that fill the TYPE_CHAR fields, and the
            // Int32 properties fill the TYPE_INT fields.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.OperatorNo);
            // Reading Pwd here converts and encodes Password at packing time, so any change to
            // Password made before InitParams is called is what gets sent.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.TradeUnit);
            packer.AddValue(this.TraderId);
            packer.AddValue(this.ProdAccount);
            packer.AddValue(this.BrokerId);
            packer.AddValue(this.AccessPlatType);
            packer.AddValue(this.FundAccount);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.HedgeType);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);
        }
    }
}
