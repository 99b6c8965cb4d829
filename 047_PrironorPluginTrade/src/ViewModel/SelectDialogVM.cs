/*
 * Builds a selection tree of exchanges from the market snapshot dictionary in PublicDataService
 * and exposes its top level as RootCodeCollection for binding. The constructor stores two flags
 * and then calls init. init adds one node per non-empty market, skipping codes "4" and "6". When
 * the first flag is set, each exchange gets group nodes: by ExeDate for code "1" and by HqTypeCode
 * otherwise. When the second flag is also set, each group gets contract leaf nodes.
 * FilterChangedCmd swaps RootCodeCollection for either the full exchange list or a pruned copy
 * produced by TreeNode.Search.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.DataModel.Hq.Rsponse;
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Concurrent;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class SelectDialogVM : HSUCF.WPF.Core.ViewModelBase
    {
        /// <summary>
        /// Hidden root whose Children are the exchange nodes; only those children are ever put into
        /// RootCodeCollection.
        /// </summary>
        private TreeNode RootCode;
        private ObservableCollection<TreeNode> _RootCodeCollection;

        /// <summary>
        /// When false, exchange nodes get no children; isContract only matters when this is true.
        /// </summary>
        private Boolean Leaf;
        private Boolean isContract;

        public ObservableCollection<TreeNode> RootCodeCollection
        {
            get { return _RootCodeCollection; }
            set { _RootCodeCollection = value; OnPropertyChanged(nameof(RootCodeCollection)); }
        }

        public SelectDialogVM(Boolean pr = false, Boolean co = false)
        {
            Leaf = pr;
            isContract = co;

            RootCode = new TreeNode(null, "RootCode", false);
            init();
        }

        /// <summary>
        /// 过滤委托
        /// </summary>
        public System.Windows.Input.ICommand FilterChangedCmd
        {
            get
            {
                // A new RelayCommand is created on every read of the property.
                return new RelayCommand<String>(x =>
                {

                    if (string.IsNullOrEmpty(x))  //没有设置过滤值，显示全部列表
                    {
                        RootCodeCollection = new ObservableCollection<TreeNode>(RootCode.Children);
                        return;
                    }

                    // Searching from the root yields a clone of the root whose Children hold only
                    // the exchanges with a matching descendant or a matching name; it is null when
                    // nothing matches.
                    var filterResult = this.RootCode.Search(n => n.DisplayName.Contains(x));

                    if (filterResult == null || filterResult.Children == null)  //匹配不到，设置空集合
                        RootCodeCollection = new ObservableCollection<TreeNode>();
                    else
                        RootCodeCollection = new ObservableCollection<TreeNode>(filterResult.Children);
                });
            }
        }

        private void init()
        {

            ConcurrentDictionary<string, ObservableCollection<RspQryHQSnapshot>> marketAll = PublicDataService.GetInstance().Market;
            // The key list is copied so the loop walks a fixed set of codes.
            foreach (string code in marketAll.Keys.ToList())
            {
                ObservableCollection<RspQryHQSnapshot> list = marketAll[code];
                if (list.Count == 0 || code == "4" || code == "6") 
                {
                    continue;
                }
                string name = ExchangeConvert.GetExchangeTypeAbbrName(code);
                TreeNode exchange = new TreeNode(code, name,false);
                if (Leaf) {
                    // For code "1", grouping uses only snapshots with an UnderlyingCodeName and
                    // keys on the ExeDate string, which serves as both the node object and its
                    // label.
                    if (code == "1")
                    {
                        //套利日期时展示该品种下的
                        foreach (string product in list.Where(shot => !String.IsNullOrEmpty(shot.UnderlyingCodeName)).Select(contract => contract.ExeDate.ToString()).Distinct().ToList())
                        {
                            TreeNode exeData = new TreeNode(product, product, false);
                            //新增的逻辑：期权次目录下是否需要合约
                            if (isContract)
                            {
                                // Contracts must meet the same underlying check and match the
                                // group's date string; here the leaf's Object is the code string.
                                foreach (var item in list.Where(shot => !String.IsNullOrEmpty(shot.UnderlyingCodeName) && product == shot.ExeDate.ToString()).ToList())
                                {
                                    TreeNode contract = new TreeNode(item.Code, item.Code, true);
                                    exeData.Children.Add(contract);
                                }
                            }
                            exchange.Children.Add(exeData);
                        }
                    }
                    else
                    {
                        //现货获取品种列表个数，种类
                        foreach (string product in list.Where(c => c.HqTypeCode != null).Select(contract => contract.HqTypeCode).Distinct().ToList())
                        {
                            // Group label comes from GetHqTypeName using the exchange code
                            // together with the type code.
                            TreeNode exeData = new TreeNode(product, ExchangeConvert.GetHqTypeName(code, product), false);
                            //新增的逻辑：品种下是否需要合约
                            if (isContract)
                            {
                                foreach (var item in list.Where(c => product == c.HqTypeCode).ToList())
                                {
                                    // Unlike the code "1" branch, the leaf's Object here is the
                                    // snapshot itself.
                                    TreeNode contract = new TreeNode(item, item.Code, true);
                                    exeData.Children.Add(contract);
                                }
                            }
                            exchange.Children.Add(exeData);
                        }
                    }
                }
                // Exchange nodes are added even when no groups were built, which gives a flat
                // list.
                RootCode.Children.Add(exchange);
            }

            // The bound collection is a new collection filled from the root's children, so
            // filtering never alters RootCode.Children.
            RootCodeCollection = new ObservableCollection<TreeNode>(RootCode.Children);
        }

    }
}
