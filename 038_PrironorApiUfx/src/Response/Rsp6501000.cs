/*
 * Holds one reply record of request type 6501000 as plain properties and fills them from a T2
 * unpacker. A caller creates the object and calls Parser before reading the properties. Every
 * accessor is marked NoInlining, so under the JIT each get or set stays a real method call rather
 * than a direct field access.
 */
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;


namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 差异明细汇总查询 响应集合
    /// </summary
    public class Rsp6501000 : IApiRsp
    {
        /// <summary>
        /// 请求序号
        /// </summary>
        public int RequestID {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 提示信息
        /// </summary>
        public string ErrorInfo {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 操作员号
        /// </summary>
        public string OperatorNo {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 委托批号
        /// </summary>
        public int BatchNo {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 产品帐户
        /// </summary>
        public string ProdAccount {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 组合编号
        /// </summary>
        public string CombiNo {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 总笔数
        /// </summary>
        public int SumCount {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 成交笔数
        /// </summary>
        public int BusinessCount {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="unPacker">解包器</param>
        [MethodImpl(MethodImplOptions.NoInlining)] 
		public void Parser(Prironor.Api.Ufx.Comm.IT2UnPacker unPacker, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
            
            // Parser maps each snake_case wire key to the matching property; for example,
            // error_info goes to ErrorInfo. Text fields go through GetStr with "" as the second
            // argument, and integer fields go through GetInt with 0. RequestID is never assigned
            // here, so it keeps whatever value it held before the call.
            ErrorInfo = unPacker.GetStr( "error_info", "");
            // Each assignment stands alone and Parser keeps no other state, so calling it again
            // with another unpacker overwrites all nine properties it sets.
            ErrorNo = unPacker.GetInt( "error_no", 0);
            OperatorNo = unPacker.GetStr( "operator_no", "");
            ProdAccount = unPacker.GetStr( "prod_account", "");
            // BatchNo is an int, so batch_no is read with GetInt even though it sits between
            // string fields.
            BatchNo = unPacker.GetInt( "batch_no", 0);
            CombiNo = unPacker.GetStr( "combi_no", "");
            // sum_count and business_count are read as separate keys. Parser does no arithmetic
            // between them and checks no relation between SumCount and BusinessCount.
            SumCount = unPacker.GetInt( "sum_count", 0);
            BusinessCount = unPacker.GetInt( "business_count", 0);
            // PositionStr is copied as text from position_str without any parsing.
            PositionStr = unPacker.GetStr( "position_str", "");
        }
    }
}
