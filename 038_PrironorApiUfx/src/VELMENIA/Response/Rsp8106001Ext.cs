/*
 * Extends Rsp8106001 parsing: the base Parser runs first, then one more column fills the inherited
 * PtErrorMsg.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    public class Rsp8106001Ext : Rsp8106001
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            base.Parser(unPacker, t2);
            PtErrorMsg = unPacker.GetStr("pt_error_msg", "");
        }
    }
}
