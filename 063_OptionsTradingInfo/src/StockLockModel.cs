using HSUCF.WPF.Core;

namespace OptionsTradingInfo
{
    /// <summary>
    /// 锁定转换视图
    /// </summary>
    public class StockLockModel : ViewModelBase
    {
        /// <summary>
        /// 代码
        /// </summary>
        public string StockCode
        {
            // Only StockCode, MaxLockAmount, MaxUnLockAmount and Amount notify the screen. The
            // other fields are plain auto-properties, so bound views do not see later changes to
            // them.
            get { return GetValue(() => StockCode); }
            set { SetValue(() => StockCode, value); }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string StockName { get; set; }

        /// <summary>
        /// 备兑总数
        /// </summary>
        public int TotalAmount  { get; set; }

        /// <summary>
        ///  已锁定数
        /// </summary>
        public int LockedAmount  { get; set; }

        /// <summary>
        /// 未锁定数
        /// </summary>
        public int UnLockedAmount { get; set; }

        /// <summary>
        /// 可锁定数量
        /// </summary>
        public int MaxLockAmount
        {
            // Both limits start at 0. This class does not cap Amount by them, so that check must
            // happen before a request is sent.
            get { return GetValue(() => MaxLockAmount); }
            set { SetValue(() => MaxLockAmount, value); }
        }

        /// <summary>
        /// 可解锁数量
        /// </summary>
        public int MaxUnLockAmount
        {
            get { return GetValue(() => MaxUnLockAmount); }
            set { SetValue(() => MaxUnLockAmount, value); }
        }

        /// <summary>
        /// 申请数量
        /// </summary>
        public int Amount
        {
            // Amount is the requested count. Being an int, it starts at 0 and accepts negative
            // values unless the caller rejects them.
            get { return GetValue(() => Amount); }
            set { SetValue(() => Amount, value); }
        }

        /// <summary>
        /// 签约时间
        /// </summary>
        public string EntrustTime { get; set; }


        /// <summary>
        /// 签约编号
        /// </summary>
        public string EntrustNo { get; set; }


        /// <summary>
        /// 签约状态
        /// </summary>
        public string EntrustAmount { get; set; }

        /// <summary>
        /// 业务类别
        /// </summary>
        public int ApplyType { get; set; }

        /// <summary>
        /// 业务类别名称
        /// </summary>
        public string ApplyTypeStr { get; set; }


        /// <summary>
        /// 渠道
        /// </summary>
        public string ChannelName { get; set; }


        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
    }
}
