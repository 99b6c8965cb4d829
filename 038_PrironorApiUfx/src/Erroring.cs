/*
 * Replaces a response's nonzero error number with its message from a static table, or keeps the
 * existing text behind a prefix when the number is not listed.
 */
using System.Collections.Generic;
using System.Linq;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx
{
    partial class Erroring
    {
        private static Dictionary<int, string> ErrorMessages;
        public static void FillErrorInfo(IApiRsp e)
        {
            if (e.ErrorNo == 0) return;
            // When no key matches, FirstOrDefault returns a default pair whose Value is null,
            // which selects the prefix branch below.
            var r = ErrorMessages.Where(o => o.Key == e.ErrorNo).FirstOrDefault();
            if (r.Value == null)
            {
                e.ErrorInfo = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(27784) + e.ErrorInfo;
            }
            else
            {
                e.ErrorInfo = r.Value;
            }
        }
    }
}
