/*
 * Buy is zero and Sell one, the reverse of DealDirection's numbering.
 */
namespace QUABERIX.Common.Models
{
    public enum EntrustDirection
    {
        Buy=0, 
        Sell=1
    }
}
