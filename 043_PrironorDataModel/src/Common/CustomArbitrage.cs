using System;
using System.Collections.Concurrent;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 自定义组合列表数据类
    /// </summary>
    public class CustomArbitrage
    {
        /// <summary>
        /// 组合代码
        /// </summary>
        public string Code { get { return CodeName; } set { } }

        /// <summary>
        /// 组合名称
        /// </summary>
        public string CodeName { get; set; }

        /// <summary>
        ///  交易市场
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 价格合并方式
        /// </summary>
        public PriceMergeModes PriceMergeMode { get; set; }

        /// <summary>
        /// 特殊K、P
        /// </summary>
        public bool IsSpecifyKp { get; set; }

        /// <summary>
        /// 特殊Hedge
        /// </summary>
        public bool IsSpecifyHedge { get; set; }

        /// <summary>
        /// 允损
        /// </summary>
        public double AllowLoss { get; set; }

        /// <summary>
        /// 回报方式
        /// </summary>
        public char ReportFlag { get; set; }

        /// <summary>
        /// 组合类别
        /// </summary>
        public CombinationType CombType { get; set; }

        /// <summary>
        /// 左边代码集合
        /// </summary>
        public ConcurrentDictionary<String, CompositionCodeInfo> LeftCodes { get; set; }

        /// <summary>
        /// 右边代码集合
        /// </summary>
        public ConcurrentDictionary<String, CompositionCodeInfo> RightCodes { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public CustomArbitrage()
        {
            ExchangeType = "SH";

            // MaxValue means no loss limit until a caller sets one.
            AllowLoss = double.MaxValue;

            CombType = CombinationType.CustomComb;

            PriceMergeMode = PriceMergeModes.Subtraction;

            // Both leg maps start empty and never null, so callers can add legs without checking.
            LeftCodes = new ConcurrentDictionary<string, CompositionCodeInfo>();

            RightCodes = new ConcurrentDictionary<string, CompositionCodeInfo>();

        }
    }
}
