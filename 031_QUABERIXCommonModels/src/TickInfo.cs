using System;

namespace QUABERIX.Common.Models {
    /// <summary>
    /// One trade tick. The trade time is kept twice: as raw Date/Time numbers and as DateTime.
    /// Nothing keeps the two in step.
    /// </summary>
    public class TickInfo {
        /// <summary>
        /// 序号
        /// </summary>
        public long No {
            get;
            set;
        }

        /// <summary>
        /// 业务日期
        /// </summary>
        public int Date {
            // A plain int date paired with a long Time. Any split into parts is up to the code
            // that fills these fields.
            get;
            set;
        }

        /// <summary>
        /// 成交时间
        /// </summary>
        public long Time {
            get;
            set;
        }

        /// <summary>
        /// 成交时间
        /// </summary>
        public DateTime DateTime {
            get;
            set;
        }

        /// <summary>
        /// 每手股票数
        /// </summary>
        public int SharesPerHand {
            get;
            set;
        }

        /// <summary>
        /// 昨收价
        /// </summary>
        public decimal PreClosePrice {
            get;
            set;
        }

        /// <summary>
        /// 成交价格
        /// </summary>
        public decimal Price {
            get;
            set;
        }

        /// <summary>
        /// 成交金额
        /// </summary>
        public decimal Amount {
            get;
            set;
        }

        /// <summary>
        /// 成交量
        /// </summary>
        public long Count {
            get;
            set;
        }

        /// <summary>
        /// 成交笔数
        /// </summary>
        public long Balance {
            get;
            set;
        }

        /// <summary>
        /// 成交方向
        /// </summary>
        public DealDirection Direction {
            get;
            set;
        }

        /// <summary>
        /// 最新持仓
        /// </summary>
        public long Position {
            get;
            set;
        }

        /// <summary>
        /// Set directly and never worked out from Price and PreClosePrice here, so it can disagree
        /// with them.
        /// </summary>
        public decimal Change {
            get;
            set;
        }

        /// <summary>
        /// 是否为集合竞价
        /// </summary>
        public bool IsCollectBidTick {
            get;
            set;
        }
    }
}
