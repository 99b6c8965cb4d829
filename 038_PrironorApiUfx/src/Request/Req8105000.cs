/*
 * Describes one request with function number 8105000. It carries operator identity, a trade unit
 * and futures-order fields for exchange, code, direction, hedge type and price. Callers set the
 * properties and then call InitParams, which declares fifteen fields on the packer and then
 * appends the values in the identical order, so each value fills the matching column. The password
 * is encoded through the Pwd property at packing time, and construction sets up a logger for the
 * type.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Log;
namespace Prironor.Api.Ufx.Request
{
	public class Req8105000 : IApiReq
	{
		/// <summary>
		/// Held for the caller only; it is not among the packed fields.
		/// </summary>
		private int requestId;

		private int opBranchNo;

		private char opEntrustWay;

		private string opStation;

		private int branchNo;

		private string tradeUnit;

		private string operatorNo;

		private string password;

		private char passwordType;

		private string userToken;

		private string exchangeType;

		private string futuCode;

		private char entrustBs;

		private char futuresDirection;

		private char hedgeType;

		/// <summary>
		/// Packed as a TYPE_DOUBLE field, so the price is passed on as given with no rounding or
		/// scaling in this class.
		/// </summary>
		private double futuEntrustPrice;

		public int RequestID
		{
			get { return requestId; }
			set { requestId = value; }
		}
		
		public int OpBranchNo
		{
			get { return opBranchNo; }
			set { opBranchNo = value; }
		}
		
		public char OpEntrustWay
		{
			get { return opEntrustWay; }
			set { opEntrustWay = value; }
		}
		
		public string OpStation
		{
			get { return opStation; }
			set { opStation = value; }
		}
		
		public int BranchNo
		{
			get { return branchNo; }
			set { branchNo = value; }
		}
		
		public string TradeUnit
		{
			get { return tradeUnit; }
			set { tradeUnit = value; }
		}
		
		public string OperatorNo
		{
			get { return operatorNo; }
			set { operatorNo = value; }
		}
		
		public string Password
		{
			get { return password; }
			set { password = value; }
		}
		
		public char PasswordType
		{
			get { return passwordType; }
			set { passwordType = value; }
		}
		
		public string UserToken
		{
			get { return userToken; }
			set { userToken = value; }
		}
		
		public string ExchangeType
		{
			get { return exchangeType; }
			set { exchangeType = value; }
		}
		
		public string FutuCode
		{
			get { return futuCode; }
			set { futuCode = value; }
		}
		
		public char EntrustBs
		{
			get { return entrustBs; }
			set { entrustBs = value; }
		}
		
		public char FuturesDirection
		{
			get { return futuresDirection; }
			set { futuresDirection = value; }
		}
		
		public char HedgeType
		{
			get { return hedgeType; }
			set { hedgeType = value; }
		}
		
		public double FutuEntrustPrice
		{
			get { return futuEntrustPrice; }
			set { futuEntrustPrice = value; }
		}

		/// <summary>
		/// Re-derived on every read: Password is converted to bytes by Tool.PwdString2Byte and then
		/// encoded by Crypto.EncodeExCSharp, so nothing is cached between packings.
		/// </summary>
		public byte[] Pwd => Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));

		public int FunctionID => 8105000;

		/// <summary>
		/// Unlike the 8021009 request, trade_unit sits between branch_no and operator_no here. Any
		/// new field needs both an AddField and an AddValue at the same position in each list, or
		/// every later value lands in the wrong column.
		/// </summary>
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// These three fields are declared as TYPE_CHAR and receive the char properties
			// directly, so each carries a single-character code.
			packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("futures_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("futu_entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(TradeUnit);
			packer.AddValue(OperatorNo);
			// Reading Pwd here runs the encoding at packing time, using whatever Password holds at
			// that moment.
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
			packer.AddValue(ExchangeType);
			packer.AddValue(FutuCode);
			packer.AddValue(EntrustBs);
			packer.AddValue(FuturesDirection);
			packer.AddValue(HedgeType);
			packer.AddValue(FutuEntrustPrice);
		}



		/// <summary>
		/// Registers a logger under event number 1022, named by the runtime type, in the same way
		/// as the other request classes.
		/// </summary>
		public Req8105000()
		{
			LogHelper.createLogger_EventNO(1022, GetType().ToString());
		}

	}
}
