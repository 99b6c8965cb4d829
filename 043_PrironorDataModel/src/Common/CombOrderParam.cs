using System;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 报单参数
    /// </summary>
    public class CombOrderParam
    {
        /// <summary>
        /// 是否报单
        /// </summary>
        public bool IsOrder { set; get; }

        /// <summary>
        /// 是否关闭提示
        /// </summary>
        public bool IsCloseTip { set; get; }

        /// <summary>
        /// 报单动作:Buy Sale Empty Hold  Single
        /// </summary>
        public string Action { set; get; }

        /// <summary>
        /// 报单数量
        /// </summary>
        public int Count { set; get; }

        /// <summary>
        /// 报单价格类型
        /// </summary>
        public PriceType PxType { set; get; }

        /// <summary>
        /// 组合对象（会被改变）
        /// </summary>
        public CombInfo Curcom { set; get; }

        /// <summary>
        /// 报单命令 
        /// </summary>
        public CombineCmd combcmd { set; get; }

        /// <summary>
        /// Only the tip flag gets a default here; IsOrder starts false, Count at zero, and the
        /// reference-typed members stay null until the caller sets them.
        /// </summary>
        public CombOrderParam()
        {          
            // Tips are closed unless the caller turns them back on.
            IsCloseTip = true;
        }
    }
}
