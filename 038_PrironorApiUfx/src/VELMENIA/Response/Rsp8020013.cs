/*
 * Holds one response record of fixed trading fields (trader, accounts, entrust and business
 * numbers, futures code, price, amount, fare, margin, balance, dates and a position string).
 * Parser fills them in one pass from an IT2UnPacker through typed getters, and callers read the
 * results through the paired properties. Parser must run on an unpacker already positioned on the
 * record to be read, because it only reads the current values and never moves the cursor.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// Implements IApiRsp with plain fields behind get/set properties and no validation, so any
    /// value, null strings included, can be assigned directly.
    /// </summary>
    public class Rsp8020013 : IApiRsp
	{
		/// <summary>
		/// Parser never writes requestId, errorNo or errorInfo, so they keep whatever a caller
		/// assigned, or their defaults of 0 and null.
		/// </summary>
		private int requestId;
		private int errorNo;
		private string errorInfo;
		private string traderId;
		private string operatorNo;
		private string prodAccount;
		private string traderAccount;
		private int entrustNo;
		private string ptEntrustReference;
		private int ptSessionNo;
		private int businessSerialNo;
		private string exchangeType;
		private string futuCode;
		private string moneyType;
		private char futuresDirection;
		private char entrustBs;
		private char hedgeType;
		private double futuBusinessPrice;
		private int businessTime;
		private int businessAmount;
		private double businessFare;
		private string businessId;
		private double businessMargin;
		private double businessBalance;
		private string ptcombiNo;
		private int joinInitDate;
		private int businessDate;
		private int initDate;
		private string positionStr;
		private int currDate;
		/// <summary>
		/// Like every property here, RequestID reads and writes its backing field with no checks or
		/// side effects.
		/// </summary>
		public int RequestID {
            get { return requestId; }
            set { requestId = value; }
        }
        public int ErrorNo {
            get { return errorNo; }
            set { errorNo = value; }
        }
        public string ErrorInfo {
            get { return errorInfo; }
            set { errorInfo = value; }
        }
		public string TraderId {
			get { return traderId; }
			set { traderId = value; }
		}
		public string OperatorNo {
			get { return operatorNo; }
			set { operatorNo = value; }
		}
		public string ProdAccount {
			get { return prodAccount; }
			set { prodAccount = value; }
		}
		public string TraderAccount {
			get { return traderAccount; }
			set { traderAccount = value; }
		}
		public int EntrustNo {
			get { return entrustNo; }
			set { entrustNo = value; }
		}
		public string PtEntrustReference {
			get { return ptEntrustReference; }
			set { ptEntrustReference = value; }
		}
		public int PtSessionNo {
			get { return ptSessionNo; }
			set { ptSessionNo = value; }
		}
		public int BusinessSerialNo {
			get { return businessSerialNo; }
			set { businessSerialNo = value; }
		}
		public string ExchangeType {
			get { return exchangeType; }
			set { exchangeType = value; }
		}
		public string FutuCode {
			get { return futuCode; }
			set { futuCode = value; }
		}
		public string MoneyType {
			get { return moneyType; }
			set { moneyType = value; }
		}
		public char FuturesDirection {
			get { return futuresDirection; }
			set { futuresDirection = value; }
		}
		public char EntrustBs {
			get { return entrustBs; }
			set { entrustBs = value; }
		}
		public char HedgeType {
			get { return hedgeType; }
			set { hedgeType = value; }
		}
		public double FutuBusinessPrice {
			get { return futuBusinessPrice; }
			set { futuBusinessPrice = value; }
		}
		public int BusinessTime {
			get { return businessTime; }
			set { businessTime = value; }
		}
		public int BusinessAmount {
			get { return businessAmount; }
			set { businessAmount = value; }
		}
		public double BusinessFare {
			get { return businessFare; }
			set { businessFare = value; }
		}
		public string BusinessId {
			get { return businessId; }
			set { businessId = value; }
		}
		public double BusinessMargin {
			get { return businessMargin; }
			set { businessMargin = value; }
		}
		public double BusinessBalance {
			get { return businessBalance; }
			set { businessBalance = value; }
		}
		public string PtcombiNo {
			get { return ptcombiNo; }
			set { ptcombiNo = value; }
		}
		public int JoinInitDate {
			get { return joinInitDate; }
			set { joinInitDate = value; }
		}
		public int BusinessDate {
			get { return businessDate; }
			set { businessDate = value; }
		}
		public int InitDate {
			get { return initDate; }
			set { initDate = value; }
		}
		public string PositionStr {
			get { return positionStr; }
			set { positionStr = value; }
		}
		public int CurrDate {
			get { return currDate; }
			set { currDate = value; }
		}
		/// <summary>
		/// Reads each field once with a key and a typed getter, passing the second argument as that
		/// getter's fallback. The t2 argument may be null, and this method never reads it.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null) {
		// Each key string is passed to the unpacker exactly as written, so changing one character
		// makes the lookup use a different field name.
		this.TraderId = unPacker.GetStr("VV", "");
		this.OperatorNo = unPacker.GetStr("DA", "");
		this.ProdAccount = unPacker.GetStr("Yu", "");
		this.TraderAccount = unPacker.GetStr("2Y&o", "");
		// Int fields fall back to 0, so a record that really carries 0 reads the same as one where
		// the fallback was used.
		this.EntrustNo = unPacker.GetInt("#P", 0);
		this.PtEntrustReference = unPacker.GetStr("4m", "");
		this.PtSessionNo = unPacker.GetInt("H\\", 0);
		this.BusinessSerialNo = unPacker.GetInt("Zh", 0);
		this.ExchangeType = unPacker.GetStr("#[", "");
		this.FutuCode = unPacker.GetStr("vr", "");
		this.MoneyType = unPacker.GetStr("!J", "");
		// Char fields fall back to a single space, so a space here cannot be told apart from a
		// value the record actually sent.
		this.FuturesDirection = unPacker.GetChar("Uz", ' ');
		this.EntrustBs = unPacker.GetChar("#|", ' ');
		this.HedgeType = unPacker.GetChar("Xf", ' ');
		// Double fields such as price, fare, margin and balance fall back to 0.0 and are stored
		// without rounding.
		this.FutuBusinessPrice = unPacker.GetDouble("!v", 0.0d);
		this.BusinessTime = unPacker.GetInt("0\\", 0);
		this.BusinessAmount = unPacker.GetInt("5J", 0);
		this.BusinessFare = unPacker.GetDouble("!H", 0.0d);
		this.BusinessId = unPacker.GetStr("Vl", "");
		this.BusinessMargin = unPacker.GetDouble("(z", 0.0d);
		this.BusinessBalance = unPacker.GetDouble("WH", 0.0d);
		this.PtcombiNo = unPacker.GetStr("fJ", "");
		this.JoinInitDate = unPacker.GetInt("^~", 0);
		// This key is a single character, unlike the two- and four-character keys used elsewhere
		// in Parser, and it is passed as written like the rest.
		this.BusinessDate = unPacker.GetInt("\u001A", 0);
		this.InitDate = unPacker.GetInt("0f", 0);
		this.PositionStr = unPacker.GetStr(";L", "");
		// The final read leaves all 27 properties set, while RequestID, ErrorNo and ErrorInfo keep
		// their earlier values.
		this.CurrDate = unPacker.GetInt("w,", 0);
	}
	}
}
