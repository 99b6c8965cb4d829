/*
 * Holds the state of one market group on the quote board: its market type and display name, the
 * quote codes shown, whether its list is expanded, and which item is selected.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using System.Collections.Generic;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteSimpleBoardViewCateVM: ViewModelBase
    {
        #region 属性定义

        public MarketType MarketType
        {
            get { return GetValue(() => MarketType); }
            set { SetValue(() => MarketType, value); }
        }

        public string MarketName
        {
            get { return GetValue(() => MarketName); }
            set { SetValue(() => MarketName, value); }
        }

        public List<QuoteCode> StockKeyList
        {
            get { return GetValue(() => StockKeyList); }
            set { SetValue(() => StockKeyList, value); }
        }

        public Visibility ListBoxVisibility
        {
            get { return GetValue(() => ListBoxVisibility); }
            set { SetValue(() => ListBoxVisibility, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(() => SelectedItem); }
            set { SetValue(() => SelectedItem, value); }
        }

        /// <summary>
        /// Starts at -1, meaning no selection. Stored in a plain field that raises PropertyChanged
        /// only on an actual change, so setting 0 twice notifies once; the owning view reacts to
        /// this notification.
        /// </summary>
        int _selectedIndex = -1;
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (_selectedIndex != value)
                {
                    _selectedIndex = value;
                    OnPropertyChanged("SelectedIndex");
                }
            }
        }

        #endregion
    }
}
