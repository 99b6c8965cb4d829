/*
 * Builds the quote menu entries from four parallel arrays, where the same position in each array
 * describes one entry: its button name, icon resource key, assembly name and ID. GetMenus turns
 * each position into a MenuKey and appends it to the instance's list, and GetMenuByID searches
 * that list, so lookups find nothing until GetMenus has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QUABERIX.Component.Quote
{

    /// <summary>
    /// 菜单数据操作类
    /// </summary>
    public class MenuDataOper
    {
        /// <summary>
        /// 菜单操作
        /// </summary>
        private List<MenuKey> menus;

        /// <summary>
        /// 请求报价对应下标为0
        /// </summary>
        private readonly string[] btnNameArray = new string[]
        {
            "沪深报价", "沪市A股", "深市A股","沪市B股","深市B股", "港市报价", "美市报价", "期货行情","债券行情"
        };

        /// <summary>
        /// 请求使用图标
        /// </summary>
        private readonly string[] iconUrlArray = new string[]
        {
            "QuoteHSReportData","QuoteHuReportData","QuoteShenReportData"
            ,"QuoteHuBReportData","QuoteShenBReportData","QuoteHKReportData"
            ,"QuoteUSReportData","QuoteQHReportData","QuoteBondReportData"
        };

        /// <summary>
        /// 请求使DLL名
        /// </summary>
        private readonly string[] dllNameArray = new string[]
        {
           "QUABERIX.Component.Quote","QUABERIX.Component.Quote","QUABERIX.Component.Quote"
            ,"QUABERIX.Component.Quote","QUABERIX.Component.Quote","QUABERIX.Component.QuoteHK"
            ,"QUABERIX.Component.QuoteUS","QUABERIX.Component.QuoteFuture","QUABERIX.Component.QuoteBond"
        };

        /// <summary>
        /// 统一标识
        /// </summary>
        private readonly string[] idArray = new string[]
        {
            "0","255","100","132","133","32","12288","-3","518"
        };

        /// <summary>
        /// 构造函数
        /// </summary>
        public MenuDataOper()
        {
            menus = new List<MenuKey>();
        }

        /// <summary>
        /// 获取请求报价
        /// </summary>
        /// <returns></returns>
        public List<MenuKey> GetMenus()
        {
            // The loop runs to btnNameArray.Length and uses the same i for the other three arrays,
            // so all four must keep the same length and order; a shorter one throws
            // IndexOutOfRangeException.
            for (int i = 0; i < btnNameArray.Length; i++)
            {
                // Index is one-based: position 0 (沪深报价) gets Index 1 and ID "0". ClassFullName is
                // filled with the ID, not a class name.
                MenuKey menu = new MenuKey
                {
                    Index = i + 1,
                    ID = idArray[i],
                    Name = btnNameArray[i],
                    IconResourceKey = iconUrlArray[i],
                    DllName = dllNameArray[i],
                    ClassFullName = idArray[i]
                };
                // Entries go into the field, not a fresh list, so the returned list is the one
                // GetMenuByID searches; each call appends nine more entries.
                menus.Add(menu);
            }

            return menus;
        }

        /// <summary>
        /// 通过ID获取菜单
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns></returns>
        public MenuKey GetMenuByID(string id)
        {
            // Returns the first entry whose ID matches, or null when none matches or GetMenus has
            // not been called.
            return menus.FirstOrDefault(s => s.ID == id);
        }
    }
}
