/*
 * Holds one reply to a quote action: request and error fields, the references that identify the
 * quote (broker, quote ref, session, action ref, exchange, system id and account) and its status
 * and insert time. There is no logic or validation. Each accessor is a NoInlining auto-property,
 * so every get and set stays a separate call.
 */
using Prironor.DataModel.Common;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Rsponse
{
    public class RspQuoteAction
    {
        /// <summary>
        /// 请求响应ID
        /// </summary>
        public int RequestID
        {
            // NoInlining here and on every accessor below keeps each property access as its own
            // call frame.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo
        {
            // Stays 0 when the reply leaves it unset. Nothing in this class interprets the code.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 错误原因
        /// </summary>
        public string ErrorInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 报价者ID
        /// </summary>
        public int QuoteBrokerID
        {
            // An int that stays 0 until assigned, so 0 cannot be told apart from an unset broker
            // id.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 报价端报单引用
        /// </summary>
        public string QuoteRef
        {
            // Strings in this class stay null, not empty, when the reply never fills them.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 会话编号
        /// </summary>
        public int SessionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 报单时间
        /// </summary>
        public int InsertTime
        {
            // Stored as an int rather than a DateTime, so how the time is encoded is left to the
            // code that fills and reads it.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 订单状态
        /// </summary>
        public char OrderStatus
        {
            // One char that reads as '\0' until a status is assigned.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 报价操作引用
        /// </summary>
        public string QuoteActionRef
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            // The exchange id and QuoteSysID together are text fields copied from the reply. This
            // class neither combines nor checks them.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 报价编号
        /// </summary>
        public string QuoteSysID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 投资者帐号
        /// </summary>
        public string AccountID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
