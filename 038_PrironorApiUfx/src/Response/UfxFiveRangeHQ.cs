/*
 * Plain holder for a price, an order count and a total order amount. It has no Parser and does not
 * implement IApiRsp, so other code fills its properties.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response
{
    public class UfxFiveRangeHQ
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UfxFiveRangeHQ()
        { 
            
        }

        public double EntrustPx
        {
           get;set;
        }

        public uint EntrustCount
        {
            get; set;
        }

        public ulong TotalEntrustAmount
        {
            get; set;
        }
    }
}
