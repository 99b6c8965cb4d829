/*
 * A singleton facade over the K-line cache. GetBaseData and SetBaseData forward directly to
 * KLineCacheManager. RspCandleByRangeRecv turns one server candle response into a KLineInfo and
 * stores it with AddKLine, which also publishes it.
 */
using System.Collections.Generic;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using KLineCache;

using Prironor.Common.Public;
using Prironor.Log;

namespace Prironor.Business.Core.MDDataInfo.Service
{
    /// <summary>
    /// K线数据模块
    /// </summary>
    public class KLineService
    {
        #region 订阅主题字段
        /// <summary>
        /// A fixed topic string that is the same for every instance.
        /// </summary>
        public string SubID
        {
            get { return "KLineService_SubTopic"; }
        }
        #endregion

        private static KLineService _instance;
        #region 构造函数
        private KLineService()
        {
        }
        #region 获取本类实例
        /// <summary>
        /// Created lazily on first call, without locking.
        /// </summary>
        public static KLineService GetInstance()
        {
            if (null == _instance)
            {
                _instance = new KLineService();
            }
            return _instance;
        }
        #endregion
        #endregion

        #region 公开接口
        /// <summary>
        /// 根据行情类型获取基先K线数据；如果存在则返回，如果不存在则创建一个新的。
        /// </summary>
        /// <param name="exchange"></param>
        /// <param name="code"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public RspKLinesField GetBaseData(string exchange, string code, KLinesType type)
        {
            // Returns the cached instance itself, creating empty entries if needed, so changes
            // made by the caller go straight into the cache.
            return KLineCacheManager.GetInstance().GetOrCreateBaseData(exchange, code, type);
        }
        /// <summary>
        /// 设置K线基础数据，缓存k线基础数据
        /// </summary>
        /// <param name="exchange"></param>
        /// <param name="code"></param>
        /// <param name="type"></param>
        /// <param name="kList"></param>
        public void SetBaseData(string exchange, string code, KLinesType type, List<KLineInfo> kList)
        {
            // A null list does nothing. Each bar is stored and published separately.
            KLineCacheManager.GetInstance().AddKLineList(exchange, code, type, kList);
        }

        /// <summary>
        /// K线请求返回事件接收
        /// </summary>
        /// <param name="value"></param>
        public void RspCandleByRangeRecv(RspCandleByRange value)
        {
            // A null response is ignored.
            if (null == value)
            {
                return;
            }

            //增加实时k线
            KLineInfo sInfo = new KLineInfo();
            // CandlePeriod is converted through int, so its numeric values must match the
            // KLinesType members.
            sInfo.KLineType = (KLinesType)(int)value.CandlePeriod;
            sInfo.ExchangeType = value.ExchangeType;
            sInfo.Code = value.Code;
            sInfo.TradingDate = value.Date;
            sInfo.Date = value.Date;
            sInfo.Time = value.DateTimestamp;
            sInfo.OpenPx = value.OpenPx;
            sInfo.HighPx = value.HighPx;
            sInfo.LowPx = value.LowPx;
            sInfo.ClosePx = value.ClosePx;
            sInfo.Settlement = value.Settlement;
            // OpenInterest is filled from Amount, while BusinessAmount comes from the field of the
            // same name.
            sInfo.OpenInterest = (double)value.Amount;
            sInfo.BusinessBalance = value.BusinessBalance;
            sInfo.BusinessAmount = (double)value.BusinessAmount;
            // Fields with no counterpart in the candle response are set to zero.
            sInfo.PreClosePx = 0;
            sInfo.PrevSettlement = 0;
            sInfo.PreOpenInterest = 0;
            sInfo.UpperLimitPrice = 0;
            sInfo.LowerLimitPrice = 0;
            sInfo.AvgPx = 0;
            sInfo.WavgPx = 0;
            
            // The bar is stored under its own exchange type, code and K-line type, which is the
            // key that later lookups in KLineCacheManager use.
            KLineCacheManager.GetInstance().AddKLine(sInfo.ExchangeType, sInfo.Code, sInfo.KLineType, sInfo);
        }
        #endregion
    }
}
