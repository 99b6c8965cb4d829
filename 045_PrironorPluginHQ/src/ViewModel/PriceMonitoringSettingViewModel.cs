/*
 * Backs a WPF grid where the current operator edits price monitoring conditions. The constructor
 * loads the available codes, three localized price-type labels and the operator's saved
 * conditions. Commands add, check and delete rows. CheckDataInfo validates a row, and on the first
 * failed rule shows a prompt and keeps that row selected. When a row passes, it queues an insert
 * or an update through SqlQueueService. The SelectedPriceMonitoring setter runs the same check
 * before the user leaves a row still in Creat status, so a new row cannot be abandoned until it is
 * valid.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using Prironor.Persistence.Database.SqlLite;
using Math = System.Math;
using Prironor.CustomControls;
using System;
using System.Windows.Controls;
using System.Collections.Generic;

namespace Prironor.Plugin.HQ.ViewModel
{
    public class PriceMonitoringSettingViewModel : ViewModelBase
    {

        #region 属性/事件

        /// <summary>
        /// Created by GetInstance on its first call and returned on every later call.
        /// </summary>
        private static PriceMonitoringSettingViewModel _instance = null;
        private ObservableCollection<ConditionInfo> _criceMonitorInfos = null;
        private ConditionInfo _selectedPriceMonitoring = null;
        private ObservableCollection<RspQryHQSnapshot> _allCodes = null;
        private ObservableCollection<string> _priceTypeList = null;


        public static PriceMonitoringSettingViewModel GetInstance()
        {
            if (_instance == null)
            {

                _instance = new PriceMonitoringSettingViewModel();
            }
            return _instance;
        }

        

        public PriceMonitoringSettingViewModel()
        {
            AllCodes = PublicDataService.GetInstance().GetAvailableCodes();

            // Holds three localized labels in the order last price, price up, price down.
            PriceTypeList = new ObservableCollection<string>() { 
                ResourceUtility.LoadString(LangKeyContants.LastPrice),
                ResourceUtility.LoadString(LangKeyContants.PriceUp),
                ResourceUtility.LoadString(LangKeyContants.PriceDown)
            };

            //加载数据
            PriceMonitoringInfos =  ProtfTradDataService.GetProtfTradInstance().GetPriceMonitorInfoByAcc(ClientService.GetInstance().CurOperatorNo);

        }

        /// <summary>
        /// 价格表
        /// </summary>
        public ObservableCollection<ConditionInfo> PriceMonitoringInfos
        {
            get
            {
                return this._criceMonitorInfos;
            }
            set
            {
                _criceMonitorInfos = value;
                OnPropertyChanged("PriceMonitoringInfos");
            }
        }
        /// <summary>
        /// 当前选中的行
        /// </summary>
        public ConditionInfo SelectedPriceMonitoring
        {
            get
            {
                return this._selectedPriceMonitoring;
            }
            set
            {
                // The check runs only when moving from a Creat row to a different non-null row. If
                // the check fails, the setter returns without changing the selection or raising
                // PropertyChanged. If it passes, CheckDataInfo has already switched the row to run
                // and queued its insert.
                if (_selectedPriceMonitoring != null && value != null && _selectedPriceMonitoring.CDStatu == ConditionStatu.Creat && _selectedPriceMonitoring != value)
                {
                    if (!CheckDataInfo(this._selectedPriceMonitoring))
                        return;
                }

                // Reached when clearing the selection, making a first selection, reselecting the
                // same row or leaving a row that is no longer in Creat status.
                _selectedPriceMonitoring = value;
                
                OnPropertyChanged("SelectedPriceMonitoring");
            }
        }
        /// <summary>
        /// 所有品种
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> AllCodes 
        {
            get { return _allCodes; }
            set
            {
                _allCodes = value;
                OnPropertyChanged("AllCodes");
            }
        }

        /// <summary>
        /// 所有类型（最新价，涨价幅，跌价幅）
        /// </summary>
        public ObservableCollection<string> PriceTypeList
        {
            get { return _priceTypeList; }
            set
            {
                _priceTypeList = value;
                OnPropertyChanged("PriceTypeList");
            }
        }


        public ICommand PriceMonitorEditEndCommand
        {
            get { return new RelayCommand<object>(OnPriceMonitorEditend); }
        }

        public ICommand AddPriceMonitorCommand
        {
            get { return new RelayCommand(OnPriceMonitorAdded); }
        }

        public ICommand DeletePriceMonitorCommand { get { return new RelayCommand(OnPriceMonitorDelete); } }




        //增加价格监控
        private void OnPriceMonitorAdded()
        {
            //有效性验证
            if (!CheckDataInfo(this.SelectedPriceMonitoring))
                return;

            var info = new ConditionInfo(BooksType.PriceMonitor);
            this.PriceMonitoringInfos.Add(info);
            // The previous row has just passed the check, so it is no longer in Creat status and
            // the setter does not check it again.
            SelectedPriceMonitoring = info;
            return;
        }

        private void OnPriceMonitorEditend(Object o)
        {
            // The parameter must be an ExCommandParameter whose Sender is a DataGridRow bound to a
            // ConditionInfo. Any other shape returns silently.
            var arg = o as ExCommandParameter;
            if (arg == null)
                return;

            var row = arg.Sender as DataGridRow;
            if (row == null)
                return;
            var trigger = row.DataContext as ConditionInfo;
            if (trigger == null)
                return;

            //有效性验证
            if (!CheckDataInfo(trigger))
                return;
        }

        /// <summary>
        /// Returns true for null. Rules are checked in order: code, live quote, price, maximum
        /// wait, then a non-zero monitor value. Each failure shows its prompt, reselects the row
        /// and returns false. Because that row is usually already selected, the setter's
        /// different-row guard stops a second check.
        /// </summary>
        public bool CheckDataInfo(ConditionInfo info) 
        {
            if (info == null)
                return true;

            //无效的编号
            if (string.IsNullOrEmpty(info.EntrustCode))
            {
                HsMessageBox.Show(ResourceUtility.LoadString(LangKeyContants.SetEffectStockCode), ResourceUtility.LoadString(LangKeyContants.Prompt), MessageBoxButton.OK);
                SelectedPriceMonitoring = info;
                return false;
            }

            // A code counts as valid only if a last quote can be found for it.
            Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot quote = PublicDataService.GetInstance().GetLastHQ(info.EntrustCode, "");
            if (quote == null)
            {
                HsMessageBox.Show(ResourceUtility.LoadString(LangKeyContants.SetEffectStockCode), ResourceUtility.LoadString(LangKeyContants.Prompt), MessageBoxButton.OK);
                SelectedPriceMonitoring = info;
                return false;
            }

            //设置价格
            if (string.IsNullOrEmpty(info.EntrustPrice))
            {
                HsMessageBox.Show(ResourceUtility.LoadString(LangKeyContants.SetMoniorPrice), ResourceUtility.LoadString(LangKeyContants.Prompt), MessageBoxButton.OK);
                SelectedPriceMonitoring = info;
                return false;
            }

            //设置超时（最长时间）
            if (string.IsNullOrEmpty(info.LastExpress))
            {
                HsMessageBox.Show(ResourceUtility.LoadString(LangKeyContants.SetMaxWaitingTime), ResourceUtility.LoadString(LangKeyContants.Prompt), MessageBoxButton.OK);
                SelectedPriceMonitoring = info;
                return false;
            }

            // For exchange types other than T0101, values within 0.000001 of zero are rejected.
            // For example, 0.0000005 fails and 0.01 passes.
            if (quote.ExchangeType != LangKeyContants.T0101 && Math.Abs(info.LastPriceEx) <= 0.000001)
            {
                HsMessageBox.Show(ResourceUtility.LoadString(LangKeyContants.SetRightMoniorValue), ResourceUtility.LoadString(LangKeyContants.Prompt), MessageBoxButton.OK);
                SelectedPriceMonitoring = info;
                return false;
            }
            //数据库保存
            //如果CDStatu==UnActive  改为准备监控          （本地）
            if (info.CDStatu == ConditionStatu.Creat)
            {
                // The status is changed before queueing, so the queued row carries run. A later
                // check of the same row then takes the Update branch instead of adding it twice.
                info.CDStatu = ConditionStatu.run;
                SqlQueueService.GetInstance().Add(info, ClientService.GetInstance().CurOperatorNo, (int)ObjType.条件单);
            }
            //如果CDStatu == Prepare 更新准备监控 （本地）
            else if (info.CDStatu == ConditionStatu.run)
            {
                // Rows in any other status pass validation without being queued.
                SqlQueueService.GetInstance().Update(info, ClientService.GetInstance().CurOperatorNo, (int)ObjType.条件单);
            }
           

            return true;

        }


        //删除价格监控 
        private void OnPriceMonitorDelete()
        {
            // The row is queued for deletion before it is removed from the bound collection.
            if (SelectedPriceMonitoring != null)
            {
                var info = SelectedPriceMonitoring;
                RspQryHQSnapshot eto = PublicDataService.GetInstance().GetLastHQ(info.EntrustCode, "");
               //更新数据库
                SqlQueueService.GetInstance().Delete(SelectedPriceMonitoring, ClientService.GetInstance().CurOperatorNo, (int)ObjType.条件单);
                this.PriceMonitoringInfos.Remove(SelectedPriceMonitoring);
            }
            else
            {
                 // Shown when delete is requested with no row selected.
                 HsMessageBox.Show(LangKeyContants.SetDeleteMoniorPrice, LangKeyContants.Prompt, MessageBoxButton.OK);
            }

        }

        #endregion


    }

}
