/*
 * Builds one request packet for function 8020009 from settable properties. InitParams first
 * declares 21 typed, numbered fields on the packer and then appends 21 values in the same order,
 * so each value lands in the field at its position. The Password string is not packed as text: it
 * goes in as an encoded byte array through Pwd. RequestID is held on the object but not written to
 * the packet.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
 using Prironor.Api.Ufx.Impl;
										namespace Prironor.Api.Ufx.VELMENIA.Request {															public class Req8020009:IApiReq {															public int RequestID{get;set;}																public int OpBranchNo{get;set;}																public char OpEntrustWay{get;set;}																public string OpStation{get;set;}																public int BranchNo{get;set;}																public string OperatorNo{get;set;}																public char PasswordType{get;set;}																public string Password{get;set;}																public string UserToken{get;set;}																public string TraderAccount{get;set;}																public string TraderId{get;set;}																public string ProdAccount{get;set;}																public int RequestNum{get;set;}																public char SortDirection{get;set;}																public char OperatorKind{get;set;}																public int BusinessSerialNo{get;set;}																public string PtcombiNo{get;set;}																public string FutuCode{get;set;}																public string ExchangeType{get;set;}																public int BeginDate{get;set;}																public int EndDate{get;set;}																public string PositionStr{get;set;}																public byte[] Pwd {
																// Computed again on every read, with nothing cached,
																// so a change to Password shows up in the next
																// packet built.
																get {
																	// The password string is turned into bytes and then
																	// encoded; the result fills field 8634, which is
																	// declared TYPE_RAW to carry a byte array.
																	return Crypto.EncodeExCSharp(Password.PwdString2Byte());
																}
															}
															/// <summary>
															/// A constant, so every instance of this class names
															/// the same remote function, whatever its property
															/// values.
															/// </summary>
															public int FunctionID {
																get {
																	return 8020009;
																}
															}
															/// <summary>
															/// Values pair with fields by position alone, so the
															/// two chains must stay in step: Pwd is seventh in
															/// both, matching the RAW field. To add or remove a
															/// parameter, change both chains at the same index,
															/// or every later value will shift into the wrong
															/// field and type.
															/// </summary>
															public void InitParams(IT2Packer packer, IT2DataHandler t2 = null) {									packer.	AddField("8613",T2PackerFieldType.TYPE_INT,16000000,4).
		AddField("8646",T2PackerFieldType.TYPE_CHAR,16000000,4).
		AddField("558",T2PackerFieldType.TYPE_STRING,16000000,4).
		AddField("342",T2PackerFieldType.TYPE_INT,16000000,4).
		AddField("530",T2PackerFieldType.TYPE_STRING,16000000,4).
		AddField("8626",T2PackerFieldType.TYPE_CHAR,16000000,4).
		AddField("8634",T2PackerFieldType.TYPE_RAW,16000000,4).
		AddField("1758",T2PackerFieldType.TYPE_STRING,16000000,4).
		AddField("4338",T2PackerFieldType.TYPE_STRING,16000000,4).
		AddField("774",T2PackerFieldType.TYPE_STRING,16000000,4).
		AddField("788",T2PackerFieldType.TYPE_STRING,16000000,4).
		AddField("8652",T2PackerFieldType.TYPE_INT,16000000,4).
		AddField("8662",T2PackerFieldType.TYPE_CHAR,16000000,4).
		AddField("8670",T2PackerFieldType.TYPE_CHAR,16000000,4).
		AddField("812",T2PackerFieldType.TYPE_INT,16000000,4).
		AddField("800",T2PackerFieldType.TYPE_STRING,16000000,4).
		AddField("912",T2PackerFieldType.TYPE_STRING,16000000,4).
		AddField("970",T2PackerFieldType.TYPE_STRING,16000000,4).
		AddField("8642",T2PackerFieldType.TYPE_INT,16000000,4).
		AddField("8658",T2PackerFieldType.TYPE_INT,16000000,4).
		AddField("5490",T2PackerFieldType.TYPE_STRING,16000000,4);packer.	AddValue(OpBranchNo).
		AddValue(OpEntrustWay).
		AddValue(OpStation).
		AddValue(BranchNo).
		AddValue(OperatorNo).
		AddValue(PasswordType).
		AddValue(Pwd).
		AddValue(UserToken).
		AddValue(TraderAccount).
		AddValue(TraderId).
		AddValue(ProdAccount).
		AddValue(RequestNum).
		AddValue(SortDirection).
		AddValue(OperatorKind).
		AddValue(BusinessSerialNo).
		AddValue(PtcombiNo).
		AddValue(FutuCode).
		AddValue(ExchangeType).
		AddValue(BeginDate).
		AddValue(EndDate).
		AddValue(PositionStr);

		}		}	}										
