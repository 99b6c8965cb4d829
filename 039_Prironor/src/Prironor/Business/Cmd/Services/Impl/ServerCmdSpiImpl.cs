/*
 * Bridges push and response events from the client service to the command service. The constructor
 * subscribes each handler to a ClientService event, and each handler forwards what it receives to
 * a CMDService notification. Command objects from insert, action, query and status reports get a
 * fixed Key string stamped on them before they are forwarded. Order records from queries and from
 * live pushes are both reshaped by FormatCmdOrder into CmdEntrustInfo and sent to the same
 * leg-entrust notification. A connect notification triggers a trade-command query.
 */
using Prironor.Common;
using Prironor.Business.Cmd.Services.Interface;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using System;
using Prironor.Api.Ufx;

namespace Prironor.Business.Cmd.Services.Impl
{
    /// <summary>
    /// API回调实现，用于处理主动推送的消息
    /// </summary>
    public class ServerCmdSpiImpl
    {
        /// <summary>
        /// 构造
        /// </summary>
        public ServerCmdSpiImpl()
        {
            // Detaching before attaching leaves at most one subscription of this instance's
            // handler on each event. Handlers of other instances are not touched, because
            // delegates bound to different targets do not match.
            ClientService.GetInstance().RspTradeCmdInsertNotify -= OnRspCmdInsert;
            ClientService.GetInstance().RspTradeCmdInsertNotify += OnRspCmdInsert;

            ClientService.GetInstance().RspActionTradeCmdNotify -= OnRspCmdAction;
            ClientService.GetInstance().RspActionTradeCmdNotify += OnRspCmdAction;

            ClientService.GetInstance().RspQryTradeCmdNotify -= OnRspQryTradeCmd;
            ClientService.GetInstance().RspQryTradeCmdNotify += OnRspQryTradeCmd;

            ClientService.GetInstance().RspQryTradeCmdOrderNotify -= OnRspQryTradeCmdOrder;
            ClientService.GetInstance().RspQryTradeCmdOrderNotify += OnRspQryTradeCmdOrder;

            ClientService.GetInstance().RtnCmdNotify -= OnRtnCmd;
            ClientService.GetInstance().RtnCmdNotify += OnRtnCmd;

            ClientService.GetInstance().RtnCmdOrderNotify -= OnRtnCmdOrder;
            ClientService.GetInstance().RtnCmdOrderNotify += OnRtnCmdOrder;

            ClientService.GetInstance().CmdConnected -= OnCmdConnected;
            ClientService.GetInstance().CmdConnected += OnCmdConnected;
        }

        /// <summary>
        /// 交易保存指令
        /// </summary>
        /// <param name="pTradeCmd"></param>
        /// <param name="nRequestID"></param>
        /// <param name="bIsLast"></param>
        public void OnRspCmdInsert(TradeCmd pTradeCmd, int nRequestID, bool bIsLast)
        {
            // The fixed Key is set on the received object itself before it is passed on, so
            // CMDService sees it. The action, query and status handlers apply the same key, but
            // order records get none.
            pTradeCmd.Key = "QUANORIX-Cmd";
            CMDService.GetInstance().NtfCreateTradeCmdRsp(pTradeCmd, nRequestID, bIsLast);
        }
        public void OnRspCmdAction(RspActionTradeCmdFeild pActionCmd)
        {
            pActionCmd.Key = "QUANORIX-Cmd";
            CMDService.GetInstance().NtfActionTradeCmdRsp(pActionCmd);
        }
        /// <summary>
        /// 查询交易指令
        /// </summary>
        /// <param name="pTradeCmd"></param>
        public void OnRspQryTradeCmd(TradeCmd pTradeCmd)
        {
            pTradeCmd.Key = "QUANORIX-Cmd";
            CMDService.GetInstance().SetOnRspQryCmdNotify(pTradeCmd);
        }

        /// <summary>
        /// 订单查询
        /// </summary>
        public void OnRspQryTradeCmdOrder(TradeCmdOrder pTradeCmdOrder)
        {
            // Query results for orders use the same conversion and notification as live order
            // pushes in OnRtnCmdOrder, so both reach one place downstream.
            CMDService.GetInstance().NtfCmdLegEntrustRsp(FormatCmdOrder(pTradeCmdOrder));
        }

        /// <summary>
        /// 指令状态回报
        /// </summary>
        /// <param name="pTradeCmd">指令状态回报</param>
        public void OnRtnCmd(TradeCmd pTradeCmd)
        {
            pTradeCmd.Key = "QUANORIX-Cmd";
            // The error number and message are read from the pushed command itself and passed
            // alongside it.
            CMDService.GetInstance().NtfCmdRunStatusRsp(pTradeCmd,pTradeCmd.ErrorNo, pTradeCmd.Message);
        }

        /// <summary>
        /// 委托成交回报推送
        /// </summary>
        /// <param name="pTradeCmdOrder"></param>
        public void OnRtnCmdOrder(TradeCmdOrder pTradeCmdOrder)
        {
            CMDService.GetInstance().NtfCmdLegEntrustRsp(FormatCmdOrder(pTradeCmdOrder));
        }

        /// <summary>
        /// 当交易客户端连接时
        /// </summary>
        /// <param name="info"></param>
        public void OnCmdConnected(ConnectStatus info)
        {
            //查询交易指令
            ReqQryTradeCmdFeild req = new ReqQryTradeCmdFeild();
            // The request is sent with all fields at their defaults, and the connection info
            // argument is not read.
            ClientService.GetInstance().ReqQryTradeCmd(req);
        }

        /// <summary>
        /// Copies order fields one to one into CmdEntrustInfo, except the broker order id. A blank
        /// or whitespace id gives 0; otherwise Convert.ToInt32 parses it, so "12345" becomes 12345.
        /// A non-numeric value throws FormatException, and one beyond int range throws
        /// OverflowException, inside the calling handler.
        /// </summary>
        private CmdEntrustInfo FormatCmdOrder(TradeCmdOrder l) =>
            new CmdEntrustInfo
            {
                CmdId = l.CmdID,
                ChildCmdId = l.ChildCmdID,
                EntrustNo = string.IsNullOrWhiteSpace(l.BrokerOrderID)? 0:Convert.ToInt32(l.BrokerOrderID),
                SessionNo = l.SessionID,
                EntrustReference = l.OrderRef, //报单引用
                ConfirmId = l.OrderSysID,
                FundAccount = l.AccountID,
                ExchType = l.ExchangeID,
                Code = l.InstrumentID,
                EntrustBs = l.Direction,
                EntrustPrice = l.OrderPrice,
                EntrustAmount = l.OrderVolume,
                BusinessAmount = l.TradeVolume,
                WithdrawAmount = l.CancelVolume,
                EntrustStatus = l.OrderStatus,
                EntrustTime = l.InsertTime,
            };
    }
}
