/*
 * Holds a menu ID together with the list of top-level market menu items it groups.
 */
using System.Collections.Generic;

namespace QUABERIX.Component.Quote
{
    public class MarketMenusList
    {
        /// <summary>
        /// 菜单ID
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// 左边一级菜单列表
        /// </summary>
        public List<MarketMenuItem> MenuList { get; set; }
    }
}
