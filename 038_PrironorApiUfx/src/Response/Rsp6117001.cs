/*
 * Holds one 6117001 reply as plain fields, which Parser fills from an IT2UnPacker under the
 * IApiRsp contract shared with the other response classes. Parser first reads ErrorNo and
 * ErrorInfo under the same keys the sibling replies use, then reads five integer payload fields:
 * InitDate, BranchNo, EntrustNo, BatchNo and DirectNo. Keys come from
 * aa3ZUEpaWbDgcMjtef.zgnUYztRHj2. The keys for InitDate, BranchNo and EntrustNo are the same
 * numbers Rsp6117002 passes, which keeps those fields aligned across the two replies. RequestID is
 * not part of the unpacked record and keeps the caller's value.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using A83qES85rpywKVsjn0;
using Prironor.Log;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp6117001 : IApiRsp
    {
        /// <summary>
        /// This field is set only through the RequestID property. Parser never writes it, so it
        /// stays 0 until a caller assigns it.
        /// </summary>
        private int requestId;
        private int errorNo;
        private string errorInfo;
        private int initDate;
        private int branchNo;
        private int entrustNo;
        private int batchNo;
        private int directNo;
        public int RequestID
        {
            // NoInlining on each accessor keeps it a real method call, so the JIT never folds the
            // body into its callers.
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
        public int BatchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return batchNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                batchNo = value;
            }
        }
        public int DirectNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return directNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                directNo = value;
            }
        }
        /// <summary>
        /// Reads every field unconditionally. When ErrorNo is nonzero, the five payload properties
        /// still receive whatever the unpacker returns, so check ErrorNo first. A repeated call
        /// replaces all of them except RequestID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
            ErrorInfo = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
            InitDate = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(884), 0);
            BranchNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), 0);
            EntrustNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1262), 0);
            BatchNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1492), 0);
            DirectNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2186), 0);
        }
    }
}
