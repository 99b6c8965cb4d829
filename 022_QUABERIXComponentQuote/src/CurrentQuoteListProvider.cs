/*
 * Keeps one shared, ordered list of quote codes that screens step through and page over, and keeps
 * it in step with the user's individual-stock lists. The list is seeded from the individual
 * manager on the first read of the lazy _current property, and any Register overload replaces it
 * with a caller's rows. Next and Previous walk the list with wraparound, using _currentIndex to
 * recover when the given code is no longer there. GetSourceByOffSet and GetSourceByPage cut
 * windows from the list, and the latter can sort it first through the quote adapter. Stock
 * additions and removals from the individual manager are copied into the list only when the list
 * matched that block just before the change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Only one instance exists, created eagerly through the private constructor and reached
    /// through Instance, so every caller shares the same sequence and index.
    /// </summary>
    public class CurrentQuoteListProvider
    {
        /// <summary>
        /// True means the list is the watch list. Every Register overload sets this to false,
        /// except the overload that takes QuaberixQuoteSimpleBoardVM rows.
        /// </summary>
        private bool _isIndividualProvider = true;
        /// <summary>
        /// Backing list behind _current, null until first read and then filled lazily. Next and
        /// Previous swap in an empty list when clearData is true, which also stops the lazy reload.
        /// </summary>
        private List<QuoteCode> _providerStocks;
        private string _backupCurrentMarketBlockName = LanguageKeys.MarketBlockAll;
        private List<QuoteBoardDetailVM> _datasources = null;
        /// <summary>
        /// Position of the last item returned by Next or Previous, or set by SetCurrentIndex; used
        /// as a fallback when the code passed in is not found.
        /// </summary>
        private int _currentIndex = 0;
        private static readonly CurrentQuoteListProvider _instance = new CurrentQuoteListProvider();

        public static CurrentQuoteListProvider Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        private CurrentQuoteListProvider()
        {
            // The constructor runs once, so these handlers are attached once and let the shared
            // list follow additions to and removals from individual stocks.
            UserContext.IndividualManager.OnAddIndividualStock += new IndividualStockChangedEventHandler(IndividualManager_OnAddIndividualStockEX);
            UserContext.IndividualManager.OnRemoveIndividualStock += new IndividualStockChangedEventHandler(IndividualManager_OnRemoveIndividualStockEX);
        }

        /// <summary>
        /// 判断是否自选股列表
        /// </summary>
        public bool GetIsIndividualProvider()
        {
            return _isIndividualProvider;
        }

        private List<QuoteCode> _current
        {
            get
            {
                // The load happens only while the backing field is null; a list that was cleared
                // to empty stays empty rather than reloading.
                if (_providerStocks == null)
                {
                    _providerStocks = new List<QuoteCode>();
                    var ret = UserContext.IndividualManager.GetIndividualStock("");
                    if (ret == null)
                        return _providerStocks;

                    // Each row is copied into a new QuoteCode holding only ProdCode and
                    // MarketCode.
                    ret.ForEach(item =>
                    {
                        QuoteCode code = new QuoteCode();
                        code.ProdCode = item.ProdCode;
                        code.MarketCode = item.MarketCode;
                        _providerStocks.Add(code);
                    });
                }
                return _providerStocks;
            }
        }

        public String CurrentMarketBlockName
        {
            get
            {
                return _backupCurrentMarketBlockName;
            }
            set
            {
                _backupCurrentMarketBlockName = value;
            }
        }
        /// <summary>
        /// 返回当前缓存的产品序列
        /// </summary>
        public List<QuoteCode> GetCurrentQuoteList()
        {
            // Returns the backing list itself, not a copy, and bypasses _current, so it is null if
            // nothing has read the list yet.
            return _providerStocks;
        }

        #region 序列注册
        public void Register(List<QuoteBoardDetailVM> source)
        {
            _isIndividualProvider = false;
            // Reading _current may first load the individual stocks, which are then cleared;
            // because the clear comes before the null check, Register(null) leaves an empty
            // sequence.
            _current.Clear(); //缓存中清空之前设置的序列。

            if (source == null)
                return;

            // Null rows are skipped; the others become new QuoteCode objects with the same
            // ProdCode and MarketCode.
            source.ForEach(item =>
            {
                if (item != null)
                {
                    QuoteCode code = new QuoteCode();
                    code.ProdCode = item.ProdCode;
                    code.MarketCode = item.MarketCode;

                    _current.Add(code);
                }
            });
        }

        public void Register(List<QuoteSnapshot> source)
        {
            _isIndividualProvider = false;
            _current.Clear(); //缓存中清空之前设置的序列。

            if (source == null)
                return;
            // Snapshots are added as they are, without building new QuoteCode objects.
            source.ForEach(item =>
            {
                if (item != null)
                    _current.Add(item);
            });
        }

        public void Register(List<QuoteCode> source)
        {
            _isIndividualProvider = false;
            _current.Clear(); // 清空之前设置的序列。

            if (source == null)
                return;

            // 赋值操作
            source.ForEach(item =>
            {
                if (item != null)
                {
                    _current.Add(item);
                }
            });
        }

        public void Register(List<QuoteCodeWithName> source)
        {
            _isIndividualProvider = false;
            _current.Clear(); // 清空之前设置的序列。

            if (source == null)
                return;

            // 赋值操作
            source.ForEach(item =>
            {
                if (item != null)
                {
                    _current.Add(item);
                }
            });
        }

        /// <summary>
        /// V1.5.3 全景图、热力中国图
        /// </summary>
        /// <param name="source"></param>
        public void Register(List<QuaberixQuoteSimpleBoardVM> source)
        {
            _isIndividualProvider = true; // 下一步、上一步对服务器加数据没有影响；
            _current.Clear(); // 清空之前设置的序列。

            if (source == null)
                return;

            // 赋值操作
            source.ForEach(item =>
            {
                // StockCode from each board row becomes the ProdCode of a new QuoteCode.
                QuoteCode code = new QuoteCode();
                code.ProdCode = item.StockCode;
                code.MarketCode = item.MarketCode;

                _current.Add(code);
            });
        }
        #endregion

        #region 数据访问插值
        /// <summary>
        /// 获取产品在序列中的索引
        /// </summary>
        public int GetQuoteIndexByCode(QuoteCode quoteCode)
        {
            // An empty list gives 0, while a code missing from a non-empty list gives -1 from
            // FindIndex; matching here uses QuoteCode.Equals rather than the ProdCode and
            // MarketCode pair that Next and Previous compare.
            if (_current == null || _current.Count <= 0)
                return 0;

            return _current.FindIndex(a => a.Equals(quoteCode));
        }

        /// <summary>
        /// 获得列表的总页数
        /// </summary>
        /// <param name="pageSize"></param>
        public int GetProviderPageCount(int pageSize)
        {
            if (_current == null)
                return 0;

            // Rounds up so a partial last page counts: 25 codes at pageSize 10 gives 3 pages.
            int pageCount = (int)Math.Ceiling((double)_current.Count() / (double)pageSize);
            return pageCount;
        }

        /// <summary>
        /// 获取当前序列总数
        /// </summary>
        public int GetProviderCount()
        {
            if (_current == null)
                return 0;

            int currentCount = _current.Count();
            return currentCount;
        }

        /// <summary>
        /// 获取下一个行情产品
        /// </summary>
        /// <param name="code">当前产品</param>
        /// <returns>返回下一个产品</returns>
        public QuoteCode Next(QuoteCode code, List<QuoteCode> stocks = null, bool clearData = false)
        {
            // With the backing list empty, _current is empty, so the stocks argument becomes the
            // new sequence and the individual stocks are not reloaded.
            if (clearData)
                _providerStocks = new List<QuoteCode>();

            if (_current == null || _current.Count == 0)
            {
                // Stocks are used only when the sequence is empty; with both empty there is
                // nothing to step to and null comes back.
                if (stocks == null || stocks.Count == 0)
                    return null;

                stocks.ForEach(item =>
                {
                    QuoteCode c = new QuoteCode();
                    c.ProdCode = item.ProdCode;
                    c.MarketCode = item.MarketCode;
                    _providerStocks.Add(c);
                });
            }

            // A null code starts from the first item.
            if (code == null)
            {
                _currentIndex = 0;
                return _current[0];
            }

            int n = _current.FindIndex(c => c.ProdCode == code.ProdCode && c.MarketCode == code.MarketCode);
            if (n < 0)
            {
                // A missing code, such as one just removed, falls back to the remembered index.
                // With A,B,C,D at index 1 and B removed, the list is A,C,D, n becomes 0, and C,
                // now at index 1, is returned. Outside that range the walk restarts at the first
                // item.
                if (_currentIndex > 0 && _currentIndex + 1 < _current.Count)
                    n = _currentIndex - 1;
                else
                    n = -1;
            }
            // Wraps past the end: for the last of four items n is 3, so it becomes -1 and index 0
            // is returned.
            if (n + 1 >= _current.Count)
                n = -1;

            _currentIndex = n + 1;
            return _current[_currentIndex];
        }
        /// <summary>
        /// 获取前一个行情产品
        /// </summary>
        /// <param name="code">当前产品</param>        
        /// <returns>返回前一个产品</returns>
        public QuoteCode Previous(QuoteCode code, List<QuoteCode> stocks = null, bool clearData = false)
        {
            if (clearData)
                _providerStocks = new List<QuoteCode>();

            if (_current == null || _current.Count <= 0)
            {
                if (stocks == null || stocks.Count <= 0)
                    return null;
                stocks.ForEach(item =>
                {
                    QuoteCode c = new QuoteCode();
                    c.ProdCode = item.ProdCode;
                    c.MarketCode = item.MarketCode;
                    _providerStocks.Add(c);
                });
            }

            if (code == null)
            {
                _currentIndex = 0;
                return _current[0];
            }

            // A missing code falls back to the remembered index, so the item just before that slot
            // is returned.
            int p = _current.FindIndex(c => c.ProdCode == code.ProdCode && c.MarketCode == code.MarketCode);
            if (p < 0 && _currentIndex >= 0 && _currentIndex < _current.Count)
                p = _currentIndex;

            // The first item, or a fallback of 0, wraps to the end: with A,B,C, Previous(A) sets p
            // to 3 and returns C at index 2.
            if (p <= 0)
                p = _current.Count;

            _currentIndex = p == 0 ? 0 : p - 1;

            return _current[_currentIndex];
        }

        /// <summary>
        /// 添加产品
        /// </summary>
        public void Add(QuoteCode code)
        {
            if (code == null)
                return;

            // Duplicates are judged by the ProdCode and MarketCode pair, and new codes are
            // appended to the end of the sequence.
            if (!_current.Any(c => c.ProdCode == code.ProdCode && c.MarketCode == code.MarketCode))
            {
                _current.Add(code);
            }
        }

        /// <summary>
        /// 删除产品
        /// </summary>        
        public void Delete(QuoteCode code)
        {
            if (code == null)
                return;

            // The presence check uses the code pair, but List.Remove then matches with
            // QuoteCode.Equals and removes only the first match.
            if (_current.Any(c => c.ProdCode == code.ProdCode && c.MarketCode == code.MarketCode))
            {
                _current.Remove(code);
            }
        }

        #endregion



        #region 数据的实际返回
        /// <summary>        
        /// bean 将取得的数据展现给UI
        /// </summary>
        /// <returns>返回指定页面的数量</returns>
        public IList<QuoteCode> GetSourceByOffSet(QuoteCode code, int count)
        {
            if (_current == null)
                return new List<QuoteCode>();

            //当前页面数量
            if (count >= _current.Count)
                return new List<QuoteCode>(_current.ToArray());

            // If the code is not in the list, the window is the first count items.
            if (!_current.Any(a => a.ProdCode == code.ProdCode && a.MarketCode == code.MarketCode))
                return new List<QuoteCode>(_current.Take(count)?.ToArray());

            int index = _current.FindIndex(a => a.ProdCode == code.ProdCode && a.MarketCode == code.MarketCode);
            // The window starts at the code when it ends before the last item; otherwise it is
            // pulled back to the last count items. With 10 codes and count 4, index 5 gives items
            // 5 to 8, while index 6 or 8 gives items 6 to 9.
            if (index + count <= _current.Count - 1)
                return new List<QuoteCode>(_current.GetRange(index, count)?.ToArray());

            index = _current.Count - count;
            return new List<QuoteCode>(_current.GetRange(index, count)?.ToArray());
        }

        /// <summary>
        /// return the source that should be shown
        /// </summary>
        /// <param name="pageIndex">当前页</param>
        /// <param name="pageSize">每页数量</param>
        /// <param name="pageCount">总页数</param>        
        public IList<QuoteCode> GetSourceByPage(int pageIndex, int pageSize, out int pageCount, string SortColumn, SortType sortType, int startIndex = 0)
        {
            if (_current == null)
            {
                pageCount = 0;
                return new List<QuoteCode>();
            }

            // The page count reflects the full list, rounded up, whether or not sorting is used,
            // and whatever startIndex and pageSize slice out.
            pageCount = (int)Math.Ceiling((double)_current.Count() / (double)pageSize);


            if (!string.IsNullOrWhiteSpace(SortColumn))
            {
                // The request always includes PRICECHANGERATIO and SNAP_NEW, and adds the sort
                // column as a field only for the four columns below; any other column is still
                // passed as the sort key.
                IList<string> feildArray = new List<string>();
                feildArray.Add(FieldForQuote.PRICECHANGERATIO);
                feildArray.Add(FieldForQuote.SNAP_NEW);
                switch (SortColumn)
                {
                    case FieldForQuote.PRICEUPDOWN:
                        feildArray.Add(FieldForQuote.PRICEUPDOWN);
                        break;
                    case FieldForQuote.BUY1PRICE://买一
                        feildArray.Add(FieldForQuote.BUY1PRICE);
                        break;
                    case FieldForQuote.SELL1PRICE:
                        feildArray.Add(FieldForQuote.SELL1PRICE);
                        break;
                    case FieldForQuote.PRICEVALUEPERCENT:
                        feildArray.Add(FieldForQuote.PRICEVALUEPERCENT);
                        break;
                    default:
                        break;
                }

                IList<QuoteSnapshot> list = null;
                try
                {
                    // The adapter sorts the whole sequence, from 0 through its full count, so
                    // paging is applied here to the sorted result.
                    list = QuaberixContext.QuoteAdapter.GetSortGroup(_current, null, SortColumn, feildArray, 0, _current.Count, sortType);
                }
                catch (Exception ex)
                {
                    // A failed sort is logged and treated as an empty result, so the page comes
                    // back empty instead of throwing.
                    list = new List<QuoteSnapshot>();
                    QuoteLogger.Logger.LogException(ex, typeof(CurrentQuoteListProvider).FullName);
                }

                // When one page can hold every row, all rows come back and startIndex plays no
                // part; otherwise the page is the pageSize rows after startIndex. The rows are the
                // adapter's snapshots, returned as QuoteCode.
                if (pageSize >= list.Count())
                {
                    return new List<QuoteCode>(list.ToArray());
                }
                else
                {
                    return new List<QuoteCode>(list.Skip(startIndex).Take(pageSize));
                }
            }
            else
            {
                // Unsorted paging follows the same rule over the sequence in its registered order.
                if (pageSize >= _current.Count())
                {
                    return new List<QuoteCode>(_current.ToArray());
                }
                else
                {
                    return new List<QuoteCode>(_current.Skip(startIndex).Take(pageSize));
                }
            }
        }
        #endregion

        /// <summary>
        /// 设置当前产品的索引
        /// </summary>
        public void SetCurrentIndex(QuoteCode code)
        {
            // An unknown code stores -1, after which Next falls back to the first item and
            // Previous wraps to the last; an empty list stores 0.
            _currentIndex = GetQuoteIndexByCode(code);
        }

        private void IndividualManager_OnAddIndividualStockEX(string blockName, List<QuoteCode> codes)
        {
            if (codes == null)
                return;

            // Nothing is synced while the sequence is empty.
            if (_current?.Count > 0)
            {
                // 判断个股详情中的序列是否与添加自选股前的数据一致
                var excepts = UserContext.IndividualManager.GetIndividualStock(blockName).Except(_current)
                .OrderBy(a => a.ProdCode).SequenceEqual(codes.OrderBy(a => a.ProdCode));
                if (excepts)
                {
                    foreach (var item in codes)
                    {
                        Add(item);
                    }
                }
            }
        }

        private void IndividualManager_OnRemoveIndividualStockEX(string blockName, List<QuoteCode> codes)
        {
            if (codes == null)
                return;

            if (_current?.Count > 0)
            {
                // 判断个股详情中的序列是否与删除自选股前的数据一致
                var excepts = _current.Except(UserContext.IndividualManager.GetIndividualStock(blockName))
                .OrderBy(a => a.ProdCode).SequenceEqual(codes.OrderBy(a => a.ProdCode));
                if (excepts)
                {
                    foreach (var item in codes)
                    {
                        Delete(item);
                    }
                }
            }
        }
    }
}
