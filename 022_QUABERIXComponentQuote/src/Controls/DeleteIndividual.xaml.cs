/*
 * Dialog that lists the custom stock menus containing one given stock, each with a checkbox, and
 * removes the stock from every checked menu on OK. The two-argument constructor stores the stock
 * and market codes and binds an empty collection, which the Loaded handler then fills from
 * UserContext.IndividualDataOper. AllChecked is kept in step with the row flags by the two
 * checkbox click handlers. Both AllChecked and each row's ItemChecked raise PropertyChanged
 * through Notify, so bound views refresh.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using HSUCF.WPF.Controls;

namespace QUABERIX.Component.Quote.Controls
{
    /// <summary>
    /// DeleteIndividual.xaml 的交互逻辑
    /// </summary>
    public partial class DeleteIndividual : HsWindow, INotifyPropertyChanged
    {

        private bool _AllChecked = false;
        /// <summary>
        /// Raises PropertyChanged only when the value actually changes.
        /// </summary>
        public bool AllChecked
        {
            get
            {
                return _AllChecked;
            }
            set
            {
                if (this._AllChecked != value)
                {
                    this._AllChecked = value;
                    Notify("AllChecked");
                }
            }
        }

        /// <summary>
        /// This form leaves DeleteStockSource null and attaches no Loaded handler, so the grid gets
        /// no rows from this code.
        /// </summary>
        public DeleteIndividual()
        {
            InitializeComponent();

        }

        private string _StockCode;

        private string _MarketCode;

        public ObservableCollection<InvidualMenuModel> DeleteStockSource { get; set; }

        public DeleteIndividual(string StockCode, string MarketCode)
        {
            InitializeComponent();
            _MarketCode = MarketCode;
            _StockCode = StockCode;
            DeleteStockSource = new ObservableCollection<InvidualMenuModel>();
            this.DeleteDataGrid.ItemsSource = DeleteStockSource;
            // Rows are built on Loaded rather than here, so the lookup runs once the window has
            // loaded.
            this.Loaded += DeleteIndividual_Loaded;
        }

        private void DeleteIndividual_Loaded(object sender, RoutedEventArgs e)
        {
            // Stored stocks are matched by MIC, so the market code is converted first. A stock
            // matches only when both product code and MIC agree.
            string mic = QUABERIX.Core.QuaberixCommon.ConvertMarketCodeToMic(_MarketCode);
            var IndividualStocks = UserContext.IndividualDataOper.GetIndividualStocks().FindAll(new Predicate<QUABERIX.Common.Models.QuoteCode>(p => p.ProdCode == _StockCode && p.Mic == mic));
            if (IndividualStocks == null)
                return;

            foreach (var item in IndividualStocks)
            {
                #region for item
                InvidualMenu dItem = UserContext.IndividualDataOper.GetInvidualMenus().Find(new Predicate<InvidualMenu>(p => p.ID == item.IndividualMenuId));
                if (dItem != null)
                {
                    // A stock can appear more than once under the same menu, so rows are
                    // de-duplicated by menu ID. For example, entries in menus A, A and B yield two
                    // rows, A and B.
                    if (!DeleteStockSource.Any(p => p.ID == dItem.ID))
                    {
                        InvidualMenuModel model = new InvidualMenuModel();
                        model.ItemChecked = false;
                        model.ID = dItem.ID;
                        model.Name = dItem.Name;
                        DeleteStockSource.Add(model);

                    }
                }
                #endregion
            }
            // Every row starts unchecked, so the header state starts unchecked as well.
            AllChecked = false;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in DeleteStockSource)
            {
                if (item.ItemChecked)
                {
                    // Removal passes the original market code rather than the MIC, and runs once
                    // per checked menu. If no row is checked, the dialog closes without changes.
                    UserContext.IndividualDataOper.RemoveStock(_StockCode, _MarketCode, item.ID, true, false);
                }
            }
            this.Close();
        }

        private void btnCancle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        

        /// <summary>
        /// gridHeaderCheckBox_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridHeaderCheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox chkBox = (CheckBox)sender;
            if (chkBox == null)
                return;

            // The loop is fanned out with PLINQ, but each assignment is queued to the dispatcher.
            // ItemChecked and its notifications therefore change on the UI thread, after this
            // handler returns.
            DeleteStockSource.AsParallel()
                .ForAll(item =>
                {
                    this.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        item.ItemChecked = chkBox.IsChecked.Value;
                    }));
                });
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox chkBox = (CheckBox)sender;
            if (chkBox == null)
                return;

            DeleteStockSource.AsParallel()
                .ForAll(item =>
                {
                    this.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        // Each queued callback re-reads the whole collection. Checking a row sets
                        // AllChecked only once every row is checked, and unchecking any row clears
                        // it.
                        if (chkBox.IsChecked.Value)
                        {
                            if (DeleteStockSource.All(p => p.ItemChecked))
                            {
                                this.AllChecked = true;
                            }
                        }
                        else
                        {
                            if (DeleteStockSource.Any(p => !p.ItemChecked))
                            {
                                this.AllChecked = false;
                            }
                        }
                    }));

                });
        }


        #region 实现 INotifyPropertyChanged 接口
        public event PropertyChangedEventHandler PropertyChanged;

        protected void Notify(string propName)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
        #endregion



    }

    /// <summary>
    /// Menu row for the delete grid: the base menu fields plus a checkbox state that raises
    /// PropertyChanged when it changes.
    /// </summary>
    public class InvidualMenuModel : InvidualMenu, INotifyPropertyChanged
    {
        private bool _ItemChecked = false;
        public bool ItemChecked
        {
            get
            {
                return _ItemChecked;
            }
            set
            {
                if (this._ItemChecked != value)
                {
                    this._ItemChecked = value;
                    Notify("ItemChecked");
                }
            }
        }
        #region 实现 INotifyPropertyChanged 接口
        public event PropertyChangedEventHandler PropertyChanged;

        protected void Notify(string propName)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
        #endregion
    }
}
