using System.Collections.Generic;

namespace Prironor.DataModel.Request
{
    public class ReqBasketWithdraw
    {
        public List<EntrustParam> EntrustClob { get; set; } = new List<EntrustParam>();
    }
}
