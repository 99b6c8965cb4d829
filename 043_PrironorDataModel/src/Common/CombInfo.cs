/*
 * Serializable description of a combination order. It carries the product account, the legs to buy
 * and to sell as CodeWeight values keyed by string, money totals, open and close basis, price
 * types, trigger type, stop-loss, slippage and tick-jump settings. ShortChgComb and LongChgComb
 * can point to two more CombInfo instances, so one combination may nest variants of itself. The
 * constructor fills defaults for a new entry, and the other fields keep their language defaults
 * until set.
 */
using System.Collections.Generic;
using System;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 计算组合技术指标数据
    /// </summary>
    [Serializable]
    public class CombInfo
    {
        public string ProductAccount { get; set; }
        public string ProductName { get; set; }
        public string CombId { get; set; }
        public uint ChangeFlag { get; set; }
        public string CombName { get; set; }
        /// <summary>
        /// 买方优先-计划单设置
        /// </summary>
        public bool IsBuyProiority { get; set; }

        public bool NoBuyCloseCurrPos { get; set; }

        /// <summary>
        /// 卖方优先-计划单设置
        /// </summary>
        public bool IsSaleProiority { get; set; }

        public bool NoSaleCloseCurrPos { get; set; }

        public BasisType BasisTypeCode { get; set; }

        //组合中品种需要买的品种能否是多头    2019.5.27 
        //组合中品种需要卖的品种能否是空头
        public Dictionary<string, CodeWeight> BuyDict { get; set; }
        /// <summary>
        /// The constructor creates both dictionaries empty, so legs can be added at once unless a
        /// setter later replaces a dictionary with null.
        /// </summary>
        public Dictionary<string, CodeWeight> SaleDict { get; set; }

        public double TotalMoney { get; set; }
        /// <summary>
        /// 所有权重、涨跌值的参考价格需要传入C套利.exe计算。
        /// 权重是乘以合约乘数后的绝对价值，
        /// 比如手数一样，1、2手的两个DCE：i品种，权重是1:2.
        /// 按合约乘数折算后，就是2:1.
        /// </summary>
        public double BuyMoney { get; set; }
        /// <summary>
        /// 所有权重、涨跌值的参考价格需要传入C套利.exe计算。
        /// 权重是乘以合约乘数后的绝对价值，
        /// 比如手数一样，1、2手的两个DCE：i品种，权重是1:2.
        /// 按合约乘数折算后，就是2:1.
        /// </summary>
        public double SaleMoney { get; set; }
        public OperateType OprType { get; set; }
        /// <summary>
        /// 开盘基差
        /// </summary>
        public double OpenBasis { get; set; }

        /// <summary>
        /// 平仓基差
        /// </summary>
        public double CloseBasis { get; set; }
        public PriceType PxType { get; set; }
        public PriceType AddPxType { get; set; }
        public uint AutoLimit { get; set; }
        public bool AutoDraw { get; set; }
        public uint AutoDrawlTime { get; set; }
        public int Stoploss { get; set; }
        public bool StoplossFlag { get; set; }
        public uint AllowSlippage { get; set; }
        public char PriorityWay { get; set; }
        public MoniBasisType TriggerType { get; set; }
        /// <summary>
        /// 使用跳价，默认否
        /// </summary>
        public bool TickOverLimit { get; set; }
        /// <summary>
        /// 跳价ticks数
        /// </summary>
        public uint AddTick { get; set; }

        /// <summary>
        /// 当前合约是卖方的做多价
        /// </summary>
        public CombInfo ShortChgComb { get; set; }
        /// <summary>
        /// 当前合约是卖方的做空价
        /// </summary>
        public CombInfo LongChgComb { get; set; }

        /// <summary>
        /// A new instance is marked OprType 新增. It prices on LastPx for both PxType and AddPxType,
        /// triggers on MoniBasisType.JC, has stop-loss off, AutoLimit 1, AutoDrawlTime 4 and
        /// PriorityWay '0'.
        /// </summary>
        public CombInfo()
        {
            this.ChangeFlag = 0;
            // ProductAccount and CombName start as empty strings, while ProductName and CombId
            // stay null.
            this.ProductAccount = "";
            this.CombName = "";
            this.OprType = OperateType.新增;
            this.BuyDict = new Dictionary<string, CodeWeight>();
            this.SaleDict = new Dictionary<string, CodeWeight>();

            this.PxType = PriceType.LastPx;
            this.AddPxType = PriceType.LastPx;
            this.TriggerType = MoniBasisType.JC;
            this.StoplossFlag = false;
            this.AutoLimit = 1;
            this.AutoDrawlTime = 4;
            this.PriorityWay = '0';

            // Tick jumping starts off with AddTick 0, matching the default-no note on
            // TickOverLimit.
            this.TickOverLimit = false;
            this.AddTick = 0;
        }
    }
}
