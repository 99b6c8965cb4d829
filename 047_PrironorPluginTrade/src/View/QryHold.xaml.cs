/*
 * Shows a holdings grid (HoldInfo) bound to a QryHoldVM, and takes keyboard focus whenever the
 * plugin is activated. Hotkeys from a PluginHotKey are registered and unregistered through
 * KeyManager, all against the same command property. The context-menu handler exports the grid as
 * CSV while holding the view model's data lock. The summary button totals the selected holdings,
 * first per side and then per exchange, code and side, and shows the result in one summary window
 * that is created once and refreshed on later clicks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Prironor.Common.Public;
using Prironor.CustomControls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.Plugin.Trade.ViewModel;
using QUABERIX.Common.Keys;
using Prironor.DataModel.Rsponse;
using HSUCF.WPF.Controls;
using System.Windows.Input;
using Prironor.Common.Utilities;
using Microsoft.Win32;
using System.IO;
using System.Windows.Threading;

namespace Prironor.Plugin.Trade.View
{
	public partial class QryHold : HSUCF.WPF.Core.PluginBase, Prironor.DataModel.Interface.IPluginHotKey
	{
		#region 全局变量
		/// <summary>
		/// The view model is the DataContext; its GetDataLock object is also held while the grid is
		/// read for CSV export.
		/// </summary>
		QryHoldVM _VM;
		/// <summary>
		/// Filled by RegisterPluginHotKey and exposed through the ControlKeys property.
		/// </summary>
		List<HotKey> _ControlKeys;
		/// <summary>
		/// Created on the first summary click and kept, so later clicks refresh this same window
		/// instead of opening another.
		/// </summary>
		HoldSummaryView _holdSummaryView;
		#endregion

		#region 构造函数
		public QryHold()
		{
			InitializeComponent();
			this.IsAddScrollViewer = false;
			_VM = new QryHoldVM();//双向绑定
			// The view model is assigned to the three size buttons and fsBtn directly, in addition
			// to the root DataContext below.
			this.p30Btn.DataContext = _VM;
			this.p50Btn.DataContext = _VM;
			this.p100Btn.DataContext = _VM;
			this.fsBtn.DataContext = _VM;
			this.DataContext = _VM;
			// Activation only handles focus, so hotkey and data setup do not depend on this event.
			this.PluginActived += QryHold_Activated;//插件激活执行       
		}

		private void QryHold_Activated(object sender, EventArgs e)
		{
			// WPF's Focus() returns false for an element that is not focusable, so Focusable is
			// turned on before trying.
			if (!this.Focusable)
			{
				this.Focusable = true;
			}
			if (!this.Focus())
			{
				// Keyboard.Focus makes a second attempt, and the element it reports is written to
				// the console.
				System.Console.WriteLine(this.ToString() + "  Focus: " + Keyboard.Focus(this));
			}              
		}

        #endregion

        #region 窗口标题动态化

        protected override void OnPluginFloated(RoutedEventArgs e)
        {
            string title = this.PluginTitle;
        }

        protected override void OnPluginFloatWindowClosed(RoutedEventArgs e)
        {
        }

        #endregion

        public List<HotKey> ControlKeys
        {
            get { return _ControlKeys; }
            set { _ControlKeys = value; }
        }

        #region 热键相关      
        public EnumFunctionKey GetPluginKey()
        {
            // Constant key identifying this plugin among hotkey-aware plugins.
            return EnumFunctionKey.Qry_Hold;
        }

        /// <summary>
        /// 注册热键
        /// </summary>
        /// <param name="pluginKeys"></param>
        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            // On a null argument or key list the method returns early, and any earlier
            // _ControlKeys value stays in place.
            if (pluginKeys == null || pluginKeys.ControlKeys == null) return;
            _ControlKeys = pluginKeys.ControlKeys;

            foreach (var controlKey in pluginKeys.ControlKeys)
            {
                // Every key is bound to ControlKeyCommand with its modifier and function key.
                KeyManager.RegisterGlobalKey(this, ControlKeyCommand, controlKey.Key, controlKey.ModifierKey, controlKey.FunctionKey);
            }

        }
        /// <summary>
        /// 注销热键
        /// </summary>
        /// <param name="pluginKeys"></param>
        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null) return;

            foreach (var controlKey in pluginKeys.ControlKeys)
            {
                // Keys are removed by key and modifier only; the function key plays no part in
                // unregistering.
                KeyManager.UnRegisterGlobalKey(this, controlKey.Key, controlKey.ModifierKey);
            }
        }

        /// <summary>
        /// 响应热键
        /// </summary>
        /// <param name="key"></param>
        /// <param name="modifier"></param>
        /// <returns></returns>
        public bool ExceteHotKey(Key key, ModifierKeys modifier = ModifierKeys.None)
        {
            // Every key and modifier is reported as not handled.
            return false;

        }

        public RegisterKeyCommand ControlKeyCommand
        {
            // Each read of this property builds a new command whose action does nothing.
            get { return new RegisterKeyCommand(para => { }, this, false); }
        }

        #endregion

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The dialog proposes a CSV file with a fixed default name.
            SaveFileDialog fileDialog = new SaveFileDialog
            {
                DefaultExt = ".csv",
                Filter = "csv(逗号分隔)(*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "未成交"
            };
            if (fileDialog.ShowDialog() == true)
            {
                try
                {
                    string filename = fileDialog.FileName;
                    string data = string.Empty;
                    // The lock is held only while the grid is turned into text, so the view model
                    // cannot change rows mid-read; the disk write happens after it is released.
                    lock (_VM.GetDataLock())
                    {
                        data = DataGridPlus.GetCsvData(HoldInfo);
                    }

                    // Encoding.UTF8 makes File.WriteAllText write a byte-order mark before the
                    // text.
                    File.WriteAllText(filename, data, Encoding.UTF8);
                }
                catch
                {
                    // Any failure in reading or writing shows the failure text, and the return
                    // keeps the success message from also appearing.
                    HsMessageBox.Show(ResourceUtility.LoadString("LB_SAVE_FILE_FAIL"));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString("LB_SAVE_FILE_OK"));
            }
        }

        private void btSummary_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected, the else branch shows a hint instead of opening the summary.
            if (HoldInfo.SelectedItems != null && HoldInfo.SelectedItems.Count > 0)
            {
                List<RspQryHold> lists = new List<RspQryHold>();
                foreach (var item in HoldInfo.SelectedItems)
                {
                    // Selected items that are not RspQryHold are skipped.
                    if (item is RspQryHold)
                    {
                        lists.Add(item as RspQryHold);
                    }
                }
                // GroupBy keeps the order in which keys first appear, so sorting by EntrustCode
                // here puts the per-code rows below in code order.
                List<RspQryHold> tmp = lists.OrderBy(x => x.EntrustCode).ToList();
                // One subtotal per EntrustBs value, adding up every numeric column of the selected
                // rows on that side.
                var sum = tmp.GroupBy(x => new { x.EntrustBs }).Select(x =>
                    new
                    {
                        EntrustBs = x.Key.EntrustBs,
                        RealEnableAmount = x.Sum(y => y.RealEnableAmount),
                        CurrentAmount = x.Sum(y => y.CurrentAmount),
                        EnableAmount = x.Sum(y => y.EnableAmount),
                        HoldAmount = x.Sum(y => y.HoldAmount),
                        HoldMargin = x.Sum(y => y.HoldMargin),
                        HoldIncomeFloat = x.Sum(y => y.HoldIncomeFloat),
                        HoldIncome = x.Sum(y => y.HoldIncome),
                        MarketValue = x.Sum(y => y.MarketValue),
                    });
                List<RspQryHold> summaryRows = new List<RspQryHold>();
                foreach (var a in sum)
                {
                    var rsp = new RspQryHold()
                    {
                        EntrustCode = string.Empty,
                        CodeName = string.Empty,
                        RealEnableAmount = a.RealEnableAmount,
                        CurrentAmount = a.CurrentAmount,
                        EnableAmount = a.EnableAmount,
                        HoldAmount = a.HoldAmount,
                        HoldMargin = a.HoldMargin,
                        EntrustBs = a.EntrustBs,
                        HoldIncomeFloat = a.HoldIncomeFloat,
                        HoldIncome = a.HoldIncome,
                        MarketValue = a.MarketValue
                    };

                    // Subtotal placement: if the sell group comes first, [sell] then buy inserted
                    // at 0 gives [buy, sell]; if buy comes first, [buy] then sell inserted at 1
                    // gives [buy, sell]. With two sides, the buy subtotal therefore always heads
                    // the list.
                    if (a.EntrustBs == '1')
                    {
                        rsp.EntrustCode = ResourceUtility.LoadString("买持仓小计");
                        summaryRows.Insert(0, rsp);
                    }
                    else
                    {
                        rsp.EntrustCode = ResourceUtility.LoadString("卖持仓小计");
                        if (summaryRows.Count == 0)
                        {
                            summaryRows.Insert(0, rsp);
                        }
                        else
                        {
                            summaryRows.Insert(1, rsp);
                        }
                    }

                }
                // Detail rows are keyed by exchange, code and side; CodeName comes from the first
                // row of each group.
                var sum1 = tmp.GroupBy(x => new { x.ExchangeType, x.EntrustCode, x.EntrustBs }).Select(x =>
                    new
                    {
                        EntrustCode = x.Key.EntrustCode,
                        EntrustBs = x.Key.EntrustBs,
                        ExchangeType = x.Key.ExchangeType,
                        CodeName = x.FirstOrDefault().CodeName,
                        RealEnableAmount = x.Sum(y => y.RealEnableAmount),
                        CurrentAmount = x.Sum(y => y.CurrentAmount),
                        EnableAmount = x.Sum(y => y.EnableAmount),
                        HoldAmount = x.Sum(y => y.HoldAmount),
                        HoldIncomeFloat = x.Sum(y => y.HoldIncomeFloat),
                        HoldIncome = x.Sum(y => y.HoldIncome),
                        HoldMargin = x.Sum(y => y.HoldMargin),
                        MarketValue = x.Sum(y => y.MarketValue),
                    });
                foreach (var a in sum1)
                {
                    // Detail rows are appended after the subtotal rows, so subtotals stay at the
                    // top of the summary.
                    summaryRows.Add(new RspQryHold()
                    {
                        CodeName = a.CodeName,
                        RealEnableAmount = a.RealEnableAmount,
                        CurrentAmount = a.CurrentAmount,
                        EnableAmount = a.EnableAmount,
                        HoldAmount = a.HoldAmount,
                        HoldIncomeFloat = a.HoldIncomeFloat,
                        HoldIncome = a.HoldIncome,
                        HoldMargin = a.HoldMargin,
                        EntrustBs = a.EntrustBs,
                        ExchangeType = a.ExchangeType,
                        EntrustCode = a.EntrustCode,
                        MarketValue = a.MarketValue,

                    });
                }
                if (this._holdSummaryView == null)
                {
                    // First use: the window is owned by the main window and centred on it.
                    this._holdSummaryView = new HoldSummaryView(summaryRows);
                    this._holdSummaryView.Owner = PBoxContext.MainWindow;
                    this._holdSummaryView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    this._holdSummaryView.Show();
                }
                else
                {
                    // Later clicks push the new rows into the existing window and make it visible
                    // again if it was hidden.
                    this._holdSummaryView.RefreshDatas(summaryRows);
                    if (this._holdSummaryView.Visibility == Visibility.Hidden)
                    {
                        this._holdSummaryView.Visibility = Visibility.Visible;
                    }
                }
            }
            else
            {
                // Shown when the grid has no selected rows.
                HsMessageBox.Show(ResourceUtility.LoadString("LB_SummaryTip"), ResourceUtility.LoadString("LB_SummaryTip1"), MessageBoxButton.OK);
            }
        }
    }
}
