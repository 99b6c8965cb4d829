/*
 * Event argument types for watchlist menu actions, and one lazily created shared Individual
 * object. IndividualDataManager cannot be constructed. Its Instance getter takes a static lock and
 * calls Init, which creates Individual only on the first access, so concurrent first reads get the
 * same object. The constants hold default watchlist texts.
 */
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Controls;
using System;
using System.Collections.Generic;

namespace QUABERIX.Component.Quote
{
    public class InvidualMenuEventArgs : EventArgs
    {
        public InvidualMenu InvidualMenuParam { get; set; }
        public List<QuoteCode> StockParam { get; set; }

        public InvidualMenuEventArgs(InvidualMenu key,List<QuoteCode> quoteCodes)
        {
            InvidualMenuParam = key;
            StockParam = quoteCodes;
        }
    }

    public class MenuItemClickEventArgs : EventArgs
    {
        public IndividualGroup IndividualGroup { get; set; }

        public MenuItemClickEventArgs(IndividualGroup param)
        {
            this.IndividualGroup = param;
        }
    }
    public class IndividualDataManager
    {
        /// <summary>
        /// Guards creation of _instance so that two threads cannot each create an Individual.
        /// </summary>
        private static object _locker = new object();
        private static Individual _instance;
        private IndividualDataManager() { }
        private static void Init()
        {
            // Only the first call finds null and creates the object; later calls return the
            // existing one.
            if (_instance == null)
                _instance = new Individual();
        }

        public static Individual Instance
        {
            get
            {
                // The lock is taken on every read, not only the first.
                lock (_locker)
                {
                    Init();
                    return _instance;
                }
            }
        }
    }

    internal class IndividualDataConst
    {
        internal const string DefalutInividualName = "自选股";
        internal const string DefalutContextMenuHeader = "加入自选股";
    }
}
