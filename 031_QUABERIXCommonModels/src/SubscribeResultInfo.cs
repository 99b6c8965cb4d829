/*
 * Extends RequestMessage with a subscription result: a list of ProdInfo entries, a SubscribeType
 * and an untyped target object. Each nested ProdInfo is a QuoteCode with its own error number. No
 * constructor runs, so ProdGroups starts null.
 */
using System.Collections.Generic;

namespace QUABERIX.Common.Models {
    /// <summary>
    /// 订阅结果
    /// </summary>
    public class SubscribeResultInfo : RequestMessage {
        /// <summary>
        /// 产品信息
        /// </summary>
        public List<ProdInfo> ProdGroups {
            get;
            set;
        }

        /// <summary>
        /// 订阅类型
        /// </summary>
        public SubscribeType SubscribeType {
            get;
            set;
        }

        /// <summary>
        /// 订阅对象
        /// </summary>
        public object TargetObj {
            get;
            set;
        }

        public class ProdInfo : QuoteCode {
            /// <summary>
            /// 错误号
            /// </summary>
            public int ErrorNo {
                get;
                set;
            }
        }
    }
}
