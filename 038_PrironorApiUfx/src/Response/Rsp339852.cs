/*
 * Copies one record of entrust data from a T2 unpacker into typed properties: error fields,
 * account and client identifiers, contract codes, price, direction, amounts, margin, fee, status
 * and condition flags. A caller creates the object and then calls Parser with an unpacker. Parser
 * reads each wire field by name, one read per property, and stores the result. Once it returns,
 * the object holds plain values. RequestID is the only property that Parser never assigns, so its
 * value comes from whoever sets it. Every accessor is marked NoInlining, which keeps the JIT from
 * inlining these property calls.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Implements IApiRsp, so it can be handled through that interface. The interface's only member
    /// visible here is Parser.
    /// </summary>
    public class Rsp339852 : IApiRsp
    {
        /// <summary>
        /// Parser does not write this property, so it keeps whatever value was assigned before or
        /// after parsing.
        /// </summary>
        public int RequestID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// Filled from error_no with 0 passed as the default. Read it together with ErrorInfo and
        /// ErrorMessage, which come from separate wire fields.
        /// </summary>
        public int ErrorNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string ErrorInfo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// Dates and times are stored as int exactly as the unpacker returns them; no format
        /// conversion is applied here.
        /// </summary>
        public int InitDate { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int EntrustNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string FundAccount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string ClientName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// Despite the spelling of the property name, Parser fills this from the wire field
        /// exchange_type.
        /// </summary>
        public string ExchageType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string FuturesAccount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string Code { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string MoneyType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public double FutuEntrustPrice { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// Single-character flags are held as char, and Parser passes a space as their default, so
        /// a blank flag reads as ' ' rather than '\0'.
        /// </summary>
        public char FuturesDirection { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public char EntrustBs { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public char HedgeType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public char EntrustStatus { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int EntrustTime { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int ReportTime { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// Amount fields are int values copied as delivered. None of them is derived from another,
        /// for example BusinessAmount is not computed from EntrustAmount and WithdrawAmount.
        /// </summary>
        public int AmountPerHand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int BusinessAmount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int EntrustAmount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int WithdrawAmount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public double CurrEntrustMargin { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public char EntrustType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string ConfirmId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public double CurrEntrustFare { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public char ForcedropReason { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int BatchNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string ErrorMessage { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public double BusinessBalance { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// EntrustProp is a string, unlike the other single-value properties here that are typed as
        /// char.
        /// </summary>
        public string EntrustProp { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string ArbitCode { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string SecondCode { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public char WeaveType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public double SpringPrice { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public char TimeCondition { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int ValidDate { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public char VolumeCondition { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int FexMinVolume { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public char FutuProductType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public char FoptType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public double ExercisePrice { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string UnderlyingCode { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// Filled from position_str as an opaque string; nothing here parses or interprets its
        /// contents.
        /// </summary>
        public string PositionStr { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public char WithdrawReason { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        #region IApiRsp 成员
        /// <summary>
        /// Each statement pairs one property with one wire field name and one typed getter. The
        /// getter's type must match the property's type: GetInt for int, GetStr for string,
        /// GetDouble for double, GetChar for char. The second argument of each getter is the
        /// default handed to the unpacker. To add a field, declare the property and add a matching
        /// line below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The error fields are read first, but the remaining reads do not depend on them.
            // Every field is read whether or not ErrorNo is nonzero.
            this.ErrorNo = unPacker.GetInt("error_no", 0);
            this.ErrorInfo = unPacker.GetStr("error_info", "");
            this.InitDate = unPacker.GetInt("init_date", 0);
            this.EntrustNo = unPacker.GetInt("entrust_no", 0);
            this.FundAccount = unPacker.GetStr("fund_account", "");
            this.ClientName = unPacker.GetStr("client_name", "");
            this.ExchageType = unPacker.GetStr("exchange_type", "");
            this.FuturesAccount = unPacker.GetStr("futures_account", "");
            // The wire name is stock_code, not code, so renaming the property does not change the
            // field that gets read.
            this.Code = unPacker.GetStr("stock_code", "");
            this.MoneyType = unPacker.GetStr("money_type", "");
            // The property FutuEntrustPrice reads the wire field entrust_price. Defaults for
            // doubles are passed as the integer literal 0, which C# converts to 0.0.
            this.FutuEntrustPrice = unPacker.GetDouble("entrust_price", 0);
            this.FuturesDirection = unPacker.GetChar("futures_direction", ' ');
            this.EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            // The property HedgeType is filled from hedge_flag, so the property name and the wire
            // name differ here.
            this.HedgeType = unPacker.GetChar("hedge_flag", ' ');
            this.EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            this.EntrustTime = unPacker.GetInt("entrust_time", 0);
            this.ReportTime = unPacker.GetInt("report_time", 0);
            this.AmountPerHand = unPacker.GetInt("amount_per_hand", 0);
            this.BusinessAmount = unPacker.GetInt("business_amount", 0);
            this.EntrustAmount = unPacker.GetInt("entrust_amount", 0);
            this.WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
            this.CurrEntrustMargin = unPacker.GetDouble("curr_entrust_margin", 0);
            this.EntrustType = unPacker.GetChar("entrust_type", ' ');
            this.ConfirmId = unPacker.GetStr("confirm_id", "");
            this.CurrEntrustFare = unPacker.GetDouble("curr_entrust_fare", 0);
            this.ForcedropReason = unPacker.GetChar("forcedrop_reason", ' ');
            this.BatchNo = unPacker.GetInt("batch_no", 0);
            // ErrorMessage comes from error_message, a separate field from error_info. The two
            // strings can hold different text.
            this.ErrorMessage = unPacker.GetStr("error_message", "");
            this.BusinessBalance = unPacker.GetDouble("business_balance", 0);
            this.EntrustProp = unPacker.GetStr("entrust_prop", "");
            this.ArbitCode = unPacker.GetStr("arbit_code", "");
            this.SecondCode = unPacker.GetStr("second_code", "");
            this.WeaveType = unPacker.GetChar("weave_type", ' ');
            this.SpringPrice = unPacker.GetDouble("spring_price", 0);
            // This is read with GetChar, and the space default matches the other char flags.
            this.TimeCondition = unPacker.GetChar("time_condition",' ');
            this.ValidDate = unPacker.GetInt("valid_date", 0);
            this.VolumeCondition = unPacker.GetChar("volume_condition", ' ');
            this.FexMinVolume = unPacker.GetInt("fex_min_volume", 0);
            // The property FutuProductType is filled from exchange_ins_type rather than a field
            // with a matching name.
            this.FutuProductType = unPacker.GetChar("exchange_ins_type", ' ');
            this.FoptType = unPacker.GetChar("fopt_type", ' ');
            this.ExercisePrice = unPacker.GetDouble("exercise_price", 0);
            this.UnderlyingCode = unPacker.GetStr("underlying_code", "");
            this.PositionStr = unPacker.GetStr("position_str", "");
            // The last read in Parser. Nothing after the reads validates or combines the values,
            // so the object holds exactly what the unpacker returned.
            this.WithdrawReason = unPacker.GetChar("withdraw_reason", ' ');
        }
        #endregion
    }
}
