using System.Collections.Generic;

namespace Prironor.DataModel.Request
{
    public class ReqManualWithdraw
    {
        public string CmdID { get; set; }

        public List<ReqWithdrawField> EntrustNoList { get; set; } = new List<ReqWithdrawField>();

        public bool isRepeatEntrust { get; set; }
    }
}
