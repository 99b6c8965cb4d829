/*
 * Builds the request for function 6411505, whose own summary names it batch processing of
 * centralized entrusts, and writes its parameters into a T2 packer. Callers set the properties,
 * and InitParams then copies eleven of them into the packer. It first declares every field and
 * then appends one value per field. The password travels as encoded bytes produced by Pwd rather
 * than as the plain Password string.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 集中委托批次处理 
    /// </summary>
    public class Req6411505 : IApiReq
    {
       public Req6411505()
        {
        }

       /// <summary>
       /// 功能号
       /// </summary>
		public int FunctionID
		{
			// The function number is a fixed constant, so every instance reports 6411505 whatever
			// its other properties hold.
			get { return 6411505; }
		}

        /// <summary>
        /// 请求编号
        /// </summary>
		public int RequestID { get; set; }

        /// <summary>
        /// 令牌
        /// </summary>
		public string UserToken { get; set; }

        /// <summary>
        /// 操作分支机构
        /// </summary>
		public int OpBranchNo { get; set; }

        /// <summary>
        /// 操作方式
        /// </summary>
		public char OpEntrustWay { get; set; }

        /// <summary>
        /// 操作站点
        /// </summary>
		public string OpStation { get; set; }

        /// <summary>
        /// 分支机构
        /// </summary>
		public int BranchNo { get; set; }

        /// <summary>
        /// 操作员号
        /// </summary>
		public string OperatorNo { get; set; }

        /// <summary>
        /// 交易密码
        /// </summary>
		public string Password { get; set; }

		/// <summary>
		/// Encoded form of Password, sent in place of the plain text.
		/// </summary>
		public byte[] Pwd
		{
			// The conversion runs anew on every read, so it always reflects the current Password
			// value and nothing is cached.
			get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
		}
        /// <summary>
        /// 账号
        /// </summary>
		public string PtinvestAccount { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
		public string TradeUnit { get; set; }

        /// <summary>
        /// 交易所编号
        /// </summary>
		public string ExchangeType { get; set; }

        /// <summary>
        /// 标的代码
        /// </summary>
		public string FutuCode { get; set; }

		/// <summary>
		/// Sent as the request_num integer field alongside PositionStr.
		/// </summary>
		public int RequestNum { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
		public string PositionStr { get; set; }

        /// <summary>
        /// 客户号
        /// </summary>
		public string ClientId { get; set; }

        /// <summary>
        /// 资金账户
        /// </summary>
		public string FundAccount { get; set; }

        /// <summary>
        /// 投保标志
        /// </summary>
		public char HedgeType { get; set; }

        /// <summary>
        /// 代码类型
        /// </summary>
		public string FutucodeType { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
		public char EntrustBs { get; set; }

        /// <summary>
        /// 产品类型
        /// </summary>
		public char FutuProductType { get; set; }


		/// <summary>
		/// Values are matched to the declared fields by position, so the AddValue calls must follow
		/// the AddField order exactly. A new field needs its value added in the same slot.
		/// </summary>
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// All eleven fields are declared with the same two trailing size arguments; only the
			// name and type differ.
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Declared as TYPE_RAW because its value is the byte array from Pwd, not a string.
			packer.AddField("pwd", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddValue(this.OpBranchNo);
			packer.AddValue(this.OpEntrustWay);
			packer.AddValue(this.OpStation);
			packer.AddValue(this.BranchNo);
			packer.AddValue(this.OperatorNo);
			// Reading Pwd here performs the encoding of Password at packing time.
			packer.AddValue(this.Pwd);
			packer.AddValue(this.UserToken);
			packer.AddValue(this.ExchangeType);
			packer.AddValue(this.FutuCode);
			packer.AddValue(this.RequestNum);
			packer.AddValue(this.PositionStr);
		}
    }

}
