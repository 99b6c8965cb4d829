/*
 * Maps one unpacked result row into a flat object: Parser reads four text columns by name from the
 * IT2UnPacker and stores each in its own property, while the three IApiRsp members keep their
 * prior values. Every accessor is marked NoInlining, so the JIT keeps each get and set as a real
 * call.
 */
using System.Runtime.CompilerServices;

using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 上期当日风险度
    /// </summary>
    public class Rsp8020023 : IApiRsp
    {
        #region IApiRsp 成员

        /// <summary>
        /// Parser never writes RequestID, ErrorNo or ErrorInfo, so their values come from code
        /// outside this class.
        /// </summary>
        public int RequestID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public int ErrorNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string ErrorInfo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Each read names its column explicitly and passes an empty string as the second
            // argument.
            OperatorNo = unPacker.GetStr("operator_no", "");

            TraderAccount = unPacker.GetStr("trader_account", "");

            PtcombiNo = unPacker.GetStr("ptcombi_no", "");

            PositionStr = unPacker.GetStr("position_str", "");
        }

        public string OperatorNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string TraderAccount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string PtcombiNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string PositionStr { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
