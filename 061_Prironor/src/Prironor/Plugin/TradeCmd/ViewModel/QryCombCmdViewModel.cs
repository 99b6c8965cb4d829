using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Input;
using CombCommandEditor;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Microsoft.Win32;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.TradeCmd;
using TradeCmdData = Prironor.DataModel.TradeCmd.TradeCmd;

namespace Prironor.Plugin.TradeCmd.ViewModel
{
    /// <summary>
    /// 组合指令查询：组合指令的列表，导出到文件和从文件导入后重新下单
    /// </summary>
    public class QryCombCmdViewModel : CombCmdListViewModel
    {
        public ObservableCollection<CombCmd> CombCmdInfoColl
        {
            get { return this.CmdColl; }
        }

        public ICommand ExportCommand
        {
            get { return new RelayCommand(this.OnExport); }
        }

        public ICommand ImportCommand
        {
            get { return new RelayCommand(this.OnImport); }
        }

        protected override bool Accepts(TradeCmdData cmd)
        {
            return cmd.StrategyKey == CmdBLL.StrategyKeyDefine.USER_COMBINATION_STRATEGY;
        }

        private void OnExport()
        {
            SaveFileDialog dialog = new SaveFileDialog { DefaultExt = ".cmd", Filter = "cmd file (*.cmd)|*.cmd", FileName = "CombCmd.cmd" };
            if (dialog.ShowDialog() == true)
            {
                string errMsg = "";
                if (Export(this.CombCmdInfoColl, dialog.FileName, ref errMsg))
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("Common_Text_ExportFileSuccessful"));
                }
                else
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("TradeCmd_Text_ExportFileFailed") + errMsg);
                }
            }
        }

        private void OnImport()
        {
            OpenFileDialog dialog = new OpenFileDialog { DefaultExt = ".cmd", Filter = "cmd file (*.cmd)|*.cmd" };
            if (dialog.ShowDialog() != true)
            {
                return;
            }
            string errMsg = "";
            List<CombCmd> cmds = Import(dialog.FileName, ref errMsg);
            if (cmds == null)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("TradeCmd_Text_ImportFileFailed") + errMsg);
                return;
            }
            // 选中要重新下单的指令，确认后按组合下单
            CombCmdView view = new CombCmdView();
            view.DataContext = new CombCmdViewModel(cmds, view.Close);
            view.Owner = PBoxContext.MainWindow;
            view.ShowDialog();
        }

        /// <summary>
        /// 文件格式：文件标识和版本，指令个数，各指令
        /// </summary>
        internal static bool Export(IEnumerable<CombCmd> cmds, string fileName, ref string errMsg)
        {
            List<CombCmd> list = new List<CombCmd>(cmds);
            try
            {
                using (BinaryWriter bw = new BinaryWriter(File.Create(fileName)))
                {
                    bw.Write(CombCmd.cmdFileVersionFlag + CombCmd.cmdFileVersion);
                    bw.Write(list.Count);
                    foreach (CombCmd cmd in list)
                    {
                        if (!cmd.WriteToFile(bw, ref errMsg))
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                errMsg = e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 读出文件中的指令；不是指令文件或读取出错时返回null
        /// </summary>
        internal static List<CombCmd> Import(string fileName, ref string errMsg)
        {
            List<CombCmd> cmds = new List<CombCmd>();
            try
            {
                using (BinaryReader br = new BinaryReader(File.OpenRead(fileName)))
                {
                    string head = br.ReadString();
                    if (!head.StartsWith(CombCmd.cmdFileVersionFlag))
                    {
                        errMsg = head;
                        return null;
                    }
                    string version = head.Substring(CombCmd.cmdFileVersionFlag.Length);
                    int count = br.ReadInt32();
                    for (int i = 0; i < count; i++)
                    {
                        CombCmd cmd = new CombCmd();
                        if (!cmd.ReadFromFile(br, version, ref errMsg))
                        {
                            return null;
                        }
                        cmds.Add(cmd);
                    }
                }
            }
            catch (Exception e)
            {
                errMsg = e.Message;
                return null;
            }
            return cmds;
        }
    }
}
