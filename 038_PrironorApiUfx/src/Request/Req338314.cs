/*
 * Builds the packet for function 338314 from four settable values. InitParams declares an int, a
 * char and two string fields, then adds OpBranchNo, OpEntrustWay, OpStation and FutuExchType in
 * that order as one row. Its field names come from the same lookup arguments as the first four
 * fields of 338313.
 */
namespace Prironor.Api.Ufx.Request
{
    using Comm;
    using System.Runtime.CompilerServices;
    using T2Conn;

    /// <summary>
    /// This is the request for function 338314. Its packed layout is that of 338313 without the
    /// position string: the operator branch, entrust way and station, plus the exchange type.
    /// </summary>
    public class Req338314 : IApiReq
    {
        /// <summary>
        /// InitParams does not pack this value.
        /// </summary>
        private int requestId;
        private int opBranchNo;
        private char opEntrustWay;
        private string opStation;
        private string futuExchType;

        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.requestId;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.requestId = value;
        }

        public int OpBranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.opBranchNo;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.opBranchNo = value;
        }

        public char OpEntrustWay
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.opEntrustWay;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.opEntrustWay = value;
        }

        public string OpStation
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.opStation;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.opStation = value;
        }

        public string FutuExchType
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.futuExchType;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.futuExchType = value;
        }

        /// <summary>
        /// Sets no fields, so a packet built before assignment carries 0, '\0' and two nulls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req338314()
        {
            sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
        }

        public int FunctionID =>
            338314;

        /// <summary>
        /// Four field declarations are followed by four values. Adding or removing a field means
        /// changing both lists at the same position. The t2 argument is optional and may be
        /// omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            T2PackerFieldType typed;
            T2PackerFieldType typed2;
            T2PackerFieldType typed3;
            T2PackerFieldType typed4;
            string key = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780);
            typed = Comm.T2PackerFieldType.TYPE_INT;
            packer.AddField(key, typed, 16000000, 4);
            string str2 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858);
            typed2 = Comm.T2PackerFieldType.TYPE_CHAR;
            packer.AddField(str2, typed2, 16000000, 4);
            string str3 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078);
            typed3 = Comm.T2PackerFieldType.TYPE_STRING;
            packer.AddField(str3, typed3, 16000000, 4);
            // Argument 5820 gives the same exchange-type field name used in 338310 and 338313.
            string str4 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5820);
            typed4 = Comm.T2PackerFieldType.TYPE_STRING;
            packer.AddField(str4, typed4, 16000000, 4);
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            // The last value fills the fourth string field. Nothing follows it, unlike 338313,
            // which adds a position string after this one.
            packer.AddValue(this.FutuExchType);
        }
    }
}
