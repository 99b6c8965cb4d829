/*
 * Holds one reply to a futures margin-information query: request and error fields, the contract's
 * exchange type and code, its direction fields, and the margin ratio and amount. There is no logic
 * or validation. Every property is an auto-property whose get and set are marked NoInlining, so
 * each read or write runs as its own method call.
 */
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Plain data holder. Unset strings stay null, unset numbers stay 0 and unset chars stay '\0'.
    /// </summary>
    public class RspFutuQryMarginInfo
    {
        /// <summary>
        /// 请求响应ID
        /// </summary>
        public int RequestID
        {
            // NoInlining stops the JIT from folding this accessor into its caller, so it keeps its
            // own stack frame.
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
            // Stays 0 when the reply never sets it. The class itself does not say which codes mean
            // success.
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
        /// 手数
        /// </summary>
        public string TradeUnit
        {
            // Held as text, so a caller must parse it before doing any arithmetic on the lot
            // count.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 交易类型：(股指期货："100",国债期货："104",商品期货："105")
        /// </summary>
        public string ExchangeType
        {
            // Compared as text, so the codes in the summary must match exactly, for example "105"
            // and not 105 or " 105".
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 交易方向（‘1’:买入申报“2”:卖出申报）
        /// </summary>
        public char EntrustBs
        {
            // A single char, so direction codes are one character such as '1' or '2'. An unset
            // value reads as '\0'.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 持仓方向(1:买,2:卖)
        /// </summary>
        public char HedgeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 保证金比例
        /// </summary>
        public double OpenRatio
        {
            // Kept exactly as received. Nothing here recomputes OpenMargin from this ratio or
            // checks that the two agree.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 保证金金额
        /// </summary>
        public double OpenMargin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 交易方向 "L"/Long 多 "S"/Short 空
        /// </summary>
        public string PositionStr
        {
            // A string, unlike the char direction fields above, so "L" and "Long" are distinct
            // values here.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 期货产品类型
        /// </summary>
        public char FutuProductType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 期货类型代码如 I 股指期货
        /// </summary>
        public string FutucodeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
