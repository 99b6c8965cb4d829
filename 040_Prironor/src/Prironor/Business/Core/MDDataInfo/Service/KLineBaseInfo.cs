/*
 * Holds K-line bars for one contract code and one K-line type in three stores plus a single
 * current bar. The first store is a list of current-session bars kept sorted by Time + Date. The
 * second is a list of historical daily bars kept sorted by TradingDate. The third is a dictionary
 * that groups historical bars by trading date. Both sorted lists use the same scan: a bar goes in
 * before the first element with a greater key, replaces an element with an equal key, or is
 * appended, so updates through these methods keep each key unique. The getters hand out the live
 * lists and object, so anything a caller does to them changes this state.
 */
namespace Prironor.Business.Core.MDDataInfo.Service
{
    using System.Collections.Generic;
    using System.Linq;
    using Prironor.DataModel.Hq;
    using Prironor.DataModel.Hq.Request;

    /// <summary>
    /// K线数据对象
    /// </summary>
    public class KLineBaseInfo
    {
        private System.Collections.Generic.List<Prironor.DataModel.Hq.KLineInfo> lCurrBasicDatas;

        /// <summary>
        /// Keyed by TradingDate cast to int. Each list keeps arrival order with no sorting or
        /// duplicate check, unlike the two sorted lists.
        /// </summary>
        public System.Collections.Generic.Dictionary<int,System.Collections.Generic.List<Prironor.DataModel.Hq.KLineInfo>> HisData;

        #region 属性
        private System.Collections.Generic.List<Prironor.DataModel.Hq.KLineInfo> lHisDateBasicDatas;

        private Prironor.DataModel.Hq.KLineInfo currData;

        /// <summary>
        /// 完成历史日期K线通知记录
        /// </summary>
        private bool rspEndHis;

        private Prironor.DataModel.Hq.Request.KLinesType ktype;

        private string codeValue;


        /// <summary>
        /// 完成历史日期K线通知记录
        /// </summary>
        public bool IsEndQryDateData
        {
            get
            {
                return rspEndHis;
            }
            set
            {
                rspEndHis = value;
            }
        }

        /// <summary>
        /// 当前K线类型
        /// </summary>
        public Prironor.DataModel.Hq.Request.KLinesType kType
        {
            get
            {
                return ktype;
            }
            set
            {
                ktype = value;
            }
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        private string code
        {
            get
            {
                return codeValue;
            }
            set
            {
                codeValue = value;
            }
        }
        #endregion

        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="code"></param>
        /// <param name="kType"></param>
        public KLineBaseInfo(string code, KLinesType kType)
        {
            // currData starts as an empty KLineInfo rather than null, so GetCurrData has an object
            // to return before any UpdateCurrDateKLine call.
            this.currData = new KLineInfo();
            this.lCurrBasicDatas = new List<KLineInfo>();
            this.HisData = new Dictionary<int, List<KLineInfo>>();
            this.lHisDateBasicDatas = new List<KLineInfo>();

            this.kType = kType;
            this.code = code;
        }

        /// <summary>
        /// 获取最近K线数据
        /// </summary>
        /// <returns></returns>
        public KLineInfo GetLastCurrKLine()
        {
            // Returns null on an empty list. Because the list is sorted by Time + Date, Last is
            // the bar with the largest key, which is not necessarily the one received most
            // recently.
            if (lCurrBasicDatas.Count > 0)
            {
                return lCurrBasicDatas.Last();
            }
            return  null;
        }

        /// <summary>
        /// 获取当前交易历史日期K线列表
        /// </summary>
        /// <returns></returns>
        public List<KLineInfo> GetHisDateList()
        {
            return lHisDateBasicDatas;
        }

        /// <summary>
        /// 获取当前交易K线列表
        /// </summary>
        /// <returns></returns>
        public List<KLineInfo> GetCurrDataList()
        {
            return lCurrBasicDatas;
        }

        /// <summary>
        /// 获取当前K线信息
        /// </summary>
        /// <returns></returns>
        public KLineInfo GetCurrData()
        {
            return currData;
        }

        /// <summary>
        /// 更新当前K线数据列表（插入新的当前K线）
        /// </summary>
        /// <param name="value"></param>
        public void UpdateCurrKLine(KLineInfo value)
        {
            // The ordering key is the sum Time + Date, so two bars with equal sums count as the
            // same bar. Example: with keys 10, 20, 30, a bar keyed 25 is inserted at index 2, a
            // bar keyed 20 replaces index 1, and a bar keyed 40 is appended.
            bool  isInsert = false;
            for (int i = 0; i <= lCurrBasicDatas.Count - 1; i++)
            {
                KLineInfo _item = lCurrBasicDatas[i];
                if ((value.Time + value.Date) < (_item.Time + _item.Date))
                {
                    isInsert = true;
                    this.lCurrBasicDatas.Insert(i, value);
                    break;
                }
                else if ((value.Time + value.Date) == (_item.Time + _item.Date))    //时间都相同
                {
                    isInsert = true;
                    this.lCurrBasicDatas[i] = value;
                    break;
                }
            }

            if (!isInsert)
            {
                this.lCurrBasicDatas.Add(value);
            }
        }

        /// <summary>
        /// 更新历史K线数据列表（按交易日归类）
        /// </summary>
        /// <param name="value"></param>
        public void UpdateHisKLine(KLineInfo value)
        {
            List<KLineInfo>  kList = null;
            // A bucket is created the first time a trading date is seen and reused afterwards. A
            // bar that arrives twice is added twice rather than replaced.
            if (this.HisData.ContainsKey((int)value.TradingDate))
            {
                kList = this.HisData[(int)value.TradingDate];
            }
            else
            {
                kList = new List<KLineInfo>();
                this.HisData[(int)value.TradingDate] = kList;
            }
            kList.Add(value);
        }

        /// <summary>
        /// 更新当前K线信息
        /// </summary>
        /// <param name="value"></param>
        public void UpdateCurrDateKLine(KLineInfo value)
        {
            // Swaps the reference without merging, so callers that fetched the earlier object
            // through GetCurrData still hold the old bar.
            this.currData = value;
        }

        /// <summary>
        /// 历史日期K线，业务上只处理日K
        /// </summary>
        /// <param name="value"></param>
        public void UpdateHisDateKLine(KLineInfo value)
        {
            // Uses the same scan as UpdateCurrKLine but keyed by TradingDate alone, so each
            // trading day keeps one bar. A later bar for an existing day overwrites the earlier
            // one.
            bool isInsert = false;
            for (int i = 0; i <= this.lHisDateBasicDatas.Count - 1; i++)
            {
                KLineInfo _item = this.lHisDateBasicDatas[i];
                if ((value.TradingDate) < (_item.TradingDate))
                {
                    isInsert = true;
                    this.lHisDateBasicDatas.Insert(i, value);
                    break;
                }
                else if ((value.TradingDate) == (_item.TradingDate))    //时间都相同
                {
                    isInsert = true;
                    this.lHisDateBasicDatas[i] = value;
                    break;
                }
            }

            if (!isInsert)
            {
                this.lHisDateBasicDatas.Add(value);
            }
        }
    }
}
