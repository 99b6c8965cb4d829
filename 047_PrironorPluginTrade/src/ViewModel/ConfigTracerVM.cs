/*
 * Holds the settings for a tracer: the chosen user, a multiple, a new-orders-only flag, and three
 * filter lists (exchanges, products, contracts), each with a selected entry and a "disable others"
 * flag. The constructor loads the users from ClientService and sets the defaults. Each add command
 * opens a modal SelectDialog over the window that contains the command parameter. When the dialog
 * is confirmed, the command walks the checked tree nodes one, two or three levels deep and appends
 * filters it does not already hold. Each remove command deletes the selected entry of its list.
 * The class only stores these values and never applies them itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Prironor.Business.Core.Services;
using HSUCF.WPF.Core;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.Trade.View;
using Prironor.Common.Extend;
using HSUCF.WPF.Controls;
using Prironor.Plugin.Trade.Model;
using System.Collections.ObjectModel;
namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// Every property setter raises OnPropertyChanged with its own name without comparing old and
    /// new values, so bindings are notified on each assignment, including the constructor defaults.
    /// </summary>
    public class ConfigTracerVM:ViewModelBase
    {
        private UserBase user;
        private double multiple;
        private bool isNew;
        private ExchangeFilter exchangeFilter;
        private ProductFilter productFilter;
        private ContractFilter contractFilter;
        private bool disableOtherExchanges;
        private bool disableOtherProducts;
        private bool disableOtherContracts;

        /// <summary>
        /// 用户名称
        /// </summary>
        public ObservableCollection<UserBase> Users { get; set; }

        /// <summary>
        /// 设置用户
        /// </summary>
        public UserBase User
        {
            get { return user; }
            set
            {
                user = value;
                OnPropertyChanged("User");
            }
        }
        /// <summary>
        /// 增仓倍数
        /// </summary>
        public double Multiple
        {
            get { return multiple; }
            set
            {
                multiple = value;
                OnPropertyChanged("Multiple");
            }
        }

        /// <summary>
        /// 是否只发新开的单子
        /// </summary>
        public bool IsNew
        {
            get { return isNew; }
            set
            {
                isNew = value;
                OnPropertyChanged("IsNew");
            }
        }

        /// <summary>
        /// 交易所过滤
        /// </summary>
        public ObservableCollection<ExchangeFilter> ExchangeFilters
        {
            get;
            set;
        }

        /// <summary>
        /// 产品过滤
        /// </summary>
        public ObservableCollection<ProductFilter> ProductFilters
        {
            get;
            set;
        }

        /// <summary>
        /// 合约过滤
        /// </summary>
        public ObservableCollection<ContractFilter> ContractFilters
        {
            get;
            set;
        }

        /// <summary>
        /// 选中的交易所
        /// </summary>
        public ExchangeFilter ExchangeFilter 
        {
            get { return exchangeFilter; }
            set
            {
                exchangeFilter = value;
                OnPropertyChanged("ExchangeFilter");
            }
        }

        /// <summary>
        /// 选中的产品
        /// </summary>
        public ProductFilter ProductFilter
        {
            get { return productFilter; }
            set
            {
                productFilter = value;
                OnPropertyChanged("ProductFilter");
            }
        }

        /// <summary>
        /// 选中的合约
        /// </summary>
        public ContractFilter ContractFilter
        {
            get { return contractFilter; }
            set
            {
                contractFilter = value;
                OnPropertyChanged("ContractFilter");
            }
        }

        /// <summary>
        /// 禁用其它交易所
        /// </summary>
        public bool DisableOtherExchanges
        {
            get { return disableOtherExchanges; }
            set
            {
                disableOtherExchanges = value;
                OnPropertyChanged("DisableOtherExchanges");
            }
        }

        /// <summary>
        /// 禁用其它产品
        /// </summary>
        public bool DisableOtherProducts
        {
            get { return disableOtherProducts; }
            set
            {
                disableOtherProducts = value;
                OnPropertyChanged("DisableOtherProducts");
            }
        }

        /// <summary>
        /// 禁用其它合约
        /// </summary>
        public bool DisableOtherContracts
        {
            get { return disableOtherContracts; }
            set
            {
                disableOtherContracts = value;
                OnPropertyChanged("DisableOtherContracts");
            }
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        public ConfigTracerVM()
        {
            // The user list is read once at construction and is not refreshed anywhere in this
            // class.
            Users = new ObservableCollection<UserBase>(ClientService.GetInstance().GetAllUsers());
            // When ClientService returns no users, User stays null.
            User = Users.FirstOrDefault();
            // The setter has no range check, so a binding can store zero or a negative multiple.
            Multiple = 1;
            // The collections are created empty here so the add and remove commands can use them
            // without null checks. Their setters are public, so a replacement collection would be
            // the one later commands modify.
            ExchangeFilters = new ObservableCollection<ExchangeFilter>();
            ProductFilters = new ObservableCollection<ProductFilter>();
            ContractFilters = new ObservableCollection<ContractFilter>();
            // These assignments match the bool default but still raise a change notification for
            // each flag.
            DisableOtherExchanges = false;
            DisableOtherProducts = false;
            DisableOtherContracts = false;
        }
        /// <summary>
        /// 添加交易所过滤命令
        /// </summary>
        public ICommand AddExchangeFilterCmd
        {
            get
            {
                // A new RelayCommand is built on every read of this property. The UIElement
                // parameter is only used to find the HsWindow that owns the dialog.
                return new RelayCommand<UIElement>((c) =>
                {
                    // Only the exchange command is wrapped. Any exception from showing the dialog
                    // or building filters is swallowed, and filters added before the exception
                    // stay in the list.
                    try
                    {
                        //弹出选择框
                        var dialog = new SelectDialog();
                        // The three add commands pass (false, false), (true, false) and (true,
                        // true) here. Their loops then read nodes one, two and three levels deep
                        // respectively.
                        var selectVM = new SelectDialogVM(false, false);
                        dialog.DataContext = selectVM;
                        dialog.Owner = c.GetVisualParent<HsWindow>();
                        dialog.Title = ResourceHelper.LoadString("_Trade_SelectExchange");
                        var result=dialog.ShowDialog();
                        // ShowDialog returns a nullable bool, and null is treated like false. A
                        // cancelled or closed dialog adds nothing.
                        if (result ?? false)
                        {
                            ExchangeFilter filter;
                            // Only root nodes are read. The string form of node.Object becomes the
                            // exchange key, and DisplayName becomes the label.
                            foreach (TreeNode node in selectVM.RootCodeCollection)
                            {
                                if (node.IsChecked)
                                {
                                    filter=new ExchangeFilter(node.Object.ToString(),node.DisplayName);
                                    // Duplicates are detected by exchange key only. For example,
                                    // if one exchange is already listed and the user checks it
                                    // plus a second one, only the second is added.
                                    if(!ExchangeFilters.Any(f=>f.Exchange==filter.Exchange))
                                    {
                                        ExchangeFilters.Add(filter);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                });
            }
        }
        /// <summary>
        /// 移除交易所过滤命令
        /// </summary>
        public ICommand RemoveExchangeFilterCmd
        {
            get
            {
                // The action removes whichever entry is selected. Enabling depends only on
                // ExchangeFilter being non-null.
                return new RelayCommand(() =>
                {
                    // ObservableCollection.Remove returns false rather than throwing when the item
                    // is not in the list.
                    ExchangeFilters.Remove(ExchangeFilter);
                }, () =>
                {
                    return ExchangeFilter != null;
                });
            }
        }
        /// <summary>
        /// 添加产品过滤命令
        /// </summary>
        public ICommand AddProductFilterCmd
        {
            get
            {
                // This command and the contract command have no try/catch, so exceptions from the
                // dialog or the tree walk reach the caller.
                return new RelayCommand<UIElement>((c) =>
                {
                    var dialog = new SelectDialog();
                    var selectVM = new SelectDialogVM(true, false);
                    dialog.DataContext = selectVM;
                    dialog.Owner = c.GetVisualParent<HsWindow>();
                    dialog.Title = ResourceHelper.LoadString("_Trade_SelectProduct");
                    var result = dialog.ShowDialog();
                    if (result ?? false)
                    {
                        ProductFilter filter;
                        // Root (exchange) nodes are only traversed, never read. Whether an
                        // exchange itself is checked has no effect; only checked product children
                        // count.
                        foreach (TreeNode exNode in selectVM.RootCodeCollection)
                        {
                            foreach (var pro in exNode.Children)
                            {
                                if (pro.IsChecked)
                                {
                                    filter = new ProductFilter(pro.Object.ToString(), pro.DisplayName);
                                    // The duplicate test compares Product with the same string
                                    // that was passed to the new filter, so a product checked
                                    // under two exchanges with equal keys is added once.
                                    if (!ProductFilters.Any(f => f.Product == pro.Object.ToString()))
                                    {
                                        ProductFilters.Add(filter);
                                    }
                                }
                            }
                        }
                    }
                });
            }
        }
        /// <summary>
        /// 移除产品过滤命令
        /// </summary>
        public ICommand RemoveProductFilterCmd
        {
            get
            {
                // This follows the same pattern as the exchange removal: it acts on ProductFilter
                // and is disabled while nothing is selected.
                return new RelayCommand(() =>
                {
                    ProductFilters.Remove(ProductFilter);
                }, () =>
                {
                    return ProductFilter != null;
                });
            }
        }
        /// <summary>
        /// 添加合约过滤命令
        /// </summary>
        public ICommand AddContractFilterCmd
        {
            get
            {
                return new RelayCommand<UIElement>((c) =>
                {
                    var dialog = new SelectDialog();
                    var selectVM = new SelectDialogVM(true, true);
                    dialog.DataContext = selectVM;
                    dialog.Owner = c.GetVisualParent<HsWindow>();
                    dialog.Title = ResourceHelper.LoadString("_Trade_SelectContract");
                    var result = dialog.ShowDialog();
                    if (result ?? false)
                    {
                        ContractFilter filter;
                        RspQryHQSnapshot contract;
                        // The walk descends from exchanges to products to contracts. Only
                        // third-level nodes are tested for IsChecked, so checking a product or
                        // exchange alone adds nothing.
                        foreach (TreeNode exNode in selectVM.RootCodeCollection)
                        {
                            foreach (TreeNode proNode in exNode.Children)
                            {
                                foreach (var coNode in proNode.Children)
                                {
                                    if (coNode.IsChecked)
                                    {
                                        // A checked node whose Object is not an RspQryHQSnapshot
                                        // is skipped without notice.
                                        contract = coNode.Object as RspQryHQSnapshot;
                                        if (contract != null)
                                        {
                                            // The key comes from the snapshot's Code and
                                            // ExchangeType, not from the tree, while the label is
                                            // the node's DisplayName.
                                            filter = new ContractFilter(contract.Code, contract.ExchangeType, coNode.DisplayName);
                                            // Uniqueness is by the pair of exchange and code. The
                                            // same code on two different exchanges yields two
                                            // filters, while checking an existing pair again adds
                                            // nothing.
                                            if (!ContractFilters.Any(f => f.Exchange == contract.ExchangeType && f.Code == contract.Code))
                                            {
                                                ContractFilters.Add(filter);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                });
            }
        }
        /// <summary>
        /// 移除合约过滤命令
        /// </summary>
        public ICommand RemoveContractFilterCmd
        {
            get
            {
                // This follows the same pattern as the other removals: it removes ContractFilter
                // and is enabled only while a contract entry is selected.
                return new RelayCommand(() =>
                {
                    ContractFilters.Remove(ContractFilter);
                }, () =>
                {
                    return ContractFilter != null;
                });
            }
        }
    }
}
