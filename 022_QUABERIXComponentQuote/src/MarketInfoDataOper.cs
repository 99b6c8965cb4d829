/*
 * Holds fixed sets of market index keys in static fields, so every instance reads and writes the
 * same lists. The static constructor seeds them once before first use: one grouped row of three
 * indexes for the main overview, the same three indexes each in its own row for the small view,
 * and flat hotspot lists per market. The getters return the live shared lists, not copies, so a
 * caller that edits a returned list changes what every other caller sees. Only the two nested
 * lists can be replaced, through their setters; the hotspot lists can only change by editing the
 * lists the getters return.
 */
using QUABERIX.Common.Models;
using System.Collections.Generic;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 市场概况数据操作类
    /// </summary>
    public class MarketInfoDataOper
    {
        /// <summary>
        /// 大盘行情列表
        /// </summary>
        static List<List<MarketInfoKey>> _marketInfoDataList;

        /// <summary>
        /// 小盘行情列表
        /// </summary>
        static List<List<MarketInfoKey>> _smallWicketStateMarketInfoDataList;

        /// <summary>
        /// 沪市编号列表
        /// </summary>
        static List<MarketInfoKey> _hSHotspotMarketInfoDataList;

        /// <summary>
        /// 港市编号列表
        /// </summary>
        static List<MarketInfoKey> _hKHotspotMarketInfoDataList;

        /// <summary>
        /// 美市编号列表
        /// </summary>
        static List<MarketInfoKey> _uSHotspotMarketInfoDataList;

        /// <summary>
        /// 静态构造
        /// </summary>
        static MarketInfoDataOper()
        {
            // All five lists are created before any are filled, so no getter returns null, even
            // for a list that gets no entries.
            _marketInfoDataList = new List<List<MarketInfoKey>>();
            _smallWicketStateMarketInfoDataList = new List<List<MarketInfoKey>>();
            _hSHotspotMarketInfoDataList = new List<MarketInfoKey>();
            _hKHotspotMarketInfoDataList = new List<MarketInfoKey>();
            _uSHotspotMarketInfoDataList = new List<MarketInfoKey>();

            // The main overview gets a single inner list holding all three indexes, so its outer
            // count is 1 and callers walk the inner list for the entries.
            _marketInfoDataList.Add(new List<MarketInfoKey> {
                new MarketInfoKey (){ BlockCode="0068",HqTypeCode="0306",BlockName="上证指数"},
                new MarketInfoKey (){ BlockCode="0079",HqTypeCode="0131",BlockName="恒生指数"},
                new MarketInfoKey (){ BlockCode="0081",HqTypeCode="0131",BlockName="恒生国企"}
            });

            // Here each index gets its own inner list, giving an outer count of 3 with one key
            // each; SimpleBolckName is set only in these entries.
            _smallWicketStateMarketInfoDataList.Add(new List<MarketInfoKey> {
                new MarketInfoKey (){ BlockCode="0068",HqTypeCode="0306",BlockName="上证指数",SimpleBolckName="上证指数"}
            });
            _smallWicketStateMarketInfoDataList.Add(new List<MarketInfoKey> {
                new MarketInfoKey (){ BlockCode="0079",HqTypeCode="0131",BlockName="恒生指数",SimpleBolckName="恒生指数"}
            });
            _smallWicketStateMarketInfoDataList.Add(new List<MarketInfoKey> {
                new MarketInfoKey (){ BlockCode="0081",HqTypeCode="0131",BlockName="恒生国企",SimpleBolckName="恒生国企"}
            });

            // The entries keep the order they are added in. 上证指数, 恒生指数 and 恒生国企 reuse the same
            // BlockCode and HqTypeCode pairs as the overview lists.
            _hSHotspotMarketInfoDataList.Add(new MarketInfoKey { BlockCode = "0068", HqTypeCode = "0306", BlockName = "上证指数" });
            _hSHotspotMarketInfoDataList.Add(new MarketInfoKey { BlockCode = "0079", HqTypeCode = "0131", BlockName = "恒生指数" });
            _hSHotspotMarketInfoDataList.Add(new MarketInfoKey { BlockCode = "0077", HqTypeCode = "0307", BlockName = "沪深300" });
            _hSHotspotMarketInfoDataList.Add(new MarketInfoKey { BlockCode = "0081", HqTypeCode = "0131", BlockName = "恒生国企" });
            _hSHotspotMarketInfoDataList.Add(new MarketInfoKey { BlockCode = "0087", HqTypeCode = "0131", BlockName = "中小板指" });

            // Only two entries are added here, and the HK list is left empty, so its getter
            // returns an empty list, never null.
            _uSHotspotMarketInfoDataList.Add(new MarketInfoKey { BlockCode = "0540", HqTypeCode = "0126", BlockName = "道指" });
            _uSHotspotMarketInfoDataList.Add(new MarketInfoKey { BlockCode = "0814", HqTypeCode = "0126", BlockName = "标普500" });
        }

        /// <summary>
        /// 获取大盘行情数据的列表
        /// </summary>
        /// <returns></returns>
        public List<List<MarketInfoKey>> GetMarketInfoDataList()
        {
            // Returns the shared static list itself, so changes made through it last for every
            // instance until the setter replaces the list.
            return _marketInfoDataList;
        }

        /// <summary>
        /// 设置大盘行情数据的列表
        /// </summary>
        /// <param name="marketInfoDataList"></param>
        public void SetMarketInfoDataList(List<List<MarketInfoKey>> marketInfoDataList)
        {
            // The List copy constructor copies only the outer list. Later adds or removes on the
            // caller's outer list no longer reach this one, but the inner lists are still the same
            // objects. A null argument throws ArgumentNullException.
            _marketInfoDataList = new List<List<MarketInfoKey>>(marketInfoDataList);
        }

        /// <summary>
        /// 获取小盘行情列表
        /// </summary>
        /// <returns></returns>
        public List<List<MarketInfoKey>> GetSmallWicketStateMarketInfoDataList()
        {
            return _smallWicketStateMarketInfoDataList;
        }

        /// <summary>
        /// 设置小盘行情列表
        /// </summary>
        /// <param name="smallWicketStateMarketInfoDataList"></param>
        public void SetSmallWicketStateMarketInfoDataList(List<List<MarketInfoKey>> smallWicketStateMarketInfoDataList)
        {
            // Same shallow copy as SetMarketInfoDataList: the outer list is new, but the inner
            // lists are shared with the caller.
            _smallWicketStateMarketInfoDataList = new List<List<MarketInfoKey>>(smallWicketStateMarketInfoDataList);
        }

        /// <summary>
        /// 获取沪市的行情编号的列表
        /// </summary>
        /// <returns></returns>
        public List<MarketInfoKey> GetHSHotspotMarketInfoDataList()
        {
            return _hSHotspotMarketInfoDataList;
        }

        /// <summary>
        /// 获取港市的行情编号的列表
        /// </summary>
        /// <returns></returns>
        public List<MarketInfoKey> GetHKHotspotMarketInfoDataList()
        {
            return _hKHotspotMarketInfoDataList;
        }

        /// <summary>
        /// 获取美市的行情编号的列表
        /// </summary>
        /// <returns></returns>
        public List<MarketInfoKey> GetUSHotspotMarketInfoDataList()
        {
            return _uSHotspotMarketInfoDataList;
        }
    }
}
