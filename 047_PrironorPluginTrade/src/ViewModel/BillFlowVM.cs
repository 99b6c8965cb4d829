/*
 * Queries, shows, saves and confirms trading bill information for logged-in users through the
 * ClientService singleton, as a WPF view model. The constructor builds the currency and
 * summary-type choice lists and picks a default user. It then seeds the date range from that
 * user's LastDate, records the confirmed logged-in users, subscribes to three ClientService
 * notifications and sends a first query. Query and key responses are queued onto the UI dispatcher
 * before they touch bound properties or open windows. The monitoring center takes two steps: the
 * button sends a key request, and the key response opens MonitoriCenterView with the returned
 * values.
 */
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.Plugin.Trade.View;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Prironor.Business.Core;
using HSUCF.WPF.Core;
using Prironor.Common;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.Log;
using HSUCF.WPF.Controls;
using Microsoft.Win32;
using System.IO;
using Google.Protobuf.Collections;
using Prironor.Business.Core.Services.Interface;
using Prironor.DataModel.Rsponse;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Threading;

namespace Prironor.Plugin.Trade.ViewModel
{
   public class BillFlowVM: ValidationData
    {
        #region 成员变量
        /// <summary>
        /// 所有已登录并且勾选确认的用户的是否已经响应的标志位
        /// </summary>
        private ConcurrentDictionary<UserBase, int> responseUsers;
        /// <summary>
        /// Text form of the default user's LastDate. It stays null when no user is found, so the
        /// parse below fails and both range dates keep their default value.
        /// </summary>
        private string date;
        private string _companyID;
        /// <summary>
        /// The three key fields are written only by RspCFMMCTradingAccountKeyQryRecv on the
        /// dispatcher, right before they are passed to MonitoriCenterView.Init.
        /// </summary>
        private string _cfmmcKey;
        private string _cfmmcKeyNo;
        private DateTime beginDateTime;
        private DateTime endDateTime;
        private string billMsgInfo;
        private List<UserBase> userBaseList;
        private UserBase _defaultUserBase;
        private List<Money> _moneyList;
        private List<Inquiry> _typeList;
        private Money _defaultMoney;
        private Inquiry _defaultType;
        /// <summary>
        /// Called with true by BillConfirmatonHandler once the confirm requests have been sent.
        /// </summary>
        private Action<bool> _iCloseAction;
        private Visibility _monitorVisibility;


        #endregion



        #region 构造函数
        /// <summary>
        /// When filter is true, the default user is the first user with TabconfirmFlag set;
        /// otherwise it is simply the first user, and either way it may be null.
        /// </summary>
        public BillFlowVM(Action<bool> closeAction, bool filter = false)
        {

            this._iCloseAction = closeAction;
            MoneyList = new List<Money>();
            // No 0 and 1 are later sent as the strings "0" and "1" in ReqBillInfoQry.MoneyType.
            MoneyList.Add(new Money() { No = 0, Type = ResourceUtility.LoadString("抓取人民币账户流水") });
            MoneyList.Add(new Money() { No = 1, Type = ResourceUtility.LoadString("抓取外币账户流水") });

            TypeList = new List<Inquiry>();
            // These No values are chars, copied unchanged into ReqBillInfoQry.TotalType.
            TypeList.Add(new Inquiry() { No = '0', Type = ResourceUtility.LoadString("数据汇总类型") });
            TypeList.Add(new Inquiry() { No = '1', Type = ResourceUtility.LoadString("日期汇总类型") });
            TypeList.Add(new Inquiry() { No = '2', Type = ResourceUtility.LoadString("日期汇总类型带余额") });
            // ReqBillInfo reads DefaultType.No and DefaultMoney.No without null checks, so both
            // defaults must be set before the call at the end of this constructor.
            DefaultMoney = MoneyList.First();
            DefaultType = TypeList.First();
            BillMsgInfo = string.Empty;


            //获取用户
            UserBaseList = new List<UserBase>(ClientService.GetInstance().GetAllUsers());

            if (filter)
            {
                DefaultUserBase = UserBaseList.Where(user => user.TabconfirmFlag).FirstOrDefault();
            }
            else
            {
            DefaultUserBase = UserBaseList.FirstOrDefault();
            }
            DecideMonitorVisibility();
            if (DefaultUserBase != null)
            {
                date = DefaultUserBase.LastDate.ToString();
            }

            DateTime dateTime;
            // If date is null or not a yyyyMMdd string, both dates stay at DateTime.MinValue. The
            // first query then passes both checks and sends BeginDate = 1*10000 + 1*100 + 1 =
            // 10101.
            if (DateTime.TryParseExact(date, "yyyyMMdd",
                System.Globalization.CultureInfo.CurrentCulture,
                System.Globalization.DateTimeStyles.None, out dateTime))
            {
                BeginDateTime = dateTime;
                EndDateTime = dateTime;
            }


            // Snapshot taken once: users who log in later are not added. Only the keys are
            // iterated, by BillConfirmatonHandler. The local variable shadows the field, which is
            // why the field is reached through this.
            var responseUsers = ClientService.GetInstance().GetAllLoginUser().Where(x => x.TabconfirmFlag == true);
            this.responseUsers=new ConcurrentDictionary<UserBase, int>();
            foreach (UserBase userBase in responseUsers)
            {
                this.responseUsers.TryAdd(userBase, 0);
            }
            // Subscribing before ReqBillInfo means the response to the first query is already
            // handled.
            ClientService.GetInstance().RspStrBillInfoNotify += RspStrBillInfoQryRecv;
            ClientService.GetInstance().RspBillInfoConfirmNotify += RspBillInfoConfirmRecv;
            ClientService.GetInstance().RspCFMMCTradingAccountKeyQryNotify += RspCFMMCTradingAccountKeyQryRecv;
            ReqBillInfo();
        }
        #endregion

        #region 属性
        public DateTime BeginDateTime
        {
            get { return beginDateTime; }
            set
            {
                beginDateTime = value;
                NotifyPropertyChange("BeginDateTime");
            }
        }

        public DateTime EndDateTime
        {
            get { return endDateTime; }
            set
            {
                endDateTime = value;
                NotifyPropertyChange("EndDateTime");
            }
        }

        public string BillMsgInfo
        {
            get { return billMsgInfo; }
            set
            {
                billMsgInfo = value;
                NotifyPropertyChange("BillMsgInfo");
            }
        }

        public List<UserBase> UserBaseList
        {
            get => userBaseList;
            set
            {
                userBaseList = value;
                NotifyPropertyChange("UserBaseList");
            }
        }

        public UserBase DefaultUserBase
        {
            get => _defaultUserBase;
            set
            {
                _defaultUserBase = value;
                NotifyPropertyChange("DefaultUserBase");
            }
        }

        public List<Money> MoneyList
        {
            get => _moneyList;
            set
            {
                _moneyList = value;
                NotifyPropertyChange("MoneyList");
            }
        }

        public List<Inquiry> TypeList
        {
            get => _typeList;
            set
            {
                _typeList = value;
                NotifyPropertyChange("TypeList");
            }
        }

        public Money DefaultMoney
        {
            get => _defaultMoney;
            set
            {
                _defaultMoney = value;
                NotifyPropertyChange("DefaultMoney");
            }
        }

        public Inquiry DefaultType
        {
            get => _defaultType;
            set
            {
                _defaultType = value;
                NotifyPropertyChange("DefaultType");
            }
        }

        /// <summary>
        /// Raises a change only when the value actually differs.
        /// </summary>
        public Visibility MonitorVisibility
        {
            get => _monitorVisibility;
            set
            {
                if (_monitorVisibility != value)
                {
                    _monitorVisibility = value;
                    NotifyPropertyChange("MonitorVisibility");
                }
            }
        }

        #endregion

        

        #region 事件定义

        /// <summary>
        /// Each get returns a new RelayCommand bound to the handler.
        /// </summary>
        public ICommand BillInfoLoadedCommand => new RelayCommand(BillInfoLoadedHandler);

        /// <summary>
        /// 确认按钮事件
        /// </summary>
        public ICommand SechBillCommand => new RelayCommand(SechBillHandler);


        /// <summary>
        /// 保存按钮事件
        /// </summary>
        public ICommand SaveBillCommand => new RelayCommand(SaveBillHandler);

        /// <summary>
        /// 监控中心按钮事件
        /// </summary>
        public ICommand MnitoringCenterCommand => new RelayCommand(MonitoringCenterHandler);

        /// <summary>
        /// 账单确认按钮事件
        /// </summary>
        public ICommand BillConfirmatonCommand => new RelayCommand<object>(BillConfirmatonHandler);

        public ICommand UserChangedCommand => new RelayCommand<object>(UserChangedHandler);
        #endregion

        #region 方法定义
        /// <summary>
        /// The monitoring-center button is shown only when the default user's BusiType is BusiFutu;
        /// a null user hides it.
        /// </summary>
        private void DecideMonitorVisibility()
        {
            if (DefaultUserBase != null && DefaultUserBase.BusiType == BusiType.BusiFutu)
            {
                MonitorVisibility = Visibility.Visible;
            }
            else
            {
                MonitorVisibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Validates the range, works out the latest allowed end date and sends the query for the
        /// default user. Either failed check shows a message and sends nothing.
        /// </summary>
        public void ReqBillInfo()
        {
            if (BeginDateTime > EndDateTime)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("抱歉起始时间不能大于结束时间！"));
                return;
            }
            var data = new ReqBillInfoQry();
            data.TotalType = DefaultType.No;
            data.MoneyType = DefaultMoney.No.ToString();
            var now = DateTime.Now;
            // Year*10000 + Month*100 + Day builds a yyyyMMdd integer whose numeric order matches
            // calendar order, so it can be compared with InitDate.
            int dateMax = now.Year * 10000 + now.Month * 100+
                    now.Day;
            int temp = dateMax;
            if (DefaultUserBase != null)
            {
                temp = DefaultUserBase.InitDate;
            }

            // The limit is the later of today and the user's InitDate, so an InitDate ahead of the
            // local clock is still allowed as an end date.
            dateMax = dateMax > temp ? dateMax:temp;

            DateTime dateTime;
            if (!DateTime.TryParseExact(dateMax.ToString(), "yyyyMMdd",
                System.Globalization.CultureInfo.CurrentCulture,
                System.Globalization.DateTimeStyles.None, out dateTime))
            {
                // Falls back to the current time when the chosen integer is not a valid yyyyMMdd
                // value.
                dateTime = DateTime.Now;
            }
            if (EndDateTime > dateTime)
            {
                HSUCF.WPF.Controls.HsMessageBox.Show(PBoxContext.MainWindow, "抱歉结束时间不能大于系统日期", ResourceUtility.LoadString("错误"), MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None,true);
                return;
            }
            // Converted into the same yyyyMMdd integer form used for the limit above.
            data.BeginDate = BeginDateTime.Year * 10000 + BeginDateTime.Month * 100 + BeginDateTime.Day;
            data.EndDate = EndDateTime.Year * 10000 + EndDateTime.Month * 100 + EndDateTime.Day;
            // Waiting text; it is replaced when RspStrBillInfoQryRecv receives the bill text.
            BillMsgInfo = ResourceUtility.LoadString("查询中，请耐心等待...") + "\n";
            // DefaultUserBase is passed as is and may be null when no user matched.
            ClientService.GetInstance().ReqBillInfoQry(data, DefaultUserBase);
        }

        /// <summary>
        /// Takes the bill text from the service and updates BillMsgInfo through the dispatcher. A
        /// null value is ignored.
        /// </summary>
        public void RspStrBillInfoQryRecv(string value)
        {
            
            if (value == null)
            {
                return;
            }

            // Matches text with "TradeBilling Dir:" plus digits, then "Overall File Path:" plus a
            // path, a backslash, digits, any one character and "Yes". The unescaped dot matches
            // any character.
            var regexStr = @"TradeBilling Dir:(\d+), Overall File Path:(.+)\\(\d+).Yes";
            var groups = System.Text.RegularExpressions.Regex.Match(value,regexStr).Groups;
            // On a match the text is shown in an error box instead of the bill area, and
            // BillMsgInfo is emptied.
            if (groups[0].Success)
            {
                // The outer dispatcher call only queues the inner one, so the box appears on a
                // later dispatcher pass.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate()
                  {
                      System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(delegate()
                      {
                          HSUCF.WPF.Controls.HsMessageBox.Show(PBoxContext.MainWindow, value,ResourceUtility.LoadString("错误"),MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, true);

                          BillMsgInfo = "";
                      }));
                  }));
                return;
            }

            System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate()
            {
                BillMsgInfo = value;
            }));
        }

        /// <summary>
        /// Logs the result of one user's confirm request and changes no state. BillFlag '1' is
        /// logged as a modification; any other flag is logged as a settlement.
        /// </summary>
        public void RspBillInfoConfirmRecv(RspBillInfoConfirm value, UserBase user)
        {
            var s = ResourceUtility.LoadString("账单确认")+"：:";
            if (value.ErrorNo != 0)
            {
                s += ResourceUtility.LoadString("失败！")+": objectOnServer" + value.ErrorNo + "错误:" + value.ErrorInfo;
            }
            else
            {
                s += value.BillFlag == '1' ? ResourceUtility.LoadString("确认修改！") : ResourceUtility.LoadString("确认结算！");
            }
            NLogger.LogBusiInfo(s,"");
        }

        /// <summary>
        /// Handles the key reply for the monitoring center. A null reply or a nonzero ErrorNo stops
        /// here, and the error case is only logged.
        /// </summary>
        public void RspCFMMCTradingAccountKeyQryRecv(RspCFMMCTradingAccountKeyQry value)
        {
            if (value == null)
            {
                return;
            }

            if (value.ErrorNo != 0)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("获取交易编码错误")+":" + value.ErrorNo + "错误:" + value.ErrorInfo, "");
                return;
            }

             System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate()
             {
                 _companyID = value.CompanyId;
                 _cfmmcKey = value.CfmmcKey;
                 _cfmmcKeyNo = value.CfmmcKeyNo.ToString();

                 // DefaultUserBase is read when the reply arrives, so the account of whichever
                 // user is selected at that moment is used.
                 var objectOnServerID = DefaultUserBase.AccountID;
                MonitoriCenterView monitoriCenter = new MonitoriCenterView();
                monitoriCenter.Show();
                 // Init is called after Show, with the key values stored just above.
                 monitoriCenter.Init(objectOnServerID, _cfmmcKey, _cfmmcKeyNo, _companyID);
            }));
            

        }



        #endregion
        #region 界面事件

        private void BillInfoLoadedHandler()
        {
            ReqBillInfo();
        }

        /// <summary>
        /// 单击查询事件
        /// </summary>
        private void SechBillHandler()
        {
            ReqBillInfo();
        }

        /// <summary>
        /// 单击保存事件
        /// </summary>
        private void SaveBillHandler()
        {
            // Writes the current BillMsgInfo text, including any waiting text, to a .txt file the
            // user picks.
            var dialog = new SaveFileDialog();
            dialog.RestoreDirectory = true;
            dialog.Filter = "text files (*.txt)|*.txt";

            // The loaded resource is used as a format string with the begin and end dates in
            // yyyyMMdd as its arguments, and ".txt" is appended to the result.
            var s = string.Format(string.Format(ResourceUtility.LoadString("账单数据.txt"), BeginDateTime.ToString("yyyyMMdd"), EndDateTime.ToString("yyyyMMdd")));
            dialog.FileName = s+".txt";
            
            if (dialog.ShowDialog()==true)
            {
                dialog.FileName.ToString();

                // FileMode.Create replaces an existing file of the same name.
                FileStream fs = new FileStream(dialog.FileName, FileMode.Create);
                StreamWriter sw = new StreamWriter(fs);
                sw.Write(BillMsgInfo);
                //开始写入
                sw.Flush();
                //关闭流
                sw.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// 单击监控中心事件
        /// </summary>
        private void MonitoringCenterHandler()
        {
            // Any non-null result from GetOprUsers is treated as key generation still in progress,
            // and no key request is sent.
            var monitoringCenterKeyResult = ClientService.GetInstance().GetOprUsers();
            if (monitoringCenterKeyResult != null)
            {
                HSUCF.WPF.Controls.HsMessageBox.Show(ResourceUtility.LoadString("监控中心正在生成密钥，请稍后重试!"));
                return;
            }

            var req = new ReqCFMMCTradingAccountKeyQry {};
            ClientService.GetInstance().ReqCFMMCTradingAccountKey(req,DefaultUserBase);
            
        }

        /// <summary>
        /// 单击账单确认事件
        /// </summary>
        private void BillConfirmatonHandler(object param)
        {
            // Sends one empty ReqBillInfoConfirm per user recorded in the constructor. The close
            // action follows at once, without waiting for RspBillInfoConfirmRecv.
            foreach (var user in responseUsers)
            {
                ClientService.GetInstance().ReqBillInfoConfirm(new ReqBillInfoConfirm(), user.Key);
            }
            _iCloseAction?.Invoke(true);
        }

        /// <summary>
        /// 登录账号对应内容变更
        /// </summary>
        private void UserChangedHandler(object param)
        {
            // The parameter is only checked for null; the visibility comes from DefaultUserBase as
            // it stands when the command runs.
            if (param==null)
            {
                return;
            }
            DecideMonitorVisibility();
        }
        #endregion
    }

    /// <summary>
    /// One currency choice: No is the code sent in the query, and Type is the display text loaded
    /// from resources.
    /// </summary>
    public class Money
    {
        public int No { get; set; }
        public string Type { get; set; }
    }
    
}
