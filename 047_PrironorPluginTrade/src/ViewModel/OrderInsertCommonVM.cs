/*
 * Backs a shared order-entry screen. When the contract changes, it rebuilds the list of order
 * commands for that contract's exchange and product type. When the entrust command runs, it packs
 * the selected contract, command, price, amount and account into one request, checks it, may ask
 * for confirmation, logs it and sends it. The dictater-info subscription is added on load and
 * removed on unload. In teller mode each fund-account change sends a query, and the reply fills
 * the telephone and authorization code. Entrust replies are matched to the request by requestId
 * before anything is logged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Common.Config;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Converters;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.DataModel.Request;
using Prironor.Plugin.Trade.Model;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 监共用下单viewmodel
    /// </summary>
    public class OrderInsertCommonVM : OrderInsertBaseVM
    {
        private readonly Dictionary<string, Dictionary<string, string[]>> _commandMap = new Dictionary<string, Dictionary<string, string[]>>(); //< 指令与电子量价对应表

        private readonly Dictionary<OrderCommand, CommonInfo<OrderCommand>> _dictOrderComand =
            new Dictionary<OrderCommand, CommonInfo<OrderCommand>>();

        /// <summary>
        /// Sets up the command list and the volume-condition choices before any contract is
        /// selected. AuthCodeVisible is fixed here from the teller-mode flag, and it later decides
        /// whether fundAccountChanged queries authorization data at all.
        /// </summary>
        public OrderInsertCommonVM()
        {
            OrderCommands = new ObservableCollection<OrderCommandInfo>();
            MinBusinessAmount = 0;
            InitVolumeCondition();
            InitTimeCondition();
            IsSupportCloseToday = true;
            TelPhone = string.Empty;
            AuthCodeVisible = UserLoginMgr.GetInstance().TellerMode ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Runs the default constructor first, so only the close-today support flag differs from a
        /// default instance.
        /// </summary>
        public OrderInsertCommonVM(bool supportCloseToday) : this()
        {
            IsSupportCloseToday = supportCloseToday;
        }

        /// <summary>
        /// Empties the AllCode collection when it exists; when AllCode is null nothing happens.
        /// </summary>
        public void Dispose()
        {
            if (AllCode != null)
                AllCode.Clear();
        }

        #region

        public RspQryHQSnapshot SecondCode
        {
            get { return GetValue(() => SecondCode); }
            set
            {
                SetValue(() => SecondCode, value);

            }
        }

        public ObservableCollection<OrderCommandInfo> OrderCommands
        {
            get { return GetValue(() => OrderCommands); }
            set { SetValue(() => OrderCommands, value); }
        }

        /// <summary>
        /// The selected command supplies the request fields Kind, EntrustProp and both conditions.
        /// Its Need* flags decide which values appear in the confirmation text and in the log line.
        /// </summary>
        public OrderCommandInfo SelectedOrderCommand
        {
            get { return GetValue(() => SelectedOrderCommand); }
            set { SetValue(() => SelectedOrderCommand, value); }
        }

        public ObservableCollection<CommonInfo<VolumeCondition>> VolumeConditions
        {
            get { return GetValue(() => VolumeConditions); }
            set { SetValue(() => VolumeConditions, value); }
        }

        public ObservableCollection<CommonInfo<TimeCondition>> TimeConditions
        {
            get { return GetValue(() => TimeConditions); }
            set { SetValue(() => TimeConditions, value); }
        }
        
        public ObservableCollection<CommonInfo<WeaveType>> WeaveTypes
        {
            get { return GetValue(() => WeaveTypes); }
            set { SetValue(() => WeaveTypes, value); }
        }

        public CommonInfo<WeaveType> SelectedWeaveType
        {
            get { return GetValue(() => SelectedWeaveType); }
            set { SetValue(() => SelectedWeaveType, value); }
        }

        public string AuthorizationCode
        {
            get { return GetValue(() => AuthorizationCode); }
            set { SetValue(() => AuthorizationCode, value); }
        }

        public string TelPhone
        {
            get { return GetValue(() => TelPhone); }
            set { SetValue(() => TelPhone, value); }
        }

        public Visibility AuthCodeVisible
        {
            get { return GetValue(() => AuthCodeVisible); }
            set { SetValue(() => AuthCodeVisible, value); }
        }

        public ICommand EntrustCommand
        {
            get
            {
                // A new command object is built on every read of this property, and the lambda
                // reads the current property values at the moment it runs, not when the command
                // was fetched.
                return new RelayCommand(() =>
                                                {
                                                    // Every null-conditional in this initializer yields
                                                    // null when nothing is selected. The two (char)
                                                    // casts of SelectedOrderCommand?.VolCondition and
                                                    // ?.TimeCondition throw when SelectedOrderCommand is
                                                    // null, so an order without a selected command is
                                                    // refused first.
                                                    if (SelectedOrderCommand == null)
                                                    {
                                                        NLogger.LogBusiError("请选择指令");
                                                        return;
                                                    }
                                                    // requestId comes from the base view model and is
                                                    // the value onRspEntrustRecv matches replies
                                                    // against.
                                                    var reqEntrust = new ReqEntrustField
                                                    {
                                                        RequestID = requestId,
                                                        ExchangeType = SelectedCode?.ExchangeType,
                                                        EntrustCode = SelectedCode?.Code,
                                                        EntrustBs = EntrustBs,
                                                        EntrustKp = EntrustKp,
                                                        EntrustPrice = EntrustPrice,
                                                        EntrustAmount = EntrustAmount,
                                                        Hedge = HedgeType,
                                                        OrderCommandExt = SelectedOrderCommand?.Kind,
                                                        EntrustProp = SelectedOrderCommand?.EntrustProp,
                                                        Volume_condition = (char)SelectedOrderCommand?.VolCondition,
                                                        Time_condition = (char)SelectedOrderCommand?.TimeCondition,
                                                        SpringPrice = SpringPrice,
                                                        Fex_min_volume = MinBusinessAmount,
                                                        ProdAccount = SelectedProd?.ProdAccount,
                                                        CombiNo = SelectedStrategy?.CombiNo,
                                                        TelePhone = this.TelPhone
                                                    };
                                                    if (IsComboShift && ShiftVisibility == Visibility.Visible)  //支持移仓并且显示的情况下，才传6
                                                        reqEntrust.Weave_type = '6';
                                                    // All validation happens in realEntrust, so the
                                                    // request built here can still carry an empty
                                                    // contract code.
                                                    realEntrust(reqEntrust);
                                                });
            }
        }

        public ICommand PriceEnableChangedCommand
        {
            get { return new RelayCommand(() => { }); }
        }

        #endregion

        #region override

        protected override void loaded()
        {
            // Removing the handler before adding it keeps exactly one subscription when the view
            // is loaded more than once, so each reply is handled once.
            ClientService.GetInstance().RspDictaterInfoNotify -= RspDictaterInfoNotify;
            ClientService.GetInstance().RspDictaterInfoNotify += RspDictaterInfoNotify;
            // Runs the account logic for the user already bound, so the authorization fields are
            // fetched on first load and not only after a later account switch.
            fundAccountChanged(BindUserBase);
        }

        protected override void unLoaded()
        {
            ClientService.GetInstance().RspDictaterInfoNotify -= RspDictaterInfoNotify;
        }
        
        protected override void contractChanged()
        {
            base.contractChanged();
            // The base contract handling runs first. The command list is then rebuilt for the new
            // code, and a null code leaves the list empty.
            loadOrderCommands(SelectedCode);
        }

        protected override void fundAccountChanged(UserBase user)
        {
            if (user == null)
                return;

            // Runs only in teller mode. The fields are cleared before the query so values from the
            // previous account never show while the reply is pending; the reply is applied by
            // RspDictaterInfoNotify.
            if (AuthCodeVisible == Visibility.Visible)
            {
                AuthorizationCode = string.Empty;
                TelPhone = string.Empty;

                // A non-zero return is treated as a failure and is only logged, so the cleared
                // fields stay empty.
                if (ClientService.GetInstance().ReqQryDictaterInfo(
                            new ReqDictaterInfo() {FundAccount = user.AccountID}, user) != 0)
                    NLogger.LogBusiError("操作出错");
            }
        }

        protected override void onRspEntrustRecv(RspEntrust rspEntrust)
        {
            // A null reply is ignored, and so is a reply carrying another requestId, since it
            // belongs to another request.
            if (rspEntrust == null || rspEntrust.RequestID != requestId)
                return;

            // Both branches name the arbitrage code when one is present and fall back to the
            // single contract code otherwise. Success reports the entrust number; failure plays a
            // sound and reports the error text.
            if (rspEntrust.ErrorNo == 0)
                NLogger.LogBusiInfo(string.Format("{0} 成功！{1}[{2}]{3}：{4}",
                                                  ResourceUtility.LoadString("sEntrust"), ResourceUtility.LoadString("sCmd"), 
                                                  string.IsNullOrWhiteSpace(rspEntrust.ArbitCode) ? rspEntrust.EntrustCode : rspEntrust.ArbitCode,
                                                  ResourceUtility.LoadString("sEntrustNo"),
                                                  rspEntrust.EntrustNo));
            else
            {
                SoundUtility.GetInstance().PlayEntrustFailed();
                NLogger.LogBusiError(string.Format("{0} 失败！{1}[{2}]{3}：{4}", ResourceUtility.LoadString("sEntrust"),
                                                   ResourceUtility.LoadString("sCmd"),  
                                                   string.IsNullOrWhiteSpace(rspEntrust.ArbitCode) ? rspEntrust.EntrustCode : rspEntrust.ArbitCode,
                                                   ResourceUtility.LoadString("sInfo"),
                                                   rspEntrust.ErrorInfo));
            }
        }

        #endregion

        #region event handler

        private void RspDictaterInfoNotify(RspDictaterInfo c)
        {
            if (BindUserBase == null || c == null)
                return;

            // An error is logged, but the fields below are still copied when the account matches,
            // so a failed reply overwrites them with whatever it carries.
            if (c.ErrorNo != 0)
                NLogger.LogBusiError(c.ErrorInfo);

            // A reply for an account other than the one currently bound is dropped, for example
            // after a fast account switch.
            if (BindUserBase.AccountID == c.FundAccount)
            {
                TelPhone = c.Telephone;
                AuthorizationCode = c.AuthCode;
            }
        }

        #endregion
        
        #region private fun

        private void InitTimeCondition()
        {
        }

        /// <summary>
        /// 加载组合指令
        /// </summary>
        /// <param name="code"></param>
        private void loadOrderCommands(RspQryHQSnapshot code)
        {
            // The previous selection is kept before Clear so that the same command kind can be
            // selected again after the rebuild.
            var lastCommand = SelectedOrderCommand;

            OrderCommands.Clear();

            if (code == null)
                return;

            // Each extension listed for the exchange and product type is parsed, and entries that
            // parse to null are skipped. The tuple's BS and KP parts are passed to
            // OrderCommandInfo in the order BS then KP, the reverse of the tuple order.
            foreach (OrderCommandExt orderCommandExt in OrderCommandExtTable.GetOrderCommandExt(code.ExchangeType, (ProductType)code.ProductType))
            {
                //解析：tuple<指令， KP， BS， VolumeCondition， TimeCondition>
                var tuple = OrderCommandExtTable.ParseOrderCommandExt(orderCommandExt);
                if (tuple != null)
                    OrderCommands.Add(new OrderCommandInfo(orderCommandExt, tuple.Item3, tuple.Item2, tuple.Item4, tuple.Item5)); 
            }

            // If the old command kind also exists for the new contract, it stays selected.
            // Otherwise, or when nothing was selected, the first command is chosen. An empty list
            // gives a null selection.
            if (lastCommand == null)
            {
                SelectedOrderCommand = OrderCommands.FirstOrDefault();
            }
            else
            {
                var selectCommand = OrderCommands.FirstOrDefault(x => x.Kind == lastCommand.Kind);
                //如果相同的组合指令存在则还是选择相同的指令，如果相同的组合指令不存在则选择第一个
                if (selectCommand != null)
                    SelectedOrderCommand = selectCommand;
                else
                    SelectedOrderCommand = OrderCommands.FirstOrDefault();
            }
        }

        /// <summary>
        /// The three entries keep this order in the bound list, and their display names come from
        /// the data dictionary.
        /// </summary>
        private void InitVolumeCondition()
        {
            VolumeConditions = new ObservableCollection<CommonInfo<VolumeCondition>>() {};
            VolumeConditions.Add(getCondition(VolumeCondition.Any));
            VolumeConditions.Add(getCondition(VolumeCondition.All));
            VolumeConditions.Add(getCondition(VolumeCondition.Min));

        }

        /// <summary>
        /// The enum value cast to char is the key looked up in the volume-condition dictionary. It
        /// is the same char form that the request carries in Volume_condition.
        /// </summary>
        private CommonInfo<VolumeCondition> getCondition(VolumeCondition v)
        {
            return new CommonInfo<VolumeCondition>
            {
                Key = v,
                Name = DataDictionary.GetInstance().GetDisp(DataDictionary.DictNoVolumeCondition, (char)v)
            };
        }

        /// <summary>
        /// The checks run in a fixed order, and each failure returns before anything is sent: empty
        /// code, missing account, then the two minimum-volume rules. Only after that come the
        /// optional confirmation, the log line and the send.
        /// </summary>
        private void realEntrust(ReqEntrustField p)
        {
            if (string.IsNullOrEmpty(p.EntrustCode))
            {
                NLogger.LogBusiError("委托合约为空");
                return;
            }

            if (BindUserBase == null)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("请选择帐户"), ResourceUtility.LoadString("提示"));
                return;
            }

            // Both minimum-volume rules apply only under the Min condition. For example, a minimum
            // of 0 is refused, a minimum of 3 with 2 lots is refused, and a minimum of 2 with 2
            // lots passes.
            if (p.Volume_condition == (char)VolumeCondition.Min && p.Fex_min_volume <= 0)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("请输入大于0的最小成交量"));
                return;
            }

            if (p.Volume_condition == (char)VolumeCondition.Min && p.Fex_min_volume > p.EntrustAmount)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("最小成交量必须小于或等于委托手数"));
                return;
            }

            if (ConfigManager.GetInstance().BizConfig.NewOrderPrompt)
            {
                // The code type decides below whether the open/close field is shown and whether
                // option warnings are gathered.
                var type = PublicDataService.GetInstance().GetCodeType(p.EntrustCode, p.ExchangeType);
                var bs = EntrustConverter.GetBs(p.EntrustBs) as string;
                var hedge = EntrustConverter.GetHedge(p.Hedge) as string;

                var content = ResourceUtility.LoadString("合约") + "：" + p.EntrustCode + "，" + ResourceUtility.LoadString("指令") + "：" + SelectedOrderCommand?.Name + "，" + ResourceUtility.LoadString("买卖") + "：" + bs + "，";
                if (SelectedOrderCommand.NeedEntrustPrice)
                    content += ResourceUtility.LoadString("价格") + "：" + p.EntrustPrice + "，";
                if (SelectedOrderCommand.NeedSpringPrice)
                    content += ResourceUtility.LoadString("触发价") + "：" + p.SpringPrice + "，";
                if (SelectedOrderCommand.NeedMinAmountParam)
                    content += ResourceUtility.LoadString("最小量") + "：" + p.Fex_min_volume + "，";
                // For option contracts the open/close part is left out and only the lot count is
                // shown.
                if (type != BusiType.BusiSopt)
                    content += ResourceUtility.LoadString("开平") + "：" + EntrustConverter.GetKp(p.EntrustKp) + "，" + ResourceUtility.LoadString("手数") + "：" + p.EntrustAmount + "，";
                else
                    content += ResourceUtility.LoadString("手数") + "：" + p.EntrustAmount + "，";
                content += ResourceUtility.LoadString("投机套保") + "：" + hedge + "，";
                var message = "";
                if (type == BusiType.BusiSopt)
                {
                    // For option contracts the latest quote feeds a separate warning text that is
                    // shown apart from the order summary.
                    var hq = PublicDataService.GetInstance().GetLastHQ(p.EntrustCode, p.ExchangeType);
                    
                    // The trade date is parsed as yyyyMMdd and moved seven calendar days on as a
                    // DateTime, so month and year ends roll over. It is then turned back into a
                    // yyyyMMdd integer, which compares with the quote's integer dates in date
                    // order.
                    var tradeDateTime =
                        DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);
                    var tradeDate = int.Parse(tradeDateTime.AddDays(7).ToString("yyyyMMdd"));

                    // The exercise end date is checked first. The exercise date is shown only when
                    // the end date is more than seven days away and the exercise date itself falls
                    // within that window.
                    if (hq.ExeEndDate <= tradeDate)
                        message += ResourceUtility.LoadString("行权截止日:") + hq.ExeEndDate + "，";
                    else if (hq.ExeDate <= tradeDate)
                        message += ResourceUtility.LoadString("行权日：") + hq.ExeDate + "，";

                    // Any status other than 'M' is shown as its raw character.
                    if (hq.OptionUpdatedStatus != 'M')
                        message += ResourceUtility.LoadString("期权最新状态：") + hq.OptionUpdatedStatus.ToString() + "，";

                    // When the status contains both '6' and '8', it gets the first resource
                    // string, because '6' is tested first.
                    if (hq.TradeStatus != null && (hq.TradeStatus.Contains("6") || hq.TradeStatus.Contains("8")))
                        message += ResourceUtility.LoadString("交易类型：") + (hq.TradeStatus.Contains("6") ? ResourceUtility.LoadString("集中竞价") : ResourceUtility.LoadString("连续竞价")) + "，";
                }
                var msg = new MTOrderConfirmDialog(Application.Current.FindResource("sOrder").ToString(), content, message);
                // Cancelling the dialog abandons the order. Unticking prompt-again turns the
                // setting off, so later orders skip the dialog entirely.
                if (!msg.ShowModal())
                    return;
                if (!msg.promptAgain)
                    ConfigManager.GetInstance().BizConfig.NewOrderPrompt = false;
            }

            // The log line is written for every order that passes the checks, whether or not a
            // dialog was shown. It adds the optional fields under the same Need* flags as the
            // dialog text.
            var logContent = string.Format("{0}，合约：{1}，指令：{2}，买卖：{3}，开平：{4}，投机套保：{5}",
                                            ResourceUtility.LoadString("报单"),
                                            p.EntrustCode, SelectedOrderCommand.Name, EntrustConverter.GetBs(p.EntrustBs),
                                            EntrustConverter.GetKp(p.EntrustKp),
                                            EntrustConverter.GetHedge(p.Hedge));
            if (SelectedOrderCommand.NeedEntrustPrice)
                logContent += string.Format(",{0}：{1}", ResourceUtility.LoadString("委托价格"), p.EntrustPrice.ToString());

            logContent += string.Format(",{0}：{1}", ResourceUtility.LoadString("委托手数"), p.EntrustAmount.ToString());

            if (SelectedOrderCommand.NeedSpringPrice)
                logContent += string.Format(",{0}：{1}", ResourceUtility.LoadString("触发价"), p.SpringPrice.ToString());
            if (SelectedOrderCommand.NeedMinAmountParam)
                logContent += string.Format(",{0}：{1}", ResourceUtility.LoadString("最小量"), p.Fex_min_volume.ToString());

            NLogger.LogBusiBasic(logContent);

            // The amount is reset to zero only when the send reports success and the reset setting
            // is on. On a failed send the entered amount is kept.
            if (ClientService.GetInstance().Entrust(p, BindUserBase, OrderRefSource.MTOrderRef))
                if (ConfigManager.GetInstance().BizConfig.ResetAmountAfterEntrustSucceed)
                    EntrustAmount = 0;
        }

        #endregion
    }
}
