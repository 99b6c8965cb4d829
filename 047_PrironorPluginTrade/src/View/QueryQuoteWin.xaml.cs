/*
 * Lets the user pick one of the client's users of a single business type and shows that user's
 * quotes in an embedded query control. The window is its own DataContext, so its XAML binds to
 * BindUserBases and BindUserBase, and each setter raises PropertyChanged. OnInitial runs after
 * InitializeComponent, fills the list and selects the first user. A change of combo selection
 * passes the bound user to the query control, and a button cancels all through the control.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// QueryQuoteWin.xaml 的交互逻辑
    /// </summary>
    public partial class QueryQuoteWin : HsWindow, INotifyPropertyChanged
    {
        public QueryQuoteWin()
        {
            InitializeComponent();
            DataContext = this;
            // The properties are filled after DataContext is set, and each setter raises
            // PropertyChanged so the bindings pick up the new values.
            OnInitial();
        }

        #region INotifyPropertyChanged鎴愬憳
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChange(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        #region 灞炴€?
        private ObservableCollection<UserBase> _bindUserBases;
        public ObservableCollection<UserBase> BindUserBases
        {
            get
            {
                return _bindUserBases;
            }
            set
            {
                _bindUserBases = value;
                NotifyPropertyChange("BindUserBases");
            }
        }

        private UserBase _bindUserBase;
        public UserBase BindUserBase
        {
            get
            {
                return _bindUserBase;
            }
            set
            {
                _bindUserBase = value;
                NotifyPropertyChange("BindUserBase");
            }
        }
        #endregion

        private void OnInitial()
        {
            BindUserBases = new ObservableCollection<UserBase>();
            foreach (var userBase in ClientService.GetInstance().GetUserBasesByBusiType(BusiType.BusiVelmeNia))
            {
                BindUserBases.Add(userBase);
            }

            // FirstOrDefault yields null when the service returns no users of this type.
            BindUserBase = BindUserBases.FirstOrDefault();
        }

        private void EntrustCoNoCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            queryQuote.UserChanged(BindUserBase);
        }

        private void btAllCacnel_Click(object sender, RoutedEventArgs e)
        {
            queryQuote.CacnelAll();
        }
    }
}
