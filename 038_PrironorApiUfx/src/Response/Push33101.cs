using System;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Log;

namespace Prironor.Api.Ufx.Response
{
	public class Push33101 : IApiRsp
	{
        /// <summary>
        /// Separator between fields inside out_list; Push33102 declares the same character, and the
        /// other two push parsers hard-code it.
        /// </summary>
        private static char _itemDelimiter = '\u0001';

        //委托回报
        private UfxPushOrderRtn _ordRtn;
        /// <summary>
        /// Set only when the last parsed push was not a 'B' report. It is null on a fresh object,
        /// or keeps the record from an earlier parse if this object is reused.
        /// </summary>
        public UfxPushOrderRtn OrdRtn
        {
            get { return _ordRtn; }
        }

        //成交回报
        private UfxPushTradeRtn _traRtn;
        /// <summary>
        /// Set only for 'B' reports, with the same reuse behaviour as OrdRtn.
        /// </summary>
        public UfxPushTradeRtn TraRtn
        {
            get { return _traRtn; }
        }

        //推送标志
        private char _pushType;
        /// <summary>
        /// Holds report_type from the last parse; it is '0' when the message carries none, which
        /// routes to the order branch.
        /// </summary>
        public char PushType 
        {
            get { return _pushType; }
        }

        //通用协议
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public int RequestID { get; set; }

        /// <summary>
        /// 响应解析
        /// </summary>
        /// <param name="unPacker"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // An absent out_list yields an empty string, which splits into a single empty field.
            string[] st = unPacker.GetStr("out_list", "").Split(_itemDelimiter);
            // Copying into a fixed 64-slot array lets every index below be read without a range
            // check. Positions beyond the received field count stay null, and fields past the 64th
            // are dropped; for example, a 10-field list leaves sr[10] to sr[63] null.
            string[] sr = new string[64];
            Array.Copy(st, sr, st.Length < sr.Length ? st.Length : sr.Length);

            _pushType = unPacker.GetChar("report_type", '0');
            // Scratch outputs shared by every TryParse. A failed parse resets them to 0, '\0' or
            // 0.0, so no value leaks from one field into the next.
            int i = 0;
            char c = '\0';
            double m = 0;
            if (_pushType != 'B')
            {
                _ordRtn = new UfxPushOrderRtn();
                // Positions are fixed by the order layout; index 10 is not read in this branch.
                int.TryParse(sr[0], out i); _ordRtn.EntrustNo = i;
                _ordRtn.FuturesAccount = sr[1];
                _ordRtn.ExchangeType = sr[2];
                _ordRtn.FutuCode = sr[3];
                // char.TryParse succeeds only on a one-character string, so "1" gives '1' while
                // "", null or "12" give '\0'.
                char.TryParse(sr[4], out c); _ordRtn.EntrustBs = c;
                // Only the first character is kept; an empty field or a null one (a short list)
                // gives '\0'.
                _ordRtn.FuturesDirection = string.IsNullOrEmpty(sr[5]) ? '\0' : sr[5][0];
                _ordRtn.HedgeType = string.IsNullOrEmpty(sr[6]) ? '\0' : sr[6][0];
                _ordRtn.TradeUnit = sr[7];
                _ordRtn.ReportId = sr[8];
                _ordRtn.FirmId = sr[9];
                int.TryParse(sr[11], out i); _ordRtn.ClientGroup = i;
                // Quantities are parsed as double and truncated toward zero, so "5.0" gives 5 and
                // "5.9" gives 5.
                double.TryParse(sr[12], out m); _ordRtn.EntrustAmount = (int)m;
                double.TryParse(sr[13], out m); _ordRtn.BusinessAmount = (int)m;
                double.TryParse(sr[14], out m); _ordRtn.WithdrawAmount = (int)m;
                double.TryParse(sr[15], out m); _ordRtn.FutuEntrustPrice = m;
                char.TryParse(sr[16], out c); _ordRtn.EntrustStatus = c;
                int.TryParse(sr[17], out i); _ordRtn.BranchNo = i;
                int.TryParse(sr[18], out i); _ordRtn.BatchNo = i;
                char.TryParse(sr[19], out c); _ordRtn.EntrustType = c;
                int.TryParse(sr[20], out i); _ordRtn.AmountPerHand = i;
                char.TryParse(sr[21], out c); _ordRtn.ForcedropReason = c;
                int.TryParse(sr[22], out i); _ordRtn.InitDate = i;
                int.TryParse(sr[23], out i); _ordRtn.EntrustTime = i;
                _ordRtn.ConfirmId = sr[24];
                _ordRtn.EntrustOccasion = sr[25];
                double.TryParse(sr[26], out m); _ordRtn.SpringPrice = m;
                _ordRtn.EntrustProp = sr[27];
                _ordRtn.ArbitCode = sr[28];
                _ordRtn.PtEntrustReference = sr[29];
                _ordRtn.ErrorMessage = sr[30];
                _ordRtn.PositionStr = sr[31];
                int.TryParse(sr[32], out i); _ordRtn.SessionNo = i;
                _ordRtn.SecondCode = sr[33];
                char.TryParse(sr[34], out c); _ordRtn.WeaveType = c;
                double.TryParse(sr[35], out m); _ordRtn.DeltaEntrustFare = m;
                double.TryParse(sr[36], out m); _ordRtn.DeltaEntrustMargin = m;
                double.TryParse(sr[37], out m); _ordRtn.DeltaEntrustPremium = m;
                _ordRtn.WithdrawReference = sr[38];
                char.TryParse(sr[39], out c); _ordRtn.TimeCondition = c;
                char.TryParse(sr[40], out c); _ordRtn.VolumeCondition = c;
                double.TryParse(sr[41], out m); _ordRtn.EntrustFare = m;
                int.TryParse(sr[42], out i); _ordRtn.FexMinVolume = i;
                char.TryParse(sr[43], out c); _ordRtn.WithdrawReason = c;
                int.TryParse(sr[44], out i); _ordRtn.CurrDate = i;
            }
            else if (_pushType == 'B')
            {
                // The trade layout differs from the order layout. BusinessId sits at index 3,
                // which shifts every later field by one, and index 13 is not read.
                _traRtn = new UfxPushTradeRtn();
                int.TryParse(sr[0], out i); _traRtn.EntrustNo = i;
                _traRtn.FuturesAccount = sr[1];
                _traRtn.ExchangeType = sr[2];
                _traRtn.BusinessId = sr[3];
                _traRtn.FutuCode = sr[4];
                char.TryParse(sr[5], out c); _traRtn.EntrustBs = c;
                char.TryParse(sr[6], out c); _traRtn.FuturesDirection = c;
                double.TryParse(sr[7], out m); _traRtn.FutuBusinessPrice = m;
                // BusinessAmount is truncated to int, while BusinessAmountTot at index 16 keeps
                // the full double value.
                double.TryParse(sr[8], out m); _traRtn.BusinessAmount = (int)m;
                char.TryParse(sr[9], out c); _traRtn.HedgeType = c;
                _traRtn.TradeUnit = sr[10];
                _traRtn.ReportId = sr[11];
                _traRtn.FirmId = sr[12];
                int.TryParse(sr[14], out i); _traRtn.ClientGroup = i;
                double.TryParse(sr[15], out m); _traRtn.EntrustAmount = (int)m;
                double.TryParse(sr[16], out m); _traRtn.BusinessAmountTot = m;
                double.TryParse(sr[17], out m); _traRtn.WithdrawAmount = (int)m;
                double.TryParse(sr[18], out m); _traRtn.FutuEntrustPrice = m;
                char.TryParse(sr[19], out c); _traRtn.EntrustStatus = c;
                int.TryParse(sr[20], out i); _traRtn.BranchNo = i;
                int.TryParse(sr[21], out i); _traRtn.BatchNo = i;
                char.TryParse(sr[22], out c); _traRtn.EntrustType = c;
                int.TryParse(sr[23], out i); _traRtn.AmountPerHand = i;
                char.TryParse(sr[24], out c); _traRtn.ForcedropReason = c;
                int.TryParse(sr[25], out i); _traRtn.InitDate = i;
                int.TryParse(sr[26], out i); _traRtn.BusinessTime = i;
                _traRtn.ConfirmId = sr[27];
                _traRtn.EntrustOccasion = sr[28];
                double.TryParse(sr[29], out m); _traRtn.FutuEntrustPrice2 = m;
                _traRtn.EntrustProp = sr[30];
                _traRtn.ArbitCode = sr[31];
                _traRtn.PtEntrustReference = sr[32];
                _traRtn.PositionStr = sr[33];
                int.TryParse(sr[34], out i); _traRtn.SessionNo = i;
                double.TryParse(sr[35], out m); _traRtn.DeltaEntrustFare = m;
                double.TryParse(sr[36], out m); _traRtn.DeltaBusinessFare = m;
                double.TryParse(sr[36], out m); _traRtn.BusinessFare = m;
                double.TryParse(sr[37], out m); _traRtn.DeltaEntrustMargin = m;
                double.TryParse(sr[38], out m); _traRtn.DeltaHoldMargin = m;
                double.TryParse(sr[39], out m); _traRtn.DeltaEntrustPremium = m;
                double.TryParse(sr[40], out m); _traRtn.DeltaPremium = m;
                double.TryParse(sr[41], out m); _traRtn.DeltaDropIncome = m;
                double.TryParse(sr[42], out m); _traRtn.DeltaDropIncomeFloat = m;
                int.TryParse(sr[43], out i); _traRtn.CurrDate = i;
            }
        }
    }
}
