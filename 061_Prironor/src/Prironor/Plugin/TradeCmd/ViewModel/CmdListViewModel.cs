using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using OrderSync;
using Prironor.Business.Cmd.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.TradeCmd;
using TradeCmdData = Prironor.DataModel.TradeCmd.TradeCmd;

namespace Prironor.Plugin.TradeCmd.ViewModel
{
    /// <summary>
    /// 指令列表：收下本地和服务器指令框架报来的指令，随状态回报更新，按全部、运行中、已结束显示
    /// </summary>
    public abstract class CmdListViewModel<T> : ViewModelBase where T : class
    {
        /// <summary>
        /// 收到的所有指令，按收到的先后
        /// </summary>
        private readonly List<T> allCmds = new List<T>();

        /// <summary>
        /// 回报可能来自通信线程，列表在建立视图模型的界面线程上更新
        /// </summary>
        private readonly SynchronizationContext uiContext = SynchronizationContext.Current;

        private string filter = "All";

        protected CmdListViewModel()
        {
            this.CmdColl = new ObservableCollection<T>();
            CMDService.GetInstance().OnRspQryCmdNotify += this.OnCmd;
            CMDService.GetInstance().RspCreateTradeCmdNotify += (cmd, requestId, isLast) => this.OnCmd(cmd);
            CMDService.GetInstance().RspCmdRunStautsNotify += (cmd, errorNo, message) => this.OnCmd(cmd);
            CMDService.GetInstance().QryTradeCmdList(TradeCmdFrameType.Local, "", "", 1000);
            CMDService.GetInstance().QryTradeCmdList(TradeCmdFrameType.Server, "", "", 1000);
        }

        /// <summary>
        /// 当前显示的指令
        /// </summary>
        public ObservableCollection<T> CmdColl { get; private set; }

        /// <summary>
        /// 显示范围：All 全部，Running 未结束，Final 已结束
        /// </summary>
        public ICommand FilterCommand
        {
            get { return new RelayCommand<object>(obj => this.SetFilter(obj as string)); }
        }

        public ICommand WithdrawAllCommand
        {
            get { return new RelayCommand(this.OnWithdrawAll); }
        }

        /// <summary>
        /// 打开指令的委托和成交
        /// </summary>
        public ICommand ShowEntrustsCommand
        {
            get { return new RelayCommand<object>(this.OnShowEntrusts); }
        }

        protected abstract bool Accepts(TradeCmdData cmd);

        protected abstract T Convert(TradeCmdData cmd);

        protected abstract void Update(T row, TradeCmdData cmd);

        protected abstract string GetCmdId(T row);

        protected abstract bool GetIsServer(T row);

        protected abstract CmdRunStatus GetRunStatus(T row);

        private void OnCmd(TradeCmdData cmd)
        {
            if (cmd == null || cmd.ErrorNo != 0 || !this.Accepts(cmd))
            {
                return;
            }
            this.OnUiThread(() =>
            {
                T row = this.allCmds.FirstOrDefault(r => this.GetCmdId(r) == cmd.CmdId);
                if (row == null)
                {
                    row = this.Convert(cmd);
                    this.allCmds.Add(row);
                }
                else
                {
                    this.Update(row, cmd);
                }
                this.Show(row);
            });
        }

        private void OnUiThread(Action action)
        {
            if (this.uiContext == null || this.uiContext == SynchronizationContext.Current)
            {
                action();
            }
            else
            {
                this.uiContext.Post(state => action(), null);
            }
        }

        private bool Matches(T row)
        {
            bool final = this.GetRunStatus(row) == CmdRunStatus.Stoped;
            return this.filter == "Running" ? !final : this.filter == "Final" ? final : true;
        }

        /// <summary>
        /// 按显示范围加入或移出当前列表
        /// </summary>
        private void Show(T row)
        {
            bool shown = this.CmdColl.Contains(row);
            bool wanted = this.Matches(row);
            if (wanted && !shown)
            {
                this.CmdColl.Add(row);
            }
            else if (!wanted && shown)
            {
                this.CmdColl.Remove(row);
            }
        }

        internal void SetFilter(string kind)
        {
            this.filter = string.IsNullOrEmpty(kind) ? "All" : kind;
            this.CmdColl.Clear();
            foreach (T row in this.allCmds)
            {
                this.Show(row);
            }
        }

        private void OnWithdrawAll()
        {
            if (!this.CmdColl.Any(r => this.GetRunStatus(r) != CmdRunStatus.Stoped))
            {
                HsMessageBox.Show(ResourceUtility.LoadString("TradeCmd_Text_NoRunningCmd"));
                return;
            }
            if (HsMessageBox.Show(ResourceUtility.LoadString("TradeCmd_Text_WithdrawAllConfirm"), ResourceUtility.LoadString("TradeCmd_Title_Hint"),
                MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
            {
                this.WithdrawAll();
            }
        }

        /// <summary>
        /// 撤销列表中所有未结束的指令，返回发出的撤销个数
        /// </summary>
        internal int WithdrawAll()
        {
            int count = 0;
            foreach (T row in this.CmdColl.ToList())
            {
                if (this.GetRunStatus(row) != CmdRunStatus.Stoped)
                {
                    TradeCmdFrameType type = this.GetIsServer(row) ? TradeCmdFrameType.Server : TradeCmdFrameType.Local;
                    if (CMDService.GetInstance().Withdraw(type, "", this.GetCmdId(row), 0) == 0)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        private void OnShowEntrusts(object obj)
        {
            T row = obj as T;
            if (row != null)
            {
                CmdEntrustView view = new CmdEntrustView(this.GetCmdId(row));
                view.Owner = Prironor.Common.Public.PBoxContext.MainWindow;
                view.Show();
            }
        }
    }
}
