/*
 * Drives an order-import dialog. The constructor copies the given orders, and LoadedCommand moves
 * them into the bound collection. AllCheckedCommand applies the select-all flag to every row.
 * OkCommand sends each selected row as a limit order through ClientService and then runs the
 * caller's callback.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.Plugin.Trade.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.ViewModel
{
    class OrderImportVM : ViewModelBase
    {
        public ObservableCollection<OrderImportInfo> Orders
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue(() => Orders);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(() => Orders, value);
            }
        }

        private List<OrderImportInfo> _orders;

        private Action _callBackAfterOrder;

        public bool IsSelectAllChecked
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue(() => IsSelectAllChecked);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(() => IsSelectAllChecked, value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OrderImportVM(List<OrderImportInfo> orders, Action callBack)
        {
            // This copies the list but not the items, so rows in the dialog are the caller's
            // objects. Orders stays empty until LoadedCommand runs.
            _orders = new List<OrderImportInfo>(orders);
            Orders = new ObservableCollection<OrderImportInfo>();
            _callBackAfterOrder = callBack;
            // Only the header flag starts checked; each row's own IsSelect is left as the caller
            // set it.
            IsSelectAllChecked = true;
        }

        public ICommand LoadedCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new RelayCommand(LoadedCmd);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadedCmd()
        {
            // Each run appends every stored order to Orders.
            foreach (var item in _orders)
            {
                Orders.Add(item);
            }
        }

        #region AllCheckedCommand

        public ICommand AllCheckedCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new RelayCommand(AllChecked);
            }
        }

        #endregion AllCheckedCommand

        #region OkCommand

        public ICommand OkCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new RelayCommand(Ok);
            }
        }

        #endregion OkCommand

        #region Function

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AllChecked()
        {
            foreach (var item in Orders)
            {
                // The command copies whatever IsSelectAllChecked holds when it runs, so the
                // binding must already have updated the flag.
                item.IsSelect = IsSelectAllChecked;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Ok()
        {
            // One request object is reused for every order, and each selected row overwrites its
            // fields before Entrust is called.
            ReqEntrustField orderReq = new ReqEntrustField();
            // Rows are walked from last to first, so orders are sent in the reverse of their
            // displayed order.
            foreach (var item in Orders.Reverse<OrderImportInfo>())
            {
                if (item.IsSelect)
                {
                    UserBase user = ClientService.GetInstance().GetUserBaseByStrAcount(item.FundAccount, "", '\0');
                    // A row whose fund account resolves to no user is skipped without any message.
                    if (user != null)
                    {
                        orderReq.ExchangeType = item.Exchange;
                        orderReq.EntrustCode = item.ContractCode;
                        orderReq.EntrustBs = item.Bs;
                        orderReq.EntrustKp = item.Direction;
                        orderReq.EntrustPrice = item.EntrustPrice;
                        orderReq.EntrustAmount = (int)item.EntrustAmount;
                        orderReq.Hedge = item.Hedge;
                        orderReq.Weave_type = item.WeaveType;
                        orderReq.EntrustProp = EntrustProp.LimitOrder;
                        orderReq.ProdAccount = item.ProductNo;
                        orderReq.CombiNo = item.StrategyNo;
                        ClientService.GetInstance().Entrust(orderReq, user, OrderRefSource.MTOrderRef);
                    }
                }
            }
            // The callback runs once after the loop, even when no row was selected. A null
            // callback is allowed.
            _callBackAfterOrder?.Invoke();
        }

        #endregion Function
    }
}
