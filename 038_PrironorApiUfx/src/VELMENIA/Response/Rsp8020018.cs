/*
 * Holds one response record made of identity strings, two single-character flags and numeric
 * amounts, and fills it from an IT2UnPacker. Parser reads each text value with GetStr, each flag
 * with GetChar and each amount with GetDouble, then stores the results through the public
 * properties. Those properties are plain get/set wrappers over the private fields, so the object
 * is mutable and checks nothing it stores. The class implements IApiRsp.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;


namespace Prironor.Api.Ufx.VELMENIA.Response
{
	/// <summary>
	/// Instances start empty. Parser or the setters fill them, and no value is checked or derived
	/// when it is stored.
	/// </summary>
	public class Rsp8020018 : IApiRsp
	{
		/// <summary>
		/// requestID, errorNo and errorInfo are changed only through their properties, because
		/// Parser never writes them.
		/// </summary>
		private int requestID;
		private int errorNo;
		private string errorInfo;
		/// <summary>
		/// Parser fills these identity fields, passing "" as the second argument for the strings
		/// and a space for the two char fields.
		/// </summary>
		private string traderAccount;
		private string brokerId;
		private char accessPlatType;
		private string fundAccount;
		private char assetProp;
		private string traderId;
		private string operatorNo;
		private string moneyType;
		/// <summary>
		/// Parser fills every amount with 0.0 as the second argument to GetDouble. If that argument
		/// is what the unpacker returns for an absent field, a stored 0.0 cannot show whether the
		/// record held the field.
		/// </summary>
		private double currentBalance;
		private double enableBalance;
		private double fetchBalance;
		private double frozenBalance;
		private double unfrozenBalance;
		private double holdIncome;
		private double holdIncomeFloat;
		private double dropIncome;
		private double dropIncomeFloat;
		private double businessFare;
		private double holdMargin;
		private double outBalance;
		private double inBalance;
		private double foptBalance;
		private double entrustMargin;
		private double entrustFare;
		private double marketBalance;
		private double beginEquityBalance;
		private double equityBalance;
		private double futuImpawnBalance;
		private double clientRiskRate;

		/// <summary>
		/// NoInlining keeps the runtime from inlining this method. The same attribute is on the
		/// constructor and on every accessor here. Parser copies one value per property out of
		/// unPacker and returns nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// Each key passed to the unpacker is the value that aa3ZUEpaWbDgcMjtef.zgnUYztRHj2
			// returns for the given integer. Changing an integer changes which key is read for
			// that property, so keep each integer paired with its property.
			this.TraderAccount = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22970), "");
			this.BrokerId = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2486), "");
			// GetChar gets a space as its second argument, not the empty string used for text
			// fields, because a char cannot be empty.
			this.AccessPlatType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2508), ' ');
			this.FundAccount = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(928), "");
			this.AssetProp = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8526), ' ');
			this.TraderId = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2436), "");
			this.OperatorNo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080), "");
			this.MoneyType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2544), "");
			// Every remaining read is a double taken with GetDouble. Nothing is computed or
			// cross-checked: EnableBalance is stored as read, not derived from CurrentBalance and
			// FrozenBalance.
			this.CurrentBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11278), 0.0);
			this.EnableBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11312), 0.0);
			this.FetchBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11344), 0.0);
			this.FrozenBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11374), 0.0);
			this.UnfrozenBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11406), 0.0);
			this.HoldIncome = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13884), 0.0);
			this.HoldIncomeFloat = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13910), 0.0);
			this.DropIncome = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14060), 0.0);
			this.DropIncomeFloat = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14086), 0.0);
			this.BusinessFare = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3658), 0.0);
			this.HoldMargin = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14124), 0.0);
			this.OutBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14844), 0.0);
			this.InBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14820), 0.0);
			this.FoptBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23276), 0.0);
			this.EntrustMargin = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2826), 0.0);
			this.EntrustFare = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2858), 0.0);
			this.MarketBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14342), 0.0);
			this.BeginEquityBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13948), 0.0);
			this.EquityBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13992), 0.0);
			this.FutuImpawnBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14870), 0.0);
			// Every assignment goes through a property setter, so any logic later added to a
			// setter runs for each value read here.
			this.ClientRiskRate = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14186), 0.0);
		}

		/// <summary>
		/// The constructor makes only the static call to
		/// sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq and assigns no field. Until Parser
		/// or a setter runs, strings are null rather than "", chars are '\0' and doubles are 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Rsp8020018()
		{
			sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
		}

		/// <summary>
		/// RequestID, ErrorNo and ErrorInfo are the only properties Parser leaves alone. They keep
		/// their constructor defaults (0, 0 and null) until they are set directly.
		/// </summary>
		public int RequestID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.requestID; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.requestID = value; }
		}

		public int ErrorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.errorNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.errorNo = value; }
		}

		public string ErrorInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.errorInfo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.errorInfo = value; }
		}

		/// <summary>
		/// Each property from here down is written once per Parser call, from the key paired with
		/// it there. Calling Parser again overwrites every one of them.
		/// </summary>
		public string TraderAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.traderAccount; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.traderAccount = value; }
		}

		public string BrokerId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.brokerId; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.brokerId = value; }
		}

		/// <summary>
		/// After Parser, a space here may be the second argument given to GetChar, not a value
		/// carried by the record.
		/// </summary>
		public char AccessPlatType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.accessPlatType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.accessPlatType = value; }
		}

		public string FundAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.fundAccount; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.fundAccount = value; }
		}

		/// <summary>
		/// AssetProp follows the same rule as AccessPlatType: one char, filled by GetChar with a
		/// space as the second argument.
		/// </summary>
		public char AssetProp
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.assetProp; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.assetProp = value; }
		}

		public string TraderId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.traderId; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.traderId = value; }
		}

		public string OperatorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.operatorNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.operatorNo = value; }
		}

		public string MoneyType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.moneyType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.moneyType = value; }
		}

		/// <summary>
		/// Nothing keeps the amount properties consistent with each other. A setter can change one
		/// amount, such as CurrentBalance, while the related ones stay as Parser left them.
		/// </summary>
		public double CurrentBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.currentBalance; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.currentBalance = value; }
		}

		public double EnableBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.enableBalance; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.enableBalance = value; }
		}

		public double FetchBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.fetchBalance; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.fetchBalance = value; }
		}

		public double FrozenBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.frozenBalance; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.frozenBalance = value; }
		}

		public double UnfrozenBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.unfrozenBalance; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.unfrozenBalance = value; }
		}

		/// <summary>
		/// The plain and Float variants of each income value are read from separate keys, and
		/// neither is computed from the other.
		/// </summary>
		public double HoldIncome
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.holdIncome; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.holdIncome = value; }
		}

		public double HoldIncomeFloat
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.holdIncomeFloat; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.holdIncomeFloat = value; }
		}

		public double DropIncome
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.dropIncome; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.dropIncome = value; }
		}

		public double DropIncomeFloat
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.dropIncomeFloat; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.dropIncomeFloat = value; }
		}

		public double BusinessFare
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.businessFare; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.businessFare = value; }
		}

		public double HoldMargin
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.holdMargin; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.holdMargin = value; }
		}

		/// <summary>
		/// OutBalance and InBalance are read independently, and no net figure is formed from them
		/// here.
		/// </summary>
		public double OutBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.outBalance; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.outBalance = value; }
		}

		public double InBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.inBalance; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.inBalance = value; }
		}

		public double FoptBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.foptBalance; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.foptBalance = value; }
		}

		public double EntrustMargin
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.entrustMargin; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.entrustMargin = value; }
		}

		public double EntrustFare
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.entrustFare; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.entrustFare = value; }
		}

		public double MarketBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.marketBalance; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.marketBalance = value; }
		}

		/// <summary>
		/// BeginEquityBalance and EquityBalance are two separate reads. Any difference between them
		/// must be computed by the caller.
		/// </summary>
		public double BeginEquityBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.beginEquityBalance; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.beginEquityBalance = value; }
		}

		public double EquityBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.equityBalance; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.equityBalance = value; }
		}

		public double FutuImpawnBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.futuImpawnBalance; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.futuImpawnBalance = value; }
		}

		/// <summary>
		/// ClientRiskRate is stored exactly as read, with no scaling, so a read value of 0.85 stays
		/// 0.85 and is not turned into a percentage.
		/// </summary>
		public double ClientRiskRate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.clientRiskRate; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.clientRiskRate = value; }
		}
	}
}
