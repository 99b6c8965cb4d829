/*
 * Holds one 6117000 reply as plain fields, which Parser fills from an IT2UnPacker under the
 * IApiRsp contract. Parser reads the error pair first, then the TradeUnit and EnableAmount
 * payload, and takes each key from aa3ZUEpaWbDgcMjtef.zgnUYztRHj2. Parser never sets RequestID, so
 * it keeps whatever value a caller assigned.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using A83qES85rpywKVsjn0;
using Prironor.Log;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp6117000 : IApiRsp
    {
        /// <summary>
        /// RequestID is not part of the unpacked record. It stays 0 unless a caller sets it,
        /// because Parser never writes it.
        /// </summary>
        private int requestId;
        private int errorNo;
        private string errorInfo;
        private string tradeUnit;
        private int enableAmount;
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
        public string TradeUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return tradeUnit; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                tradeUnit = value;
            }
        }
        public int EnableAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return enableAmount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                enableAmount = value;
            }
        }
        /// <summary>
        /// Each call overwrites every field except RequestID, so reusing one instance for a second
        /// reply replaces the earlier values. The payload fields are read even when ErrorNo is
        /// nonzero, so callers need to check ErrorNo before relying on TradeUnit or EnableAmount.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
            ErrorInfo = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
            TradeUnit = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2106), "");
            EnableAmount = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11570), 0);
        }
    }
}
