/*
 * Records the sort requests sent for each binding target object in a shared singleton, keyed by
 * send time, so that identical requests repeated within a short window can be detected and only
 * the newest kept. Add and Remove manage each target's time-keyed map. IsLimitedSortingHanding
 * reports whether an equal request lies within LimitedTimeStamp milliseconds of a given time and
 * prunes older equal ones. SetLimitedSortingParam marks every equal request except the newest as
 * DataIgnored. All of these lookups rely on the value equality defined by sortParam.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using QUABERIX.Common.Models;

namespace QUABERIX.QuoteAdapter.H5SdkImpl.Common
{
    /// <summary>
    /// 推送数据排序队列机制
    /// </summary>
    internal class SortQueueHelper
    {
        #region 公有方法

        internal static SortQueueHelper Instance = new SortQueueHelper();

        /// <summary>
        /// 添加
        /// </summary>
        public void Add(object tgt, DateTime dt, sortParam param)
        {
            // Two entries for one target with the same DateTime collapse into one: TryAdd keeps
            // the first and silently drops the second, in both branches.
            if (!SortParamDic.ContainsKey(tgt))
            {
                var paramAdd = new ConcurrentDictionary<DateTime, sortParam>();
                paramAdd.TryAdd(dt, param);
                SortParamDic.TryAdd(tgt, paramAdd);
            }
            else
                SortParamDic[tgt].TryAdd(dt, param);
        }


        public void Remove(object tgt, DateTime dt, sortParam param)
        {
            if (SortParamDic.ContainsKey(tgt))
            {
                SortParamDic[tgt].TryRemove(dt, out param);
            }
        }

        /// <summary>
        /// 设置限制排序时参数的请求的数据丢弃，保留最新
        /// </summary>
        /// <param name="tgt">绑定目标</param>
        /// <param name="param">排序参数</param>
        public void SetLimitedSortingParam(object tgt, sortParam param, DateTime time)
        {
            if (!SortParamDic.ContainsKey(tgt))
            {
                return;
            }
            // Requests are matched with sortParam.Equals rather than by reference, so separately
            // built requests with the same fields count as one.
            var list = SortParamDic[tgt].Where(s => s.Value.Equals(param));
            if (list.Count() == 0)
            {
                return;
            }
            int firstCnt = 0;
            // Example: with equal requests stored at t=1s and t=3s, the t=3s entry gets
            // DataIgnored false and the t=1s entry gets true.
            foreach (var q in list.OrderByDescending(x => x.Key))
            {
                q.Value.DataIgnored = firstCnt != 0;//第一个的时间戳的请求数据有效
                firstCnt++;
            }
        }

        /// <summary>
        /// 获取具有限制时间排序处理的排序参数
        /// </summary>
        public bool IsLimitedSortingHanding(object tgt, sortParam param, DateTime time)
        {
            if (!SortParamDic.ContainsKey(tgt))
            {
                return false;
            }
            var list = SortParamDic[tgt].Where(s => s.Value.Equals(param));
            if (list.Count() == 0)
            {
                return false;
            }
            List<KeyValuePair<DateTime, sortParam>> needList = new List<KeyValuePair<DateTime, sortParam>>();
            bool flag = false;
            foreach (var q in list)
            {
                // With LimitedTimeStamp at 1000, an entry stored at t and queried at t+0.8s counts
                // as a repeat and stays, while one stored at t-2s is removed. Entries later than
                // time give a negative difference, so they also count as repeats.
                if ((time - q.Key).TotalMilliseconds <= LimitedTimeStamp)
                {//有重复
                    flag = true;
                }
                else
                {
                    needList.Add(q);//没有重复
                }
            }
            // Equal requests older than the window are dropped here, so a target's map does not
            // keep accumulating stale duplicates.
            foreach (var q in needList)
            {
                sortParam param1 = null;
                SortParamDic[tgt].TryRemove(q.Key, out param1);
            }
            return flag;
        }

        #endregion

        #region Public Property
        public ConcurrentDictionary<object, ConcurrentDictionary<DateTime, sortParam>> SortParamDic = new ConcurrentDictionary<object, ConcurrentDictionary<DateTime, sortParam>>();

        /// <summary>
        /// 排序超市时间
        /// </summary>
        internal const long LimitedTimeStamp = 1000;
        #endregion
    }

    /// <summary>
    /// 排序参数
    /// </summary>
    internal class sortParam
    {
        /// <summary>
        /// 股票代码列表
        /// </summary>
        public IList<QuoteCode> ProdCode { get; set; }

        /// <summary>
        /// 查询字段
        /// </summary>
        public IList<string> TypeGrp { get; set; }

        /// <summary>
        /// 排序字段
        /// </summary>
        public string SortFieldName { get; set; }

        /// <summary>
        /// 特殊排序
        /// </summary>
        public long SpecialMarker { get; set; }

        /// <summary>
        /// 输出字段名列表
        /// </summary>
        public IList<string> FieldNameList { get; set; }

        /// <summary>
        /// 数据起始位置
        /// </summary>
        public int StartPos { get; set; }

        /// <summary>
        /// 数据条数
        /// </summary>
        public int DataCount { get; set; }

        /// <summary>
        /// 排序类型
        /// </summary>
        public SortType SortType { get; set; }

        /// <summary>
        /// 请求完数据是否被忽略
        /// </summary>
        public bool DataIgnored { get; set; }

        /// <summary>
        /// 两个对象的值是否相同
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Equality ignores SortType and DataIgnored, so two requests that differ only in sort
            // type match, and flagging one entry as ignored does not change what it matches. If
            // ProdCode, TypeGrp or FieldNameList is null on either side, SequenceEqual throws.
            if (!(obj is sortParam))
                return false;
            sortParam sp = obj as sortParam;
            return this.SortFieldName == sp.SortFieldName &&
            this.SpecialMarker == sp.SpecialMarker &&
            this.StartPos == sp.StartPos &&
            this.DataCount == sp.DataCount &&
            this.ProdCode.SequenceEqual(sp.ProdCode) &&
            this.TypeGrp.SequenceEqual(sp.TypeGrp) &&
            this.FieldNameList.SequenceEqual(sp.FieldNameList);
        }
    }
}
