/*
 * Reply carrying the bill content as one string, nothing else.
 */
namespace OBVITIX
{
    public class TALBERIARspQueryBillContentField
    {
        /// <summary>
        /// 结算单内容
        /// </summary>
        public string BillContent{ get; set; }
    }
}
