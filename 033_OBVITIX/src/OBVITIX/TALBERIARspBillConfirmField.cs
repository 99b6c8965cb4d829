using System.Runtime.InteropServices;

namespace OBVITIX
{
    /// <summary>
    /// Result of confirming a settlement statement, with date and time held as int.
    /// </summary>
    public class TALBERIARspBillConfirmField
    {
        /// <summary>
        /// 客户账号
        /// </summary>
        public string AccountID { get; set; }
        /// <summary>
        /// 结算单确认状态
        /// </summary>
        public char BillConfirmStatus { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
        /// <summary>
        /// 确认日期
        /// </summary>
        public int ConfirmDate { get; set; }
        /// <summary>
        /// 确认时间
        /// </summary>
        public int ConfirmTime { get; set; }
    }
}
