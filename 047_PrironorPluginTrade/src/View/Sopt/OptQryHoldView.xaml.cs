/*
 * Shows option holdings in a plugin panel backed by an OptQryHoldVM that becomes the DataContext
 * of the view and of four named buttons. On activation the panel makes itself focusable and takes
 * keyboard focus. The export button asks for a .csv path, builds CSV text from the HoldInfo grid
 * under the view model's data lock, writes it as UTF-8 and reports the outcome in a message box.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Microsoft.Win32;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.Plugin.Trade.ViewModel.Sopt;

namespace Prironor.Plugin.Trade.View.Sopt
{
    /// <summary>
    /// OptQryHoldView.xaml 的交互逻辑
    /// </summary>
    public partial class OptQryHoldView : PluginBase
    {
        protected OptQryHoldVM vm;

        public OptQryHoldView()
        {
            // InitializeComponent has to run before Init, because Init uses the named buttons it
            // creates.
            InitializeComponent();
            IsAddScrollViewer = false;
            Init();
            PluginActived += (obj, args) =>
            {
                if (!Focusable)
                {
                    Focusable = true;
                }
                // If Focus fails, Keyboard.Focus is tried and its result written to the console.
                if (!Focus())
                {
                    Console.WriteLine(this + " Focused = " + Keyboard.Focus(this));
                }
            };
        }

        /// <summary>
        /// Virtual and called from the constructor, so an override runs before a derived class's
        /// constructor body; it must set vm, which the export handler locks on.
        /// </summary>
        protected virtual void Init()
        {
            vm = new OptQryHoldVM();
            DataContext = vm;
            p30Btn.DataContext = vm;
            p50Btn.DataContext = vm;
            p100Btn.DataContext = vm;
            fsBtn.DataContext = vm;
        }


        protected override void OnPluginFloated(RoutedEventArgs e)
        {
            var s = PluginTitle;
        }

        private void ExportExcelBtn_Click(object sender, RoutedEventArgs e)
        {
            var fileDialog = new SaveFileDialog
            {
                DefaultExt = ".csv",
                Filter = "Excelfile (*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "持仓跟踪数据"
            };

            var result = fileDialog.ShowDialog();

            if (result == true)
            {
                try
                {
                    var filename = fileDialog.FileName;
                    var exportstr = string.Empty;
                    // Only building the CSV text is locked; the file write happens after the lock
                    // is released.
                    lock (vm.GetDataLock())
                    {
                        exportstr = DataGridPlus.GetCsvData(HoldInfo);
                    }
                    File.WriteAllText(filename, exportstr, Encoding.UTF8);
                }
                catch
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("导出CSV文件失败"));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString("导出CSV文件成功"));
            }
        }
    }
}
