/*
 * Fills one response record from a T2 unpacker, covering error, date, account, code, price,
 * margin, income and delivery fields. Parser copies each named field of the unpacker's current
 * record into the matching property. A caller therefore positions the unpacker on a record first,
 * then calls Parser and reads the properties.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Data;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp338326 : IApiRsp
	{
		/// <summary>
		/// Parser never assigns RequestID, so it keeps whatever the caller sets, or 0 if nothing
		/// does.
		/// </summary>
		public int RequestID { get; set; }
		public int ErrorNo { get; set; }
		public string ErrorInfo { get; set; }
		public int InitDate { get; set; }
		public int OpenDate { get; set; }
		public int SerialNo { get; set; }
		public string FutuExchType { get; set; }
		public string FuturesAccount { get; set; }
		public string FutuCode { get; set; }
		/// <summary>
		/// EntrustBs, HedgeType, WeaveType and DeliverFlag are single characters read with GetChar,
		/// each given a space as its second argument.
		/// </summary>
		public char EntrustBs { get; set; }
		public char HedgeType { get; set; }
		public string MoneyType { get; set; }
		public int BeginAmount { get; set; }
		public double FutuOpenPrice { get; set; }
		public double SquarePrice { get; set; }
		public double BeginHoldMargin { get; set; }
		public double BeginExchHoldMargin { get; set; }
		public double HoldIncomeFloat { get; set; }
		public double RealHoldIncome { get; set; }
		public string ArbitholdId { get; set; }
		public char WeaveType { get; set; }
		public int FutulegNo { get; set; }
		public string BusinessId { get; set; }
		public int AmountPerHand { get; set; }
		public char DeliverFlag { get; set; }
		public int DeliverDate { get; set; }
		public double MarginPerHand { get; set; }
		public double ExchMarginPerHand { get; set; }
		public string PositionStr { get; set; }

		/// <summary>
		/// Reads only the unpacker's current record and never moves it to another one. Calling
		/// Parser again on the same unpacker position overwrites every property except RequestID
		/// with the same values.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// Each getter takes the wire field name plus a second argument matching the property's
			// type: 0 for ints, an empty string for strings, a space for chars and 0.0 for
			// doubles.
			this.ErrorNo = unPacker.GetInt("error_no", 0);
			this.ErrorInfo = unPacker.GetStr("error_info", "");
			this.InitDate = unPacker.GetInt("init_date", 0);
			this.OpenDate = unPacker.GetInt("open_date", 0);
			this.SerialNo = unPacker.GetInt("serial_no", 0);
			this.FutuExchType = unPacker.GetStr("futu_exch_type", "");
			this.FuturesAccount = unPacker.GetStr("futures_account", "");
			this.FutuCode = unPacker.GetStr("futu_code", "");
			this.EntrustBs = unPacker.GetChar("entrust_bs", ' ');
			this.HedgeType = unPacker.GetChar("hedge_type", ' ');
			this.MoneyType = unPacker.GetStr("money_type", "");
			this.BeginAmount = unPacker.GetInt("begin_amount", 0);
			this.FutuOpenPrice = unPacker.GetDouble("futu_open_price", 0.0);
			this.SquarePrice = unPacker.GetDouble("square_price", 0.0);
			this.BeginHoldMargin = unPacker.GetDouble("begin_hold_margin", 0.0);
			this.BeginExchHoldMargin = unPacker.GetDouble("begin_exch_hold_margin", 0.0);
			this.HoldIncomeFloat = unPacker.GetDouble("hold_income_float", 0.0);
			this.RealHoldIncome = unPacker.GetDouble("real_hold_income", 0.0);
			this.ArbitholdId = unPacker.GetStr("arbithold_id", "");
			this.WeaveType = unPacker.GetChar("weave_type", ' ');
			this.FutulegNo = unPacker.GetInt("futuleg_no", 0);
			this.BusinessId = unPacker.GetStr("business_id", "");
			this.AmountPerHand = unPacker.GetInt("amount_per_hand", 0);
			this.DeliverFlag = unPacker.GetChar("deliver_flag", ' ');
			this.DeliverDate = unPacker.GetInt("deliver_date", 0);
			this.MarginPerHand = unPacker.GetDouble("margin_per_hand", 0.0);
			this.ExchMarginPerHand = unPacker.GetDouble("exch_margin_per_hand", 0.0);
			this.PositionStr = unPacker.GetStr("position_str", "");
		}
	}
}
