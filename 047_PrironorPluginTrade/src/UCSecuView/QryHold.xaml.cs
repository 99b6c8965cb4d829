/*
 * Shows security holdings through a SecuQryHoldVM view model, which is the DataContext of the
 * control and its three buttons. Hotkeys are registered with KeyManager through a command that
 * does nothing. A context menu exports the holdings grid to a UTF-8 CSV file, user switches are
 * passed to the view model, and selecting an OptionPositionInfo row raises a bubbling routed
 * event.
 */
using HSUCF.WPF.Controls;
using QUABERIX.Common.Keys;
using Microsoft.Win32;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.UCSecuView
{
    /// <summary>
    /// QryHold.xaml 的交互逻辑
    /// </summary>
    public partial class QryHold : UserControl, IPluginHotKey, ZALMERELPlugin
    {
        /// <summary>
        /// Created once in the constructor and shared by the bindings, the export lock and user
        /// switching.
        /// </summary>
        private SecuQryHoldVM QryHoldModel;

        /// <summary>
        /// Bubbling, so ancestor elements can handle it; it is raised with RspHoldEventArgs when a
        /// row is selected.
        /// </summary>
        public static readonly RoutedEvent HoldInfoClickEvent =
        EventManager.RegisterRoutedEvent("HoldInfoClick", RoutingStrategy.Bubble,
                                   typeof(EventHandler<RspHoldEventArgs>), typeof(QryHold));
        public event RoutedEventHandler HoldInfoClickHandler
        {
            add { AddHandler(HoldInfoClickEvent, value); }
            remove { RemoveHandler(HoldInfoClickEvent, value); }
        }



        public QryHold()
        {
            InitializeComponent();
            QryHoldModel = new SecuQryHoldVM();
            this.DataContext = QryHoldModel;
            // The three buttons get the same view model set directly, so their bindings use it as
            // well.
            this.p30Btn.DataContext = QryHoldModel;
            this.p50Btn.DataContext = QryHoldModel;
            this.p100Btn.DataContext = QryHoldModel;
        }

        #region IPluginHotKey

        public List<HotKey> ControlKeys { get; set; }

        public EnumFunctionKey GetPluginKey()
        {
            return EnumFunctionKey.SPLIT12;
        }

        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            // On null input the method returns and any earlier ControlKeys stay in place.
            if (pluginKeys == null || pluginKeys.ControlKeys == null) { return; }
            this.ControlKeys = pluginKeys.ControlKeys;
            if (this.ControlKeys != null)
                foreach (HotKey hotKey in this.ControlKeys)
                {
                    // Every hotkey is bound to the same ControlKeyCommand, and its FunctionKey is
                    // passed along.
                    KeyManager.RegisterGlobalKey(this, ControlKeyCommand, hotKey.Key, hotKey.ModifierKey, hotKey.FunctionKey);
                }
        }


        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys == null || pluginKeys.ControlKeys == null) { return; }
            foreach (HotKey hotKey in pluginKeys.ControlKeys)
            {
                // Removes keys by key and modifier only, taken from the argument rather than the
                // stored ControlKeys.
                KeyManager.UnRegisterGlobalKey(this, hotKey.Key, hotKey.ModifierKey);
            }
        }

        public bool ExceteHotKey(Key key, ModifierKeys modifier = ModifierKeys.None)
        {
            // Always reports the key as not handled.
            return false;
        }

        public RegisterKeyCommand ControlKeyCommand
        {
            // Each get builds a new command whose action is empty.
            get { return new RegisterKeyCommand(para => { }, this, false); }
        }
        #endregion




        #region 右键导出文件
        private void OutputFileM_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.DefaultExt = ""; // Default file extension
            dlg.Filter = ""; // Filter files by extension
            dlg.FilterIndex = 1;
            dlg.FileName = "";
            // Show save file dialog box
            bool? result = dlg.ShowDialog();
            // Process save file dialog box results
            if (result == true)
            {
                try
                {
                    string file = dlg.FileName;
                    string content = string.Empty;
                    // The grid is read as CSV while holding the view model's lock object, so code
                    // taking that lock can't change it mid-read; the file is written after the
                    // lock is released.
                    lock (QryHoldModel.GetDataLock())
                    {
                        content = secuHoldInfo.GetCsvData();
                    }

                    File.WriteAllText(file, content, System.Text.Encoding.UTF8);
                }
                catch
                {
                    // Any failure in reading or writing shows this message and returns, so the
                    // success message is skipped.
                    HsMessageBox.Show(ResourceUtility.LoadString(""));
                    return;
                }

                HsMessageBox.Show(ResourceUtility.LoadString(""));
            }
        }

        #endregion

        #region 用户切换
        public void UserChange(UserBase userInfo)
        {
            // Passes the new user to the view model.
            QryHoldModel.OnUserChanged(userInfo);
        }
        #endregion

        private void secuHoldInfo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only OptionPositionInfo items raise the event; a cleared selection or another item
            // type does nothing.
            if (secuHoldInfo.SelectedItem is OptionPositionInfo rspOptionHold)
            {
                var ex = new RspHoldEventArgs(HoldInfoClickEvent, secuHoldInfo)
                {
                    HoldInfo = rspOptionHold
                };

                this.RaiseEvent(ex);
            }
        }

    }
}
