/*
 * Holds one row of account details read from an IT2UnPacker: Parser reads six string columns by
 * name and copies each into a matching property, leaving the three IApiRsp members unchanged.
 * Every property accessor is marked NoInlining, which stops the JIT from inlining it.
 */
using System.Runtime.CompilerServices;

using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 管理员账户信息查询
    /// </summary>
    public class Rsp8020027 : IApiRsp
    {
        #region IApiRsp 成员

        public int RequestID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public int ErrorNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string ErrorInfo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            TraderAccount = unPacker.GetStr("trader_account", "");

            // The column key read here is dictator_name, and the value goes into the property
            // DictaterName; the two spellings differ, so a search by either name finds only one
            // side.
            DictaterName = unPacker.GetStr("dictator_name", "");

            IdNo = unPacker.GetStr("id_no", "");

            Telephone = unPacker.GetStr("telephone", "");

            // Parser stores IdNo, Telephone and AuthCode exactly as GetStr returns them and does
            // no further processing.
            AuthCode = unPacker.GetStr("auth_code", "");

            TraderAccountName = unPacker.GetStr("trader_account_name", "");
        }

        public string TraderAccount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string DictaterName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string IdNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string Telephone { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string AuthCode { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string TraderAccountName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
