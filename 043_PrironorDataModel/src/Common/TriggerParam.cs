using System.Collections.Generic;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 组合触发计算用的参数结构
    /// </summary>
    public class TriggerParam
    {
        /// <summary>
        /// 组合触发计算的时间顺序标识
        /// </summary>
        public int TimeStamp { set; get; }

        /// <summary>
        /// 组合Id
        /// </summary>
        public string CombId { set; get; }

        /// <summary>
        /// 基差
        /// </summary>
        public double Basis { set; get; }

        /// <summary>
        /// 基差开仓价
        /// </summary>
        public double OpenBasis { set; get; }

        /// <summary>
        /// 基差平仓价
        /// </summary>
        public double CloseBasis { set; get; }     

        /// <summary>
        /// 穿价成交标识
        /// </summary>
        public bool IsStickOver { set; get; }   

        /// <summary>
        /// 组合腿的的对应的价格（Name+"1"代表价格1、Name+"2"代表价格2）
        /// </summary>
        public Dictionary<string, double> PriceDict { set; get; }

        /// <summary>
        /// The dictionary is created here so callers can add leg prices without a null check. The
        /// setter can still replace it.
        /// </summary>
        public TriggerParam()
        {
            // Keys are the leg name plus "1" or "2" for its first or second price, so each leg
            // uses two entries.
            PriceDict = new Dictionary<string, double>();
        }
    }
}
