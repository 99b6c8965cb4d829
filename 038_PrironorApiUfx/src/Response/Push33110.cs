using System;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Push33110 : IApiRsp
    {
        //委托回报
        public UfxPushExecRtn OptExecOrder;
        public string ErrorInfo { get; set; }
        public int ErrorNo { get; set; }
        public int RequestID { get; set; }


        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            string[] sl = unPacker.GetStr("out_list", "").Split('\u0001');
            // Shorter lists are skipped without logging, leaving OptExecOrder null or as set by an
            // earlier parse. The highest index read is 31, which this length check guarantees
            // exists.
            if (sl != null && sl.Length >= 32)
            {
                OptExecOrder = new UfxPushExecRtn();
                int i = 0;
                // Only selected positions are read; indices such as 1, 3, 6 and 7 are skipped.
                int.TryParse(sl[0], out i); OptExecOrder.ExerciseNo = i;
                OptExecOrder.FundAccount = sl[2];
                // TradeUnit has no position of its own in this message and is copied from the fund
                // account at index 2.
                OptExecOrder.TradeUnit = OptExecOrder.FundAccount;
                OptExecOrder.FutuExchType = sl[4];
                OptExecOrder.FutuCode = sl[5];
                char c;
                char.TryParse(sl[8], out c); OptExecOrder.HedgeType = c;
                char f;
                char.TryParse(sl[9], out f); OptExecOrder.ApplyFlag = f;
                double d;
                // The amount is parsed as double and truncated toward zero, so "3.0" gives 3 and
                // unparsable text gives 0.
                double.TryParse(sl[15], out d); OptExecOrder.ApplyAmount = (int)d;
                char ch;
                char.TryParse(sl[19], out ch); OptExecOrder.EntrustStatus = ch;
                int.TryParse(sl[22], out i); OptExecOrder.InitDate = i;
                int.TryParse(sl[23], out i); OptExecOrder.ExerciseTime = i;
                OptExecOrder.ErrorMessage = sl[25];
                OptExecOrder.EntrustOccasion = sl[26];
                OptExecOrder.ExerciseReference = sl[27];
                int.TryParse(sl[29], out i); OptExecOrder.SessionNo = i;
                double futuExecResFrozenMargin;
                double.TryParse(sl[30], out futuExecResFrozenMargin); OptExecOrder.ExecPreFrozenMargin = futuExecResFrozenMargin;
                double futuExecResFrozenFare;
                double.TryParse(sl[31], out futuExecResFrozenFare); OptExecOrder.ExecPreFrozenFare = futuExecResFrozenFare;
            }
        }
    }
}
