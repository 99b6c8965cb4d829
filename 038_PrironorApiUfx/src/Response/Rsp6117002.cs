/*
 * Holds one 6117002 reply as plain fields, which Parser fills from an IT2UnPacker under the
 * IApiRsp contract. Parser reads the error pair, then InitDate, EntrustNo and BranchNo under the
 * keys Rsp6117001 also uses. It then reads EntrustNoOld and EntrustStatusOld under keys that
 * neither Rsp6117000 nor Rsp6117001 reads. Each key comes from aa3ZUEpaWbDgcMjtef.zgnUYztRHj2, and
 * RequestID is left to the caller.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using A83qES85rpywKVsjn0;
using Prironor.Log;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp6117002 : IApiRsp
    {
        private int requestId;
        private int errorNo;
        private string errorInfo;
        private int initDate;
        private int entrustNo;
        private int branchNo;
        /// <summary>
        /// EntrustNo and EntrustNoOld are separate numbers read under different keys (1262 and
        /// 12078), so one never overwrites the other.
        /// </summary>
        private int entrustNoOld;
        /// <summary>
        /// This is the only char field among these replies. It is read with GetChar and a space as
        /// the second argument, unlike the 0 or empty string passed for the other fields.
        /// </summary>
        private char entrustStatusOld;
        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return requestId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                requestId = value;
            }
        }
        public int ErrorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return errorNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                errorNo = value;
            }
        }
        public string ErrorInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return errorInfo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                errorInfo = value;
            }
        }
        public int InitDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return initDate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                initDate = value;
            }
        }
        public int EntrustNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return entrustNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                entrustNo = value;
            }
        }
        public int BranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return branchNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                branchNo = value;
            }
        }
        public int EntrustNoOld
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return entrustNoOld; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                entrustNoOld = value;
            }
        }
        public char EntrustStatusOld
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return entrustStatusOld; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                entrustStatusOld = value;
            }
        }
        /// <summary>
        /// BranchNo is read after EntrustNo here, the reverse of Rsp6117001. The order has no
        /// effect because each value goes to its own property by key. Every field except RequestID
        /// is overwritten on each call, and payload fields are read even when ErrorNo is nonzero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
            ErrorInfo = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
            InitDate = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(884), 0);
            EntrustNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1262), 0);
            BranchNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), 0);
            EntrustNoOld = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(12078), 0);
            EntrustStatusOld = unPacker.GetChar(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(12140), ' ');
        }
    }
}
