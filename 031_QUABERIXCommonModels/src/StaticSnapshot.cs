namespace QUABERIX.Common.Models {
    /// <summary>
    /// Adds four on/off flags to the quote code it inherits. Every flag is false until it is set.
    /// </summary>
    public class StaticSnapshot : QuoteCode {
        /// <summary>
        /// 注册标志
        /// </summary>
        public bool RegFlag {
            get;
            set;
        }

        /// <summary>
        /// 披露标志
        /// </summary>
        public bool PtccFlag {
            get;
            set;
        }

        /// <summary>
        /// 分红标志
        /// </summary>
        public bool ProfitFlag {
            get;
            set;
        }

        /// <summary>
        /// 投票权标志
        /// </summary>
        public bool VoteRightFlag {
            get;
            set;
        }
    }
}
