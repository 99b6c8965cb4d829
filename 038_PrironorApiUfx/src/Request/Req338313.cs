/*
 * Builds the packet for function 338313 from five settable values. InitParams declares five
 * fields: an int, a char and three strings. It then adds the operator branch, entrust way,
 * station, exchange type and position string in that same order. Its first four fields use the
 * same name lookups and types as the first three and the 14th fields of 338310.
 */
namespace Prironor.Api.Ufx.Request
{
    using Comm;
    using System.Runtime.CompilerServices;
    using T2Conn;

    /// <summary>
    /// This is the request for function 338313. It sends the operator fields, the exchange type and
    /// the position string.
    /// </summary>
    public class Req338313 : IApiReq
    {
        /// <summary>
        /// InitParams does not pack this value. It is only stored for callers of RequestID.
        /// </summary>
        private int requestId;
        private int opBranchNo;
        private char opEntrustWay;
        private string opStation;
        private string futuExchType;
        private string positionStr;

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

        public string PositionStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => 
                this.positionStr;
            [MethodImpl(MethodImplOptions.NoInlining)] set => 
                this.positionStr = value;
        }

        /// <summary>
        /// Sets no fields. Unassigned values are packed as 0, '\0' or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req338313()
        {
            sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
        }

        /// <summary>
        /// This constant function number and the position string distinguish this request from
        /// 338314 in the shown code.
        /// </summary>
        public int FunctionID =>
            338313;

        /// <summary>
        /// Declares the fields first and adds the values second, giving one row of five values. The
        /// t2 argument is optional and may be omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            T2PackerFieldType typed;
            T2PackerFieldType typed2;
            T2PackerFieldType typed3;
            T2PackerFieldType typed4;
            T2PackerFieldType typed5;
            // Five fields are declared and five values are added. The counts and the order (int,
            // char, string, string, string) must stay aligned.
            string key = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780);
            typed = Comm.T2PackerFieldType.TYPE_INT;
            packer.AddField(key, typed, 16000000, 4);
            string str2 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858);
            typed2 = Comm.T2PackerFieldType.TYPE_CHAR;
            packer.AddField(str2, typed2, 16000000, 4);
            string str3 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078);
            typed3 = Comm.T2PackerFieldType.TYPE_STRING;
            packer.AddField(str3, typed3, 16000000, 4);
            // Argument 5820 is also used for the FutuExchType field in 338310 and 338314, so that
            // field name is shared.
            string str4 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5820);
            typed4 = Comm.T2PackerFieldType.TYPE_STRING;
            packer.AddField(str4, typed4, 16000000, 4);
            // Argument 5758 is also used for PositionStr in 338310, and 338314 has no such field.
            string str5 = A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758);
            typed5 = Comm.T2PackerFieldType.TYPE_STRING;
            packer.AddField(str5, typed5, 16000000, 4);
            // The values follow the declared field order, ending with PositionStr in the last
            // string field.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.FutuExchType);
            // The fifth value fills the fifth declared field and completes the row.
            packer.AddValue(this.PositionStr);
        }
    }
}
