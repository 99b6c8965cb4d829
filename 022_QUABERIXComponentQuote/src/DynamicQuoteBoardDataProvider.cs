/*
 * Serves sorted quote snapshots for a board view in fixed-size pages, loaded from
 * QuaberixContext.QuoteAdapter. A block-level sort is used when the menu key allows block sorting;
 * otherwise a sort over a list of market codes is used. GetData loads the total count if it is
 * still zero, then finds the pages that cover the requested range. If any of those pages is
 * missing, it fetches the whole span in one adapter call, splits it into per-page cache entries
 * and cuts out the requested window. GetCacheData only reads one already-cached page under the
 * same lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QUABERIX.Adapter.Quote;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using QUABERIX.Common.Keys;
using HSUCF.Log;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 行情动态板块查询Provider
    /// </summary>
    public class DynamicQuoteBoardDataProvider : IQuoteBoardDataProvider
    {
        /// <summary>
        /// 缓存锁的key
        /// </summary>
        private object _cacheLockKey = new object();
        /// <summary>
        /// 排序数据
        /// </summary>
        private Dictionary<int, IList<QuoteSnapshot>> _cacheDictionary = new Dictionary<int, IList<QuoteSnapshot>>();

        /// <summary>
        /// 板块代码AND类型
        /// </summary>
        private MarketMenuItemKey _marketMenuItemKey;
        /// <summary>
        /// 市场类型
        /// </summary>
        private List<string> _marketCodes;
        /// <summary>
        /// 排序方式
        /// </summary>
        private SortType _sortType;
        /// <summary>
        /// 需要展示的字段
        /// </summary>
        private List<string> _fieldKeys;
        /// <summary>
        /// 排序字段
        /// </summary>
        private string _sortMember;

        /// <summary>
        /// 分页大小，默认200
        /// </summary>
        private int _pageSize;

        public int PageSize { get { return _pageSize; } }

        /// <summary>
        /// 总记录数
        /// </summary>
        private int _totalRecordCount;

        /// <summary>
        /// Stays 0 until a count query succeeds, and GetData treats 0 as "not loaded yet".
        /// </summary>
        public int TotalRecordCount
        {
            get { return _totalRecordCount; }
            set { _totalRecordCount = value; }
        }
        /// <summary>
        /// DynamicQuoteBoardDataProvider
        /// </summary>
        /// <param name="marketMenuItemKey">板块代码AND类型</param>
        /// <param name="marketCodes">市场代码</param>
        /// <param name="sortType">排序方式</param>
        /// <param name="sortMember">排序的字段</param>
        /// <param name="pageSize">分页大小</param>
        /// <param name="fieldKeys">需要设置的行情字段（字符串集合）</param>
        public DynamicQuoteBoardDataProvider(MarketMenuItemKey marketMenuItemKey,
            List<QuoteCode> marketCodes, SortType sortType,
            string sortMember, int pageSize = 200, List<string> fieldKeys = null)
        {
            _marketMenuItemKey = marketMenuItemKey;
            if (marketCodes != null)
            {
                // Only the market code of each QuoteCode is kept; these codes feed the non-block
                // count and sort calls.
                _marketCodes = marketCodes.Select(s => s.MarketCode).ToList();
            }
            else
            {
                _marketCodes = new List<string>();
            }

            _sortType = sortType;
            _sortMember = sortMember;
            // A non-positive size falls back to 200, which also keeps the divisions by _pageSize
            // in GetData and GetCacheData from dividing by zero.
            _pageSize = pageSize <= 0 ? 200 : pageSize;
            if (fieldKeys == null)
            {
                _fieldKeys = new List<string>();
                //要展示的字段

                _fieldKeys.Add(QuoteFields.Name);
                _fieldKeys.Add(QuoteFields.LatestPrice);
                _fieldKeys.Add(QuoteFields.THEORETICAL_RISING);
            }
            else
            {
                // Copies the caller's list, so later changes to it do not change the requested
                // fields.
                _fieldKeys = fieldKeys.ToList();
            }
        }

        /// <summary>
        /// 获取总记录数据
        /// </summary>
        /// <returns>记录数</returns>
        public async Task GetTotalRecordCount()
        {
            try
            {
                // A null key or CanBlockSort false takes the market-code branch; GetData makes the
                // same choice when fetching pages.
                if (_marketMenuItemKey?.CanBlockSort ?? false)
                {
                    TotalRecordCount = await Task.Run(() =>
                     QuaberixContext.QuoteAdapter.GetBlockSortTotalRecordCount(_marketMenuItemKey.MenuItemBlockCode, _marketMenuItemKey.MenuItemMarketCode, _sortMember, _sortType));
                }
                else
                {
                    TotalRecordCount = await Task.Run(() =>
                        QuaberixContext.QuoteAdapter.GetSortTotalRecordCount(null, _marketCodes, _sortMember, _sortType));
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so TotalRecordCount keeps its old value
                // (0 on a first failure) and the next GetData call queries again.
                QuoteLogger.Logger.LogException(ex, "[行情动态板块查询][GetTotalRecordCount]异常", HSLogLevel.ERROR);
            }
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="start">起始位置</param>
        /// <param name="count">每次获取数目</param>
        public async Task<List<QuoteSnapshot>> GetData(int start, int count) //获取行情数据
        {
            // The count is queried again on every call while it stays 0, including when the real
            // total is zero.
            if (TotalRecordCount == 0)
            {
                await GetTotalRecordCount();
            }
            // With _pageSize 200, start 350 and count 100, startPage is 1 and endPage is 450 / 200
            // = 2. Because start + count is used, start 0 with count 200 spans pages 0 and 1.
            var startPage = start / _pageSize;
            var endPage = (start + count) / _pageSize;
            var anyNotCached = false;
            for (int i = startPage; i <= endPage; i++)
            {
                // One missing page is enough to refetch the whole span, which overwrites any pages
                // already cached in it.
                if (!_cacheDictionary.Keys.Contains(i))
                {
                    anyNotCached = true;
                    break;
                }
            }
            if (anyNotCached)
            {
                // For pages 1 to 2 this requests 400 items starting at offset 200.
                var pageSize = (endPage + 1 - startPage) * _pageSize;
                IList<QuoteSnapshot> snapshotList;
                try
                {
                    if (_marketMenuItemKey?.CanBlockSort ?? false)
                    {
                        snapshotList = await Task.Run(() =>
                            QuaberixContext.QuoteAdapter.Sort(_marketMenuItemKey.MenuItemBlockCode, _marketMenuItemKey.MenuItemMarketCode,
                            _sortMember, startPage * _pageSize, pageSize,
                            _sortType, _fieldKeys, null));
                    }
                    else
                    {
                        snapshotList = await Task.Run(() => QuaberixContext.QuoteAdapter.GetSortGroup(null, _marketCodes, _sortMember,
                            _fieldKeys, startPage * _pageSize, pageSize, _sortType, null));
                    }
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "[行情动态板块查询][GetData]异常", HSLogLevel.ERROR);
                    // Callers get null rather than an empty list when the adapter throws.
                    return null;
                }

                lock (_cacheLockKey)
                {
                    for (int i = startPage; i <= endPage; i++)
                    {
                        // Page i takes the slice starting at (i - startPage) * _pageSize; if the
                        // adapter returns fewer items, the later pages are stored short or empty.
                        _cacheDictionary[i] = snapshotList.Skip((i - startPage) * _pageSize).Take(_pageSize).ToList();
                    }
                }
            }
            var snapshotResult = new List<QuoteSnapshot>();
            for (int i = startPage; i <= endPage; i++)
            {
                snapshotResult.AddRange(_cacheDictionary[i]);
            }
            // Continuing the example, pages 1 and 2 hold absolute items 200 to 599; skipping 350 %
            // 200 = 150 and taking 100 returns items 350 to 449.
            return snapshotResult.Skip(start % _pageSize).Take(count).ToList();
        }

        public List<QuoteSnapshot> GetCacheData(int currentIndex) //获取行情数据
        {
            // For example, currentIndex 450 maps to page 2. The result is a copy of that page, or
            // an empty list if it is not cached, and no fetch is triggered.
            var page = currentIndex / _pageSize;
            lock (_cacheLockKey)
            {
                if (_cacheDictionary.ContainsKey(page))
                {
                    return _cacheDictionary[page].ToList();
                }

                return new List<QuoteSnapshot>();
            }
        }
        public void Add(QuoteSnapshot snapshot)
        {
        }

        public void Remove(QuoteCode quoteCode)
        {
        }

        /// <summary>
        /// 获取总记录数
        /// </summary>
        /// <returns></returns>
        private int GetBlockMarketTotalRecordCount()
        {
            // Synchronous form of the block-sort count query used in GetTotalRecordCount.
            return QuaberixContext.QuoteAdapter.GetBlockSortTotalRecordCount(_marketMenuItemKey.MenuItemBlockCode, _marketMenuItemKey.MenuItemMarketCode, _sortMember, _sortType);
        }

        /// <summary>
        /// 获取总记录数
        /// </summary>
        /// <returns></returns>
        private int GetMarketSortTotalRecordCount()
        {
            // Synchronous form of the market-code count query used in GetTotalRecordCount.
            return QuaberixContext.QuoteAdapter.GetSortTotalRecordCount(null, _marketCodes, _sortMember, _sortType);
        }
    }
}
