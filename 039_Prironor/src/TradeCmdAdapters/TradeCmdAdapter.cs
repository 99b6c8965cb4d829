/*
 * Maps each ITradeGateway call onto the ClientService singleton: a working method fills a request
 * field object from its arguments and passes back the int from the matching ClientService request
 * method unchanged. Most of these requests take the user ID from the operator number of
 * GetCmdUsers rather than from the userId argument. QueryOrders, QueryPositions, QueryAccount and
 * QueryHistory all go through ReqCmdStatusAction and differ only in the CmdRunStatus character.
 * QueryStatus, ModifyLegOrder and SetTradingTimes return 0 without calling anything.
 */
using System.Runtime.CompilerServices;
using Prironor.Business.Core.Services;
using Prironor.Business.Cmd.Services.Impl;
using Prironor.Business.Cmd.Services.Interface;
using Prironor.DataModel.TradeCmd;

namespace TradeCmdAdapters
{
    class ServerTradeCmdGateway: ITradeGateway
    {
		ServerCmdSpiImpl cmdSpi;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int QueryStatus(int reqNum)
        {
            // Returns 0 and sends nothing; reqNum is ignored.
            return default(int);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int PlaceOrder(string userId, TradeCmdParam cmdParam, bool flag, int reqNum)
        {
            // userId and flag are not forwarded; ReqCreateTradeCmd receives only cmdParam and
            // reqNum.
            return ClientService.GetInstance().ReqCreateTradeCmd(cmdParam, reqNum);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SendTradeCommand(string userId, string cmdId, TradeCmdParam cmdParam, int reqNum)
        {
            var request = new ReqActionTradeCmdFeild();
			// GetCmdUsers must return a non-null object here, or this line throws; the userId
			// argument is not used, and reqNum is not set on this request.
			request.UserID = ClientService.GetInstance().GetCmdUsers().OperatorNo;
			request.CmdID = cmdId;
			// Volume and price come from the entrust fields of cmdParam, and each extra-parameter
			// value is assigned together with its length field.
			request.OrderVolume = cmdParam.EntrustAmount;
			request.OrderPrice = cmdParam.EntrustPrice;
			request.ExtraParamLen = cmdParam.ExtraParamLen;
			request.ExtraParam = cmdParam.ExtraParam;
			request.TriggerExtraParamLen = cmdParam.TriggerExtraParamLen;
			request.TriggerExtraParam = cmdParam.TriggerExtraParam;

			return ClientService.GetInstance().ReqActionTradeCmd(request);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ModifyLegOrder(string userId, ModifyCmdLegOrder legOrder, int reqNum)
        {
            return default(int);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int UpdateOrder(string userId, string cmdId, string positionStr, int reqNum)
        {
            var request = new ReqQryTradeCmdOrderFeild();
			// Unlike the other requests, this one takes the caller's userId and carries reqNum;
			// StrategyID is left empty.
			request.UserID = userId;
			request.StrategyID = "";
			request.CmdID = cmdId;
			request.ReqNum = reqNum;
			request.PositionStr = positionStr;
			return ClientService.GetInstance().ReqQryTradeCmdOrder(request);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CancelOrder(string userId, string positionStr, int reqNum)
        {
            // Because of the null-conditional, a null result from GetCmdUsers leaves UserID null
            // instead of throwing.
            var cmdUser = ClientService.GetInstance().GetCmdUsers()?.OperatorNo;
			var request = new ReqQryTradeCmdFeild
			{
				UserID = cmdUser,
				ReqNum = reqNum,
				PositionStr = positionStr,
			};
			return ClientService.GetInstance().ReqQryTradeCmd(request);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int QueryOrders(string userId, string cmdId, int reqNum)
        {
            ReqCmdStatusActionField request = new ReqCmdStatusActionField();
			request.UserID = ClientService.GetInstance().GetCmdUsers().OperatorNo;
			request.Operator = "";
			request.FundAccount = "";
			request.CmdID = cmdId;
			// CmdRunStatus is the only field that differs among the four status requests;
			// QueryOrders sends '0'.
			request.CmdRunStatus = '0';
			return ClientService.GetInstance().ReqCmdStatusAction(request);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int QueryPositions(string userId, string cmdId, int reqNum)
        {
            ReqCmdStatusActionField request = new ReqCmdStatusActionField();
			request.UserID = ClientService.GetInstance().GetCmdUsers().OperatorNo;
			request.Operator = "";
			request.FundAccount = "";
			request.CmdID = cmdId;
			// Same request as QueryOrders except for CmdRunStatus '1'.
			request.CmdRunStatus = '1';
			
			return ClientService.GetInstance().ReqCmdStatusAction(request);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int QueryAccount(string userId, string cmdId, int reqNum)
        {
            ReqCmdStatusActionField request = new ReqCmdStatusActionField();
			request.UserID = ClientService.GetInstance().GetCmdUsers().OperatorNo;
			request.Operator = "";
			request.FundAccount = "";
			request.CmdID = cmdId;
			request.CmdRunStatus = '2';

			return ClientService.GetInstance().ReqCmdStatusAction(request);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int QueryHistory(string userId, string cmdId, int reqNum)
        {
            ReqCmdStatusActionField request = new ReqCmdStatusActionField();
			request.UserID = ClientService.GetInstance().GetCmdUsers().OperatorNo;
			request.Operator = "";
			request.FundAccount = "";
			request.CmdID = cmdId;
			// Sends '2', the same character as QueryAccount, so both methods build identical
			// requests for the same cmdId.
			request.CmdRunStatus = '2';

			return ClientService.GetInstance().ReqCmdStatusAction(request);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SetTradingTimes(System.Collections.Generic.List<CSSTSetTradingTime> tradingTimes)
        {
            // Returns 0; the tradingTimes list is not read.
            return default(int);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ServerTradeCmdGateway()
        {
            // Each gateway instance gets its own ServerCmdSpiImpl at construction.
            cmdSpi = new ServerCmdSpiImpl();
        }
    }
}
