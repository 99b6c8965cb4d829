/*
 * Hosts the fund and balance panel: it picks a view model, manages hot keys, and exports the
 * balance grid to a CSV file. The constructor uses ExchangeFundVm only for NEEQ block trading
 * outside two layout versions, and FundViewModel otherwise. RegisterPluginHotKey stores the key
 * list in ControlKeys and registers each key globally against ControlKeyCommand. ExceteHotKey
 * reads that stored list, so it finds nothing until registration has run. UnRegisterPluginHotKey
 * walks the key list it is given, not the stored one.
 */
using Prironor.Common.Utilities;
using HSUCF.WPF.Core;
using Microsoft.Win32;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Prironor.CustomControls;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using HSUCF.WPF.Controls;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// Interaction logic for BalanceInfo.xaml
    /// </summary>
    public partial class QryBalance : PluginBase, IPluginHotKey
    {
        public List<HotKey> ControlKeys { get; set; }

        public QryBalance()
        {

            InitializeComponent();
            // All three conditions must hold for ExchangeFundVm. For example, NEEQ block trading
            // under Layout_TraderHD_V3 still falls through to FundViewModel.
            if(ClientService.GetInstance().CurUserMgrBase.BusiType == BusiType.NEEQ_BlockTrading &&
                UserLoginMgr.GetInstance().SystemVersion != MtConsts.Layout_TraderHD_V3 &&
                UserLoginMgr.GetInstance().SystemVersion != MtConsts.Layout_TraderLHGT2)
            {
                this.DataContext = new ExchangeFundVm();
            }
            else
            {
                this.DataContext = new FundViewModel();
            }
        }
        public EnumFunctionKey GetPluginKey()
        {
            return EnumFunctionKey.Funds;
        }
        /// <summary>
        /// 界面初始化 和 控制键注册
        /// </summary>
        /// <param name="pluginKeys"></param>
        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            // A null argument or a null key list returns early and leaves any ControlKeys from an
            // earlier call in place.
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
            {
                return;
            }
            // ControlKeys is kept so ExceteHotKey can match against it later; unregistering does
            // not clear it.
            this.ControlKeys = pluginKeys.ControlKeys;


            foreach (var hKey in pluginKeys.ControlKeys)
            {
                // Each key is bound together with its modifier and function key, and every key
                // shares the command built by the ControlKeyCommand getter.
                QUABERIX.Common.Keys.KeyManager.RegisterGlobalKey(this, ControlKeyCommand, hKey.Key, hKey.ModifierKey, hKey.FunctionKey);
            }
        }
        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
            {
                return;
            }
            foreach (var hKey in pluginKeys.ControlKeys)
            {
                // Keys are removed by key and modifier only; the function key is not passed here.
                QUABERIX.Common.Keys.KeyManager.UnRegisterGlobalKey(this, hKey.Key, hKey.ModifierKey);
            }
        }
        /// <summary>
        /// A key counts as a match only when both key and modifier are equal, and the loop stops at
        /// the first match. The method returns false on every path, including a null list or no
        /// match.
        /// </summary>
        public bool ExceteHotKey(Key key, ModifierKeys modifier = ModifierKeys.None)
        {
            if (this.ControlKeys == null)
            {
                return false;
            }
            foreach (var hKey in this.ControlKeys)
            {
                if (hKey.Key.Equals(key))
                {
                    if (hKey.ModifierKey.Equals(modifier))
                    {
                        if (this.IsActivated)
                        {
                            break;
                            //窗体已经激活无需再次执行
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 处理热键命令
        /// </summary>
        public QUABERIX.Common.Keys.RegisterKeyCommand ControlKeyCommand
        {
            get
            {
                // Each read of this property builds a new command object. Its action returns at
                // once when the panel is already activated.
                return new QUABERIX.Common.Keys.RegisterKeyCommand(new Action<object>(
                      (key) =>
                      {
                          if (this.IsActivated)
                          {
                              //窗体已经激活无需再次执行
                              return;
                          }
                      }
                    ), this, false);
            }
        }


        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            var sfg = new SaveFileDialog
            {
                DefaultExt = ".csv",
                Filter = "CSV (逗号分隔)|*.csv|All File(*.*)|*.*",
                FilterIndex = 1,
                FileName = "资金信息",
            };
            // ShowDialog returns a nullable bool, so cancelling (false or null) skips the export
            // entirely.
            if (sfg.ShowDialog() == true)
            {
                try
                {
                    string filePath = sfg.FileName;
                    string strCsv = string.Empty;
                    // The CSV text comes from the BalanceInfo grid as a whole and is written in
                    // one call, replacing any existing file.
                    strCsv = DataGridPlus.GetCsvData(BalanceInfo);
                    File.WriteAllText(filePath, strCsv, Encoding.UTF8);
                }
                catch
                {
                    // Any exception from building or writing the CSV shows the failure tip and
                    // returns, so the success message appears only after the write completes.
                    HsMessageBox.Show(ResourceUtility.LoadString("CAE.Balance.Control.Tips"));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString("CAE.Balance.Control.Success"));
            }
        }


    }
}
