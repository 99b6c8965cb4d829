/*
 * Holds an existing order together with the new price or amount the user chose for it, and sends
 * that change to the trading service. Either constructor copies the order's fields through
 * SetOrderInfo and subscribes the instance to the entrust reply, withdraw reply and order push
 * events of ClientService. Change picks one of three paths. An order with a known command id gets
 * a command-leg price change, and an overseas order gets a direct change request. Any other order
 * is withdrawn and its change is queued in EntrustList. NtfEntrustRsp turns that queued record
 * into a new order once the old order reaches one of the listed statuses, while a DispatcherTimer
 * drops records that wait too long.
 */
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Linq;
using Prironor.Common.Utilities;
using HSUCF.WPF.Core;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 改单进度条显示VM (发送改单和改价 后返回结果前显示)
    /// </summary>
    public class PriceChangeModel
    {
        /// <summary>
        /// Started by a successful withdraw in NormalChange and stopped by TimeTick once
        /// EntrustList is empty.
        /// </summary>
        private DispatcherTimer _tickKTimer;
        /// <summary>
        /// Set by each constructor to the new instance; GetInstance returns whichever instance was
        /// built last.
        /// </summary>
        private static PriceChangeModel _instance = null;
        private readonly String _logNameM;
        private readonly String _logNameCN;
        /// <summary>
        /// Log prefix chosen by the last SetOrderInfo overload that ran: the window tag for a price
        /// change, the amount tag for an amount change.
        /// </summary>
        private String _loggerNameAll;
        /// <summary>
        /// The order as received, kept unchanged so OnOkActionExecute can compare the edited price
        /// and amount against it.
        /// </summary>
        private RspQryOrder _mSelectOrder;
        /// <summary>
        /// Request id put on the requests this model sends; RspEntrustRecv and RspWithdrawRecv
        /// match replies against it. Both constructors set the same constant, so it does not by
        /// itself tell instances apart.
        /// </summary>
        public Int32 ReqmodiId;
        /// <summary>
        /// Modification records queued by NormalChange and looked up by EntrustNo; NtfEntrustRsp
        /// consumes them or TimeTick drops them.
        /// </summary>
        public ObservableCollection<ModiPriceStruct> EntrustList;

        /// <summary>
        /// Price-change constructor: copies the order with newprice as its price, then subscribes
        /// the reply and push handlers.
        /// </summary>
        public PriceChangeModel(RspQryOrder selectOrder, double newprice)
        {
            _logNameM = "[ChangeEntrustWindow]";
            _logNameCN = "[ChangeNumWindow]";
            _loggerNameAll = "";
            _tickKTimer = new DispatcherTimer();
            ReqmodiId = -100001;

            // SetOrderInfo does not use EntrustList, so calling it before the list is created is
            // fine.
            SetOrderInfo(selectOrder, newprice);

            EntrustList = new ObservableCollection<ModiPriceStruct>();

            //接收交易返回注册
            ClientService.GetInstance().RspEntrustNotice += new Action<RspEntrust>(RspEntrustRecv);
            ClientService.GetInstance().RspWithdrawNotice += new Action<RspWithdraw>(RspWithdrawRecv);
            // NtfEntrustRsp drives the second half of a normal change: the replacement order is
            // sent from this push, not from Change.
            ClientService.GetInstance().RspOrderNotify += new Action<RspQryOrder>(NtfEntrustRsp);

            _instance = this;
            _loggerNameAll = _logNameM;
            
        }

        /// <summary>
        /// 修改数量构造函数
        /// </summary>
        /// <param name="selectOrder"></param>
        /// <param name="newAmount"></param>
        public PriceChangeModel(RspQryOrder selectOrder, Int32 newAmount)
        {
            _logNameM = "[ChangeEntrustWindow]";
            _logNameCN = "[ChangeNumWindow]";
            _loggerNameAll = "";
            _tickKTimer = new DispatcherTimer();
            ReqmodiId = -100001;

            // Keeps the order's own price and replaces only the amount; see the Int32 overload of
            // SetOrderInfo.
            SetOrderInfo(selectOrder, newAmount);

            EntrustList = new ObservableCollection<ModiPriceStruct>();

            //接收交易返回注册
            ClientService.GetInstance().RspEntrustNotice += new Action<RspEntrust>(RspEntrustRecv);
            ClientService.GetInstance().RspWithdrawNotice += new Action<RspWithdraw>(RspWithdrawRecv);
            ClientService.GetInstance().RspOrderNotify += new Action<RspQryOrder>(NtfEntrustRsp);

            _instance = this;
            _loggerNameAll = _logNameCN;
        }

        /// <summary>
        /// Copies the identifying and routing fields of the order into the model, so Change can
        /// rebuild requests from them; PriceStep and AmountStep are left to Settick.
        /// </summary>
        public void SetOrderInfo(RspQryOrder selectOrder, double newprice)
        {
            _mSelectOrder = selectOrder;

            EntrustPrice = newprice;
            EntrustNo = selectOrder.EntrustNo;
            Entrustcode = selectOrder.EntrustCode;
            EntrustKp = selectOrder.EntrustKp;
            EntrustBs = selectOrder.EntrustBs;
            EntrustAmount = selectOrder.EntrustAmount;
            ExchangeType = selectOrder.ExchangeType;
            Hedge = selectOrder.Hedge;
            FundAccount = selectOrder.FundAccount;         
            EntrustReference = selectOrder.EntrustReference;
            SessionNo = selectOrder.SessionNo;
            ConfirmId = selectOrder.ConfirmId;
            InitDate = selectOrder.InitDate;

            CmdId = selectOrder.CmdId;
            ChildCmdId = selectOrder.ChildCmdId;

            TraderId = selectOrder.TraderId;
            BrokerId = selectOrder.BrokerId;
            AccessPlatType = selectOrder.AccessPlatType;

            ProdAccount = selectOrder.ProdAccount;
            CombiNo = selectOrder.CombiNo;

            _loggerNameAll = _logNameM;
        }

        /// <summary>
        /// Reuses the price overload with the order's own price, then overrides the amount. For
        /// example, an order at 3500.0 for 5 lots changed to 8 ends with price 3500.0 and amount 8,
        /// and the log prefix switches to the amount tag.
        /// </summary>
        public void SetOrderInfo(RspQryOrder selectOrder, Int32 newAmount)
        {
            SetOrderInfo(selectOrder, selectOrder.EntrustPrice);
            EntrustAmount = newAmount;

            _loggerNameAll = _logNameCN;
        }

        /// <summary>
        /// Returns null until a constructor has run.
        /// </summary>
        public static PriceChangeModel GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Runs when the garbage collector finalizes the instance, and removes it from the UCF
        /// event aggregator.
        /// </summary>
        ~PriceChangeModel()
        {
            UcfContext.EventAggregator.Unsubscribe(this);  //退订总线事件
        }

        /// <summary>
        /// 订单编号 
        /// </summary>
        public Int32 EntrustNo { get; set; }
        /// <summary>
        /// 资金账号
        /// </summary>
        public String FundAccount { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public String Entrustcode { get; set; }
        /// <summary>
        /// 开平
        /// </summary>
        public Char EntrustKp { get; set; }
        /// <summary>
        /// 买卖
        /// </summary>
        public Char EntrustBs { get; set; }
        /// <summary>
        /// 手数
        /// </summary>
        public Int32 EntrustAmount { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public Double EntrustPrice { get; set; }
        /// <summary>
        /// 交易所代码
        /// </summary>
        public String ExchangeType { get; set; }
        /// <summary>
        /// 投机/保值
        /// </summary>
        public Char Hedge { get; set; }
        /// <summary>
        /// 价格变动单位
        /// </summary>
        public decimal PriceStep { get; set; }
        /// <summary>
        /// 数量变化单位
        /// </summary>
        public Double AmountStep { get; set; }
        /// <summary>
        /// 委托唯一本地编码  
        /// </summary>
        public String EntrustReference { get; set; }
        /// <summary>
        /// 会话号  
        /// </summary>
        public Int32 SessionNo { get; set; }
        /// <summary>
        /// 确认编号  
        /// </summary>
        public String ConfirmId { get; set; }
        /// <summary>
        /// 委托委托日期
        /// </summary>
        public Int32 InitDate { get; set; }
        /// <summary>
        /// 委托指令号  
        /// </summary>
        public String CmdId { get; set; }
        /// <summary>
        /// 委托子指令编码  
        /// </summary>
        public String ChildCmdId { get; set; }

        /// <summary>
        /// 中介柜台代码
        /// </summary>
        private String BrokerId { get; set; }
        /// <summary>
        /// 占位符
        /// </summary>
        private Char AccessPlatType { get; set; }
        /// <summary>
        /// 指令席位（只用来显示）
        /// </summary>
        private String TraderId { get; set; }

        #region 组合保证金套利使用的变量
        /// <summary>
        /// 套利交易组合持仓组合编号
        /// </summary>
        private String ProdAccount { get; set; }
        /// <summary>
        /// 套利交易组合持仓组合的组合单元代码
        /// </summary>
        public String CombiNo { get; set; }
		#endregion
		
        /// <summary>
        /// Each get builds a new RelayCommand bound to OnOkActionExecute.
        /// </summary>
        public ICommand BtnokCommand
        {
            get { return new RelayCommand(OnOkActionExecute); }
        }

        void OnOkActionExecute()
        {
            // Sends only when the edited amount or price differs from the original order. For
            // example, leaving price 3500 at 3500 with the same amount does nothing; the prices
            // are compared as exact doubles.
            if (_mSelectOrder.EntrustAmount != EntrustAmount || _mSelectOrder.EntrustPrice != EntrustPrice)
            {
                Change();
            }
        }

        public ICommand OtherAction
        {
            get { return new RelayCommand<object>(OnOtherActionAction); }
        }

        void OnOtherActionAction(object p)
        {
            // Unlike the OK command, this sends without checking whether anything changed; the
            // parameter is ignored.
            Change();
        }

        /// <summary>
        /// 请求改单命令
        /// </summary>
        private void Change()
        {
            // An order that belongs to a known trade command is modified through the command
            // service, and none of the steps below run.
            if (DoCmdOrderSend())
            {
                return;
            }
            // Record for the normal path: statues starts at '0', and Time stamps the request for
            // the timeout check in TimeTick.
            ModiPriceStruct modify = new ModiPriceStruct()
            {
                RequestId = ReqmodiId,
                EntrustNo = EntrustNo,
                FundAccount = FundAccount,
                BrokerID = BrokerId,
                AccessPlatType = AccessPlatType,
                            
                ProdAccount = ProdAccount,
                CombiNo = CombiNo,

                ExchangeType = ExchangeType,
                EntrustCode = Entrustcode,
                EntruseBs = EntrustBs,
                EntruseKp = EntrustKp,
                EntrusePrice = EntrustPrice,
                EntruseAmount = EntrustAmount,
                Hedge = Hedge,
                statues = '0',
                Time = DateTime.Now
            };
            //外盘单独处理
            if (!ExchangeConvert.IsOverseasExchange(ExchangeType))
            {
                // A non-overseas order is changed by withdrawing the old order and re-entering
                // what remains later.
                NormalChange(modify);
                return;
            }

            // An overseas order gets one change request that carries the new price and amount;
            // nothing is queued and the timer is not started.
            ReqEntrustField reqFild = new ReqEntrustField
            {
                RequestID = ReqmodiId,
                EntrustNo = EntrustNo,

                FundAccount = FundAccount,
                ProdAccount = ProdAccount,
                CombiNo = CombiNo,
                ExchangeType = ExchangeType,
                EntrustCode = Entrustcode,
                EntrustBs = EntrustBs,
                EntrustKp = EntrustKp,
                EntrustPrice = EntrustPrice,
                EntrustAmount = EntrustAmount,
                Hedge = Hedge,
                InitDate = InitDate
            };
            UserBase user = ClientService.GetInstance().GetUserBaseByStrAcount(FundAccount, BrokerId, AccessPlatType);
            ClientService.GetInstance().EntrustChange(reqFild, user);
        }

        private void NormalChange(ModiPriceStruct modify)
        {
            // Withdraw request for the original order, identified by its number, reference,
            // session and confirm id; the new price and amount travel only in the queued modify
            // record.
            ReqWithdrawField reqFild = new ReqWithdrawField
            {
                RequestID = ReqmodiId,
                EntrustNo = EntrustNo,
                ProdAccount = ProdAccount,
                FundAccount = FundAccount,
                ExchangeType = ExchangeType,
                EntrustCode = Entrustcode,
                EntrustReference = EntrustReference,
                InitDate = InitDate,
                SessionNo = SessionNo,
                ConfirmId = ConfirmId
            };
            // The record is queued before the cancel is sent. If the send fails, it is taken off
            // the queue again; the timer only starts on a successful send.
            EntrustList.Add(modify);
            // The user is looked up by account, broker and platform type, and the default user is
            // used when no match is found.
            UserBase user = ClientService.GetInstance().GetUserBaseByStrAcount(FundAccount, BrokerId, AccessPlatType);
            if (user == null)
            {
                user = ClientService.GetInstance().GetUserBase();
            }
            Boolean isSendsuc = ClientService.GetInstance().Withdraw(reqFild, user);
            if (isSendsuc)
            {
                NLogger.LogBusiInfo(_loggerNameAll + "发送改单，旧单编号：" + reqFild.EntrustNo + ",合约：" + reqFild.EntrustCode,"");
                //定时判断并移除
                _tickKTimer.Interval = new TimeSpan(0,0,30);
                _tickKTimer.Tick += TimeTick;
                _tickKTimer.Start();
            }
            else
            {
                EntrustList.Remove(modify);
            }
        }

        /// <summary>
        /// Stops the timer when nothing is queued, and otherwise removes records whose Time is more
        /// than 10 seconds old, logging a timeout for each. For example, a record queued 5 seconds
        /// before a tick stays, while one queued 31 seconds before is removed.
        /// </summary>
        private void TimeTick(object c, EventArgs e)
        {
            if (EntrustList.Count == 0)
            {
                _tickKTimer.Stop();
            }
            for (int i = 0; i < EntrustList.Count; i++)
            {
                ModiPriceStruct entrust = EntrustList[i];
                if ((DateTime.Now - entrust.Time).TotalMilliseconds > 10000)
                {
                    //发送超时改单消息
                    NLogger.LogBusiError("[改单超时]:" + _loggerNameAll, "");

                    EntrustList.Remove(entrust);
                }
            }
        }

        /// <summary>
        /// 止损单取合约PriceStep和AmountStep
        /// </summary>
        public void Settick(string Code, string ExchangeType)
        {
            // The step price from the public data service is cast to decimal for PriceStep.
            PriceStep = (decimal)PublicDataService.GetInstance().GetStepPrice(Code, ExchangeType);
            RspQryHQSnapshot hsnapshot = PublicDataService.GetInstance().GetLastHQ(Code, ExchangeType);
            // Without a quote snapshot the amount step defaults to 1; otherwise it is the
            // snapshot's shares per hand.
            AmountStep = hsnapshot == null
                             ? 1
                             : hsnapshot.SharesPerHand;
        }

        /// <summary>
        /// Searches the queue in order and returns the first record with the given order number, or
        /// null when none matches.
        /// </summary>
        private ModiPriceStruct GetEntrustByNo(Int32 orderNo)
        {
            for (int i = 0; i < EntrustList.Count; i++)
            {
                ModiPriceStruct _entrust = EntrustList[i];
                if (_entrust.EntrustNo == orderNo)
                {
                    return _entrust;
                }
            }
            return null;
        }

        private Boolean DoCmdOrderSend()
        {
            // A blank or whitespace CmdId means the order is not tied to a command.
            if (!String.IsNullOrWhiteSpace(this.CmdId))
            {
                if (CMDCoreDataService.GetInstance().GetTradeCmd(CmdId) != null)
                {
                    // Only the price is set on the leg modification; the edited amount is not part
                    // of it.
                    ModifyCmdLegOrder modifyCmdOrder = new ModifyCmdLegOrder();
                    modifyCmdOrder.CmdId = CmdId;
                    modifyCmdOrder.ChildCmdId = ChildCmdId;
                    modifyCmdOrder.SessionNo = SessionNo;
                    modifyCmdOrder.EntrustRef = EntrustReference;
                    modifyCmdOrder.Price = EntrustPrice;

                    CMDService.GetInstance().ModifyOrderPrice(TradeCmdFrameType.Local, "", modifyCmdOrder, 0);
                    // True tells Change that the request was handled here.
                    return true;
                }
            }
            // Also returned when CmdId names a command that the core data service does not know.
            return false;
        }
        // 委托应答上送
        public void RspEntrustRecv(RspEntrust rsp)
        {
            if (rsp == null) return;
            // Only replies to requests carrying ReqmodiId are logged; the arbitrage code is shown
            // when present, otherwise the contract code.
            if (rsp.RequestID == ReqmodiId)
            {
                if (rsp.ErrorNo == 0)
                {
                    NLogger.LogBusiInfo(_loggerNameAll + string.Format("发送改单{0},编号:{1}",
                        string.IsNullOrWhiteSpace(rsp.ArbitCode)?rsp.EntrustCode:rsp.ArbitCode,
                        rsp.EntrustNo), "");
                }
                else
                {
                    // A failed reply also plays the failure sound before the reason is logged.
                    SoundUtility.GetInstance().PlayEntrustFailed();

                    NLogger.LogBusiError(_loggerNameAll + string.Format("发送改单{0}失败,原因:{1}",
                        string.IsNullOrWhiteSpace(rsp.ArbitCode)?rsp.EntrustCode:rsp.ArbitCode,
                        rsp.ErrorInfo), "");
                }
            }
        }
        // 撤单应答上送
        public void RspWithdrawRecv(RspWithdraw value)
        {
            if (value == null) return;
            // Only failed withdraws for this request id are logged; the replacement order follows
            // later from the order push.
            if (value.RequestID == ReqmodiId && value.ErrorNo != 0)
            {
                NLogger.LogBusiError(string.Format("改单原单撤单【{0} [{1}]】失败,原因:{2}-{3}", value.EntrustNo, value.EntrustCode, value.ErrorNo, value.ErrorInfo), "");
            }
        }

        // 委托推送
        public void NtfEntrustRsp(RspQryOrder value)
        {
            if (value == null) return;
            // Only pushes for an order number in the queue are handled, and only when the status
            // is one of the four listed characters. The record is removed before the replacement
            // is built, so each record leads to at most one new order.
            ModiPriceStruct modipriceEntrust = GetEntrustByNo(value.EntrustNo);
            if (modipriceEntrust == null) return;
            char[] statusis = { '5', '6', '8', '9' };
            if (!statusis.Contains(value.EntrustStatus)) return;
            EntrustList.Remove(modipriceEntrust);
            // OrderCommand is carried over only when it is a defined OrderCommandExt value;
            // otherwise the field is null.
            OrderCommandExt? orderCommand = Enum.IsDefined(typeof(OrderCommandExt), value.OrderCommand) ? (OrderCommandExt?)value.OrderCommand : null;
            // Contract, side, open/close, price and hedge come from the queued record, while order
            // conditions and the account come from the push. The amount is the requested amount
            // less what has already traded, so 10 requested with 3 filled gives 7.
            ReqEntrustField reqRraud = new ReqEntrustField
            {
                RequestID = ReqmodiId,

                ExchangeType = value.ExchangeType,
                EntrustCode = modipriceEntrust.EntrustCode,
                EntrustBs = modipriceEntrust.EntruseBs,
                EntrustKp = modipriceEntrust.EntruseKp,
                EntrustAmount = modipriceEntrust.EntruseAmount - value.BusinessAmount,
                EntrustPrice = modipriceEntrust.EntrusePrice,
                Hedge = modipriceEntrust.Hedge,

                Weave_type = value.WeaveType,
                OrderCommandExt = orderCommand,
                EntrustProp = value.EntrustProp,
                Volume_condition = value.VolumeCondition,
                Time_condition = value.TimeCondition,
                SpringPrice = value.SpringPrice,
                Fex_min_volume = value.FexMinVolume,

                FundAccount = value.FundAccount,
                ProdAccount = modipriceEntrust.ProdAccount,
                CombiNo = modipriceEntrust.CombiNo
            };
            // When fills cover the requested amount, for example 10 requested and 10 filled, no
            // new order is sent.
            if (reqRraud.EntrustAmount <= 0)
            {
                NLogger.LogBusiInfo("改单后剩余标的为0,不做委托", "");
                return;
            }
            UserBase user = ClientService.GetInstance().GetUserBaseByStrAcount(value.FundAccount, modipriceEntrust.BrokerID, modipriceEntrust.AccessPlatType);
            if (user == null)
            {
                user = ClientService.GetInstance().GetUserBase();
            }
            // Only a successful send is logged; after a failed send nothing remains queued, since
            // the record was removed above.
            if (ClientService.GetInstance().Entrust(reqRraud, user))
            {
                NLogger.LogBusiInfo(string.Format("改单剩余,发再次委托[{0}],价格[{1}],数量[{2}],{3}{4}{5}", reqRraud.EntrustCode, reqRraud.EntrustPrice, reqRraud.EntrustAmount, reqRraud.EntrustBs, reqRraud.EntrustKp, reqRraud.Hedge), "");
            }
        }
    }
}
