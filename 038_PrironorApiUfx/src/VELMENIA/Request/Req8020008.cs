/*
 * Builds the request for function 8020008, a futures intraday order query, holding each query and
 * login parameter as a settable property and writing them into a T2 packer. A caller sets the
 * properties, then calls InitParams. InitParams first declares all 27 fields by id and type, then
 * appends one value per field in the same order. The operator password is never packed as text.
 * Instead, the Pwd property derives a byte array from Password on each read, and that array fills
 * the one raw field.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
	/// <summary>
	/// 期货当日委托查询
	/// </summary>
	public class Req8020008 : IApiReq
	{
		/// <summary>
		/// 接口号：8020008
		/// </summary>
		public int FunctionID
		{
			// Fixed for this request type, so an instance reports 8020008 whatever else has been
			// set on it.
			get
			{
				return 8020008;
			}
		}

		/// <summary>
		/// Settable by the caller and kept apart from the payload: InitParams writes no value for
		/// it.
		/// </summary>
		public int RequestID { get; set; }

		//以下为请求参数
		/// <summary>
		/// 字段描述：机构网点:柜台内部机构代码
		/// 字段字典：branchno_dict
		/// </summary>
		public int OpBranchNo { get; set; }

		/// <summary>
		/// 字段描述：委托方式:柜台内部委托方式
		/// 字段字典：entrustway_dict
		/// </summary>
		public char OpEntrustWay { get; set; }

		/// <summary>
		/// 字段描述：站点名称
		/// </summary>
		public string OpStation { get; set; }

		/// <summary>
		/// 字段描述：机构网点：柜台内部机构代码
		/// 字段字典：branchno_dict
		/// </summary>
		public int BranchNo { get; set; }

		/// <summary>
		/// 字段描述：操作员
		/// </summary>
		public string OperatorNo { get; set; }

		/// <summary>
		/// 字段描述：密码类型：交易所密码
		/// 字段字典：passwordtype_dict
		/// </summary>
		public char PasswordType { get; set; }

		/// <summary>
		/// 字段描述：操作员密码
		/// </summary>
		public string Password { get; set; }

		/// <summary>
		/// 字段描述：短令牌
		/// </summary>
		public string UserToken { get; set; }

		/// <summary>
		/// 字段描述：资金账号
		/// </summary>
		public string TraderAccount { get; set; }

		/// <summary>
		/// 字段描述：交易者代码
		/// </summary>
		public string TraderId { get; set; }

		/// <summary>
		/// 字段描述：产品账号
		/// </summary>
		public string ProdAccount { get; set; }

		/// <summary>
		/// 字段描述：请求记录数
		/// </summary>
		public int RequestNum { get; set; }

		/// <summary>
		/// 字段描述：成交类型
		/// 字段字典：weavetype_dict
		/// </summary>
		public char WeaveType { get; set; }

		/// <summary>
		/// 字段描述：正反向: 0升序/1降序
		/// </summary>
		public char SortDirection { get; set; }

		/// <summary>
		/// 字段描述：投or保:投机保值类型－0非保值/1保值
		/// 字段字典：operatorkind_dict
		/// </summary>
		public char OperatorKind { get; set; }

		/// <summary>
		/// 字段描述：仲裁策略
		/// </summary>
		public string ArbitCode { get; set; }

		/// <summary>
		/// 字段描述：委托序号
		/// </summary>
		public int EntrustNo { get; set; }

		/// <summary>
		/// 字段描述：定位串
		/// </summary>
		public int DirectNo { get; set; }

		/// <summary>
		/// 字段描述：委托终端流水
		/// </summary>
		public int EntrustSerialNo { get; set; }

		/// <summary>
		/// 字段描述：组合单号
		/// </summary>
		public string PtcombiNo { get; set; }

		/// <summary>
		/// 字段描述：期货代码
		/// </summary>
		public string FutuCode { get; set; }

		/// <summary>
		/// 字段描述：委托状态
		/// 字段字典：entrustsd_dict
		/// </summary>
		public string EnEntrustStatus { get; set; }

		/// <summary>
		/// 字段描述：委托属性
		/// 字段字典：entrustprop_dict
		/// </summary>
		public char EntrustType { get; set; }

		/// <summary>
		/// 字段描述：市场代码
		/// </summary>
		public string ExchangeType { get; set; }

		/// <summary>
		/// 字段描述：起始日期
		/// </summary>
		public int BeginDate { get; set; }

		/// <summary>
		/// 字段描述：终止日期
		/// </summary>
		public int EndDate { get; set; }

		/// <summary>
		/// 字段描述：定位串
		/// </summary>
		public string PositionStr { get; set; }

		/// <summary>
		/// 字段描述：操作员密码
		/// </summary>
		public byte[] Pwd
		{
			// Recomputed on every read from the current Password, so changing Password later still
			// changes what gets packed. Password is turned into bytes by Tool.PwdString2Byte, and
			// that result is passed to Crypto.EncodeExCSharp.
			get
			{
				return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
			}
		}


		/// <summary>
		/// Declares the whole field layout before adding any value. Each AddValue call then fills
		/// the next declared field, so the two blocks below are paired by position, not by name.
		/// </summary>
		public void InitParams(IT2Packer packer, IT2DataHandler t2=null)
		{
			// Each field here uses the same two trailing arguments; only the id string and the
			// wire type differ between lines.
			packer.AddField("1038", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("1042", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("1044", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("1205", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("1208", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("1284", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// This is the only raw field, and it lines up with the seventh value, Pwd, which is a
			// byte array rather than a string.
			packer.AddField("1324", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("1512", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("1580", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("1702", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("1714", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("1786", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("1852", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("1870", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("1876", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("1882", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("1896", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("1898", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("1956", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("1964", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("2026", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("2038", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("2052", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("2100", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("2104", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("2106", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("2142", T2PackerFieldType.TYPE_STRING, 16000000, 4);

			// Traced pairing: OpBranchNo (int) goes to 1038 TYPE_INT, OpEntrustWay (char) to 1042
			// TYPE_CHAR, and OpStation (string) to 1044 TYPE_STRING. Inserting, removing or
			// reordering a line in either block shifts every later value onto a different id and
			// type.
			packer.AddValue(this.OpBranchNo);
			packer.AddValue(this.OpEntrustWay);
			packer.AddValue(this.OpStation);
			packer.AddValue(this.BranchNo);
			packer.AddValue(this.OperatorNo);
			packer.AddValue(this.PasswordType);
			// Reads the Pwd getter, so the encoding runs here at pack time, using whatever
			// Password holds now.
			packer.AddValue(this.Pwd);
			packer.AddValue(this.UserToken);
			packer.AddValue(this.TraderAccount);
			packer.AddValue(this.TraderId);
			packer.AddValue(this.ProdAccount);
			// RequestNum is an int and fills 1786 TYPE_INT, the twelfth declared field.
			packer.AddValue(this.RequestNum);
			packer.AddValue(this.WeaveType);
			packer.AddValue(this.SortDirection);
			packer.AddValue(this.OperatorKind);
			packer.AddValue(this.ArbitCode);
			packer.AddValue(this.EntrustNo);
			packer.AddValue(this.DirectNo);
			packer.AddValue(this.EntrustSerialNo);
			packer.AddValue(this.PtcombiNo);
			packer.AddValue(this.FutuCode);
			packer.AddValue(this.EnEntrustStatus);
			packer.AddValue(this.EntrustType);
			packer.AddValue(this.ExchangeType);
			packer.AddValue(this.BeginDate);
			packer.AddValue(this.EndDate);
			// PositionStr is the 27th value and fills the 27th field, 2142, so both blocks must
			// keep the same count.
			packer.AddValue(this.PositionStr);
		}
	}
}
