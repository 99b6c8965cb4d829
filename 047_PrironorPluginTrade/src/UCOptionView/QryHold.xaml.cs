/*
 * A WPF control that shows the held option positions from a view model created in its constructor.
 * The grid can be exported to a CSV file. Selecting a position raises a bubbling routed event for
 * parent elements. Global hot keys are registered and unregistered through a key manager, and user
 * changes are passed on to the view model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QUABERIX.Common.Keys;
using Microsoft.Win32;
using Prironor.CustomControls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.Plugin.Trade.ViewModel;
using HSUCF.WPF.Controls;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.Trade.UCOptionView
{
    /// <summary>
    /// QryHold.xaml 的交互逻辑
    /// 查询持有合约
    /// </summary>
    public partial class QryHold : UserControl, IPluginHotKey, ZALMERELPlugin
    {
        #region 成员
        /// <summary>
        /// 查询持仓合约的ViewModel
        /// </summary>
        OptionQryHoldVM m_HoldVM;

        /// <summary>
        /// Bubbles up the element tree from this control and carries the selected position in an
        /// RspHoldEventArgs, so any ancestor can handle it through HoldInfoClickHandler or
        /// AddHandler.
        /// </summary>
        public static readonly RoutedEvent HoldInfoClickEvent = EventManager.RegisterRoutedEvent(
        "HoldInfoClick", RoutingStrategy.Bubble, typeof(EventHandler<RspHoldEventArgs>), typeof(QryHold));

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public QryHold( )
        {
            InitializeComponent( );
            // One view model serves the whole control and also supplies the lock used when
            // exporting.
            m_HoldVM = new OptionQryHoldVM( );

            DataContext = m_HoldVM;

            // The four buttons are bound to the same view model explicitly, so their bindings
            // resolve against it even if their inherited DataContext differs.
            p30Btn.DataContext = m_HoldVM;
            p50Btn.DataContext = m_HoldVM;
            p100Btn.DataContext = m_HoldVM;
            fsBtn.DataContext = m_HoldVM;
        }
        #endregion

        public event RoutedEventHandler HoldInfoClickHandler
        {
            add
            {
                AddHandler(HoldInfoClickEvent, value);
            }
            remove
            {
                RemoveHandler(HoldInfoClickEvent, value);
            }
        }

        #region 事件处理
        /// <summary>
        /// 当用户控件被激活的时候获得焦点的事件
        /// </summary>
        /// <param name="c"></param>
        /// <param name="e"></param>
        private void OnUserControlActivated(object c, EventArgs e)
        {
            // Focus() returns false on an element that is not focusable, so Focusable is turned on
            // first.
            if (!Focusable)
            {
                Focusable = true;
            }
            if (!Focus())
            {
                // Keyboard.Focus runs inside the message text, so it makes a second focus attempt
                // and its result is logged.
                Console.WriteLine(this.ToString() + "can't not focus\t" + Keyboard.Focus(this));
            }
        }
        #endregion

        /// <summary>
        /// UC的快捷键信息
        /// </summary>
        public List<HotKey> ControlKeys
        {
            get;
            set;
        }

        public EnumFunctionKey GetPluginKey()
        {
            return EnumFunctionKey.QryFundsAccount;
        }

        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            // A null argument or key list returns early, and any previously stored ControlKeys
            // stay as they are.
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
            {
                return;
            }
            ControlKeys = pluginKeys.ControlKeys;
            foreach (var tmp in pluginKeys.ControlKeys)
            {
                // Each key is registered globally with this control as owner, which lets
                // UnRegisterPluginHotKey remove it by the same control, key and modifier.
                KeyManager.RegisterGlobalKey(this, ControlKeyCommand, tmp.Key, tmp.ModifierKey, tmp.FunctionKey);
            }
        }

        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null)
            {
                return;
            }
            foreach (var tmp in pluginKeys.ControlKeys)
            {
                KeyManager.UnRegisterGlobalKey(this, tmp.Key, tmp.ModifierKey);
            }
        }

        public bool ExceteHotKey(Key key, ModifierKeys modifier = ModifierKeys.None)
        {
            return false;
        }

        /// <summary>
        /// 快捷功能键响应命令
        /// </summary>
        public RegisterKeyCommand ControlKeyCommand
        {
            get { return new RegisterKeyCommand(para => { }, this, false); }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var saveFile = new SaveFileDialog
                               {
                                   DefaultExt = ".csv",
                                   Filter = ".csv (*.csv)|*.csv",
                                   FilterIndex = 1,
                                   FileName = "持有合约保存",
                               };
            // ShowDialog returns a nullable bool, and only an explicit true starts the export;
            // cancelling does nothing.
            if (saveFile.ShowDialog( ) == true)
            {
                try
                {
                    string filePath = saveFile.FileName;
                    string csvData = string.Empty;
                    // The CSV text is built under the view model's data lock so rows cannot change
                    // mid-read, and the file is written after the lock is released so disk I/O
                    // does not hold it.
                    lock (m_HoldVM.GetDataLock())
                    {
                        csvData = DataGridPlus.GetCsvData(HoldInfo);
                    }
                    File.WriteAllText(filePath, csvData, Encoding.UTF8);

                }
                catch
                {
                    // Any failure while reading or writing shows the failure message and returns
                    // before the success message.
                    HsMessageBox.Show(ResourceUtility.LoadString("SystemInfo_FileOpenFailed"));

                    return;
                }

                HsMessageBox.Show(ResourceUtility.LoadString("SystemInfo_FileSaveSucceed"));
            }
        }

        public void UserChange(UserBase userBase)
        {
            // A changed user is handed to the view model, which publishes it.
            m_HoldVM.PublishCmd(userBase);
        }

        private void HoldInfo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The as-cast yields null when the selection is cleared or is not an
            // OptionPositionInfo, and then no event is raised.
            var obj = HoldInfo.SelectedItem as OptionPositionInfo;
            if (obj != null)
            {
                // The grid is passed as the event source, and the selected position travels in
                // HoldInfo.
                var routedEventArgs = new RspHoldEventArgs(HoldInfoClickEvent, HoldInfo) { HoldInfo = obj };
                RaiseEvent(routedEventArgs);
            }
        }

       
    }
}
