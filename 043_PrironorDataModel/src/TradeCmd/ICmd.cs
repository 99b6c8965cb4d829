/*
 * Holds one trade command as a bindable WPF view model, copied from a TradeCmd record. The
 * constructor and Update share the same field mapping. Both turn a null or empty EntrustCode or
 * StrategyInfo into "" and cast the numeric run and strategy states to their enums. Apart from
 * StrategyKey, which never notifies, and HasStatusView, which always does, each setter raises a
 * change notification only when the new value differs. So calling Update again with an unchanged
 * record notifies nothing. Subclasses can override StatusView to supply a status control and
 * Update to map extra fields.
 */
using System;

using HSUCF.WPF.Core;
using System.Windows.Controls;
using System.Windows;

namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// Abstract, so each concrete command derives from it. It gets RaisePropertyChanged from
    /// ObservableObject, and most properties pass their own name as a string literal, so renaming a
    /// property means renaming that literal too.
    /// </summary>
    public abstract class ICmd : ObservableObject
    {
        #region binding参数

        /// <summary>
        /// Filled from TradeCmd.CmdId by both the constructor and Update.
        /// </summary>
        string cmd_id;
        /// <summary>
        /// 指令号
        /// </summary>
        public string CmdId
        {
            get { return cmd_id; }
            set
            {
                if (cmd_id != value) {
                    cmd_id = value;
                    RaisePropertyChanged("CmdId");
                }
            }
        }


        /// <summary>
        /// Backs StrategyName. Neither the constructor nor Update assigns it, so it stays null
        /// until something sets StrategyName.
        /// </summary>
        string view_title;
        /// <summary>
        /// 界面标头
        /// </summary>
        public string StrategyName
        {
            get { return view_title; }
            set
            {
                if (view_title != value)
                {
                    view_title = value;
                    RaisePropertyChanged("StrategyName");
                }
            }
        }

        /// <summary>
        /// Holds the cast of the numeric TradeCmd.RunStatus. The cast does not check that the
        /// number is a defined CmdRunStatus member, so an unknown code is kept as it is.
        /// </summary>
        CmdRunStatus run_status;
        /// <summary>
        /// 运行状态
        /// </summary>
        public CmdRunStatus RunStatus
        {
            get { return run_status; }
            set
            {
                if (run_status != value)
                {
                    run_status = value;
                    RaisePropertyChanged("RunStatus");
                }
            }
        }
        StrategyStatus strategy_status;
        /// <summary>
        /// 策略下单状态
        /// </summary>
        public StrategyStatus StrategyStatus
        {
            get { return strategy_status; }
            set
            {
                if (strategy_status != value)
                {
                    strategy_status = value;
                    RaisePropertyChanged("StrategyStatus");
                }
            }
        }
        /// <summary>
        /// Kept as a plain int, unlike RunStatus and StrategyStatus, and not filled from TradeCmd
        /// by the constructor or Update.
        /// </summary>
        int risk_status;
        /// <summary>
        /// 指令风控状态
        /// </summary>
        public int RiskStatus
        {
            get { return risk_status; }
            set
            {
                if (risk_status != value)
                {
                    risk_status = value;
                    RaisePropertyChanged("RiskStatus");
                }
            }
        }

        bool is_server_cmd;
        /// <summary>
        /// 是否服务端
        /// </summary>
        public bool IsServer
        {
            get { return is_server_cmd; }
            set
            {
                if (is_server_cmd != value)
                {
                    is_server_cmd = value;
                    RaisePropertyChanged("IsServer");
                }
            }
        }

        string message;
        /// <summary>
        /// 消息
        /// </summary>
        public string Message
        {
            get { return message; }
            set
            {
                if (message != value)
                {
                    message = value;
                    RaisePropertyChanged("Message");
                }
            }
        }
        /// <summary>
        /// OrderDate, OrderTime and UpdateTime are stored as ints taken from TradeCmd through
        /// explicit casts. This class does not interpret their encoding.
        /// </summary>
        int orderdate;
        public int OrderDate
        {
            get { return orderdate; }
            set
            {
                if (orderdate != value)
                {
                    orderdate = value;
                    RaisePropertyChanged("OrderDate");
                }
            }
        }
        int ordertime;
        public int OrderTime
        {
            get { return ordertime; }
            set
            {
                if (ordertime != value)
                {
                    ordertime = value;
                    RaisePropertyChanged("OrderTime");
                }
            }
        }
        int updatetime;
        public int UpdateTime
        {
            get { return updatetime; }
            set
            {
                if (updatetime != value)
                {
                    updatetime = value;
                    RaisePropertyChanged("UpdateTime");
                }
            }
        }
        string strategyinfo;
        /// <summary>
        /// 策略信息
        /// </summary>
        public string StrategyInfo
        {
            get { return strategyinfo; }
            set
            {
                if (strategyinfo != value)
                {
                    strategyinfo = value;
                    RaisePropertyChanged("StrategyInfo");
                }
            }
        }
        /// <summary>
        /// This setter has no equality check and raises no notification, so bindings to StrategyKey
        /// do not refresh when Update changes the key.
        /// </summary>
        string strategy_key;

        public string StrategyKey
        {
            get { return strategy_key; }
            set { strategy_key = value; }
        }

        string code;

        public string Code
        {
            get { return code; }
            set
            {
                if (code != value)
                {
                    code = value;
                    RaisePropertyChanged("Code");
                }
            }
        }

        /// <summary>
        /// OrderPrice and OrderVolume compare doubles with !=, so assigning NaN raises a
        /// notification every time, because NaN never equals itself. Neither the constructor nor
        /// Update sets them.
        /// </summary>
        double order_price;

        public double OrderPrice
        {
            get { return order_price; }
            set
            {
                if (order_price != value)
                {
                    order_price = value;
                    RaisePropertyChanged("OrderPrice");
                }
            }
        }

        double order_volume;

        public double OrderVolume
        {
            get { return order_volume; }
            set
            {
                if (order_volume != value)
                {
                    order_volume = value;
                    RaisePropertyChanged("OrderVolume");
                }
            }
        }

        string _tip;
        public string Tip
        {
            get { return _tip; }
            set
            {
                if (_tip != value)
                {
                    _tip = value;
                    RaisePropertyChanged("Tip");
                }
            }
        }

        #endregion

        #region Extend Attribute

        /// <summary>
        /// FundAccount and SpeculativeHedging start null and are not filled from TradeCmd.
        /// </summary>
        string _FundAccount = null;
        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount
        {
            get { return _FundAccount; }
            set
            {
                if (_FundAccount != value)
                {
                    _FundAccount = value;
                    RaisePropertyChanged("FundAccount");
                }
            }
        }

        string _SpeculativeHedging = null;
        /// <summary>
        /// 投机套保
        /// </summary>
        public string SpeculativeHedging
        {
            get { return _SpeculativeHedging; }
            set
            {
                if (_SpeculativeHedging != value)
                {
                    _SpeculativeHedging = value;
                    RaisePropertyChanged("SpeculativeHedging");
                }
            }
        }

        bool _HasStatusView;
        /// <summary>
        /// 是否指令存在状态界面
        /// </summary>
        public bool HasStatusView
        {
            get { return _HasStatusView; }
            // Raises the notification on every assignment, even when the value is unchanged, and
            // names the property through a lambda rather than a string.
            set {
            _HasStatusView = value;
            this.RaisePropertyChanged(() => this.HasStatusView);
        
}
        }





        /// <summary>
        /// Always null in the base class. A readonly field can only be assigned in a constructor or
        /// initializer, so a derived class can supply a control only by overriding StatusView.
        /// </summary>
        readonly UserControl _StatusView = null;
        /// <summary>
        /// 策略状态界面
        /// </summary>
        public virtual UserControl StatusView
        {
            get { return _StatusView; }
        }

        #endregion

        /// <summary>
        /// Copies the TradeCmd into the properties through their setters. No listener can be
        /// attached yet, so these notifications reach no one. Message is copied as it is and may be
        /// null. HasStatusView is set to false explicitly, which still raises its notification.
        /// </summary>
        public ICmd(TradeCmd tradeCmd)
        {
            this.CmdId = tradeCmd.CmdId;
            this.StrategyKey = tradeCmd.Key;
            this.Code = string.IsNullOrEmpty(tradeCmd.EntrustCode) ? "" : tradeCmd.EntrustCode;
            this.RunStatus = (CmdRunStatus)tradeCmd.RunStatus;
            this.StrategyStatus = (StrategyStatus)tradeCmd.StrategyStatus;
            this.IsServer = tradeCmd.IsServer;
            this.Message = tradeCmd.Message;
            this.OrderDate = (int)tradeCmd.OrderDate;
            this.OrderTime = (int)tradeCmd.OrderTime;
            this.UpdateTime = (int)tradeCmd.UpdateTime;
            this.StrategyInfo = string.IsNullOrEmpty(tradeCmd.StrategyInfo) ? "" : tradeCmd.StrategyInfo;
            this.HasStatusView = false;
        }
        // 用于UI层指令更新
        public virtual void Update(TradeCmd tradeCmd)
        {
            // Reapplies the constructor's mapping except HasStatusView, which keeps its current
            // value. Because setters skip equal values, only fields that actually changed reach
            // the UI, apart from StrategyKey, which never notifies. FundAccount,
            // SpeculativeHedging, OrderPrice, OrderVolume, Tip and StrategyName are left
            // untouched.
            this.CmdId = tradeCmd.CmdId;
            this.StrategyKey = tradeCmd.Key;
            this.Code = string.IsNullOrEmpty(tradeCmd.EntrustCode) ? "" : tradeCmd.EntrustCode;
            this.RunStatus = (CmdRunStatus)tradeCmd.RunStatus;
            this.StrategyStatus = (StrategyStatus)tradeCmd.StrategyStatus;
            this.IsServer = tradeCmd.IsServer;
            this.Message = tradeCmd.Message;
            this.OrderDate = (int)tradeCmd.OrderDate;
            this.OrderTime = (int)tradeCmd.OrderTime;
            this.UpdateTime = (int)tradeCmd.UpdateTime;
            this.StrategyInfo = string.IsNullOrEmpty(tradeCmd.StrategyInfo) ? "" : tradeCmd.StrategyInfo;
        }
    }
}
