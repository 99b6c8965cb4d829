/*
 * Describes request 8020013 as a packer-ready message. InitParams declares 18 fields on an
 * IT2Packer, then appends one value per field, read from this object's properties. Callers set the
 * properties first and call InitParams afterwards, because values are captured at that moment.
 * FunctionID identifies the request. RequestID is kept alongside but is not written into the
 * packer.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request;

/**
 * 风控调仓查询
 */
public class Req8020013 : IApiReq {

	/// <summary>
	/// Fixed per class: every instance reports 8020013, whatever its property values.
	/// </summary>
	public int FunctionID {
		get {
			return 8020013;
		}
	}

	
	/// <summary>
	/// The t2 handler is accepted but not read here. Each call adds the full field list again, so a
	/// fresh packer is expected per request.
	/// </summary>
	public void InitParams(IT2Packer packer, IT2DataHandler t2 = null) {
		packer.AddField("operway", T2PackerFieldType.TYPE_INT, 16000000, 4);
		packer.AddField("opentrustway", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
		packer.AddField("opstation", T2PackerFieldType.TYPE_STRING, 16000000, 4);
		packer.AddField("operator", T2PackerFieldType.TYPE_STRING, 16000000, 4);
		packer.AddField("opertype", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
		packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
		packer.AddField("usertoken", T2PackerFieldType.TYPE_STRING, 16000000, 4);
		packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
		packer.AddField("fundid", T2PackerFieldType.TYPE_STRING, 16000000, 4);
		packer.AddField("trdid", T2PackerFieldType.TYPE_STRING, 16000000, 4);
		packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
		packer.AddField("futuacc", T2PackerFieldType.TYPE_STRING, 16000000, 4);
		packer.AddField("sortdir", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
		packer.AddField("reqnum", T2PackerFieldType.TYPE_INT, 16000000, 4);
		packer.AddField("posstr", T2PackerFieldType.TYPE_STRING, 16000000, 4);
		packer.AddField("retrans_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
		packer.AddField("businessno", T2PackerFieldType.TYPE_INT, 16000000, 4);
		packer.AddField("ptcomb_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);

		// Values are positional: the n-th AddValue fills the n-th declared field, so this order
		// must track the AddField list exactly. For example, Pwd is sixth and lands in the sixth
		// field, "password", declared TYPE_RAW to carry its byte array.
		packer.AddValue(OpBranchNo);
		packer.AddValue(OpEntrustWay);
		packer.AddValue(OpStation);
		packer.AddValue(OperatorNo);
		packer.AddValue(OperatorKind);
		packer.AddValue(Pwd);
		packer.AddValue(UserToken);
		packer.AddValue(BranchNo);
		packer.AddValue(TraderAccount);
		packer.AddValue(TraderId);
		packer.AddValue(ExchangeType);
		packer.AddValue(FutuCode);
		packer.AddValue(SortDirection);
		packer.AddValue(RequestNum);
		packer.AddValue(PositionStr);
		packer.AddValue(RetransType);
		packer.AddValue(BusinessSerialNo);
		packer.AddValue(PtcombiNo);
	}


	/// <summary>
	/// Not among the packed values, so changing it does not alter the fields sent.
	/// </summary>
	public int RequestID { get; set; }

	public int OpBranchNo { get; set; }

	public char OpEntrustWay { get; set; }

	/// <summary>
	/// String properties start as "" so that unset ones are packed as empty strings rather than
	/// null.
	/// </summary>
	public string OpStation { get; set; } = "";

	public string OperatorNo { get; set; } = "";

	public char OperatorKind { get; set; }

/**
 * 密碼
 */
	public string Password { get; set; } = "";
	/// <summary>
	/// Recomputed on every read from Password via Tool.PwdString2Byte, then Crypto.EncodeExCSharp.
	/// There is no setter, so Password is what callers assign.
	/// </summary>
	public byte[] Pwd {
		get {
			return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
		}
	}

	public string UserToken { get; set; } = "";

/**
 * 交易用户组
 */
	public int BranchNo { get; set; }

	public string TraderAccount { get; set; } = "";

	public string TraderId { get; set; } = "";

	public string ExchangeType { get; set; } = "";

	public string FutuCode { get; set; } = "";

	public char SortDirection { get; set; }

	public int RequestNum { get; set; }

	public string PositionStr { get; set; } = "";

	public char RetransType { get; set; }

/**
 * 业务唯一编号
 */
	public int BusinessSerialNo { get; set; }

	public string PtcombiNo { get; set; } = "";


}
