/*
 * View model that exposes the market code list as AllCode, stored through the base class's
 * GetValue/SetValue helpers. The constructor sets an empty collection, then GetCode replaces it
 * with the list returned by PublicDataService.
 */
using System.Collections.ObjectModel;
using Prironor.Common;
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using Prironor.Plugin.HQ.View;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.DataModel;
using Prironor.Business.Core.Services;
using System.Windows;

namespace Prironor.Plugin.HQ.ViewModel
{
    class UserCustomPageViewModel : ViewModelBase
    {
        public ObservableCollection<RspQryHQSnapshot> AllCode
        {
            get { return GetValue(() => AllCode); }
            set { SetValue(() => AllCode, value); }
        }

        public UserCustomPageViewModel()
        {
            AllCode = new ObservableCollection<RspQryHQSnapshot>();
            GetCode();
        }

        public void GetCode()
        {
            // Replaces the whole collection object instead of adding items to the existing one.
            AllCode = PublicDataService.GetInstance().GetAllMarketCode();
        }
    }
}
