using CLRHSInsMdApi;
using Prironor.Api.HQAPI.Impl;
using Prironor.Common.Extend;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System;

namespace Prironor.Api.HQAPI.Handlers
{
    /// <summary>
    /// 飞马行情接口的事件实现：把接口回报转成本地结构，交给所属的行情API发布
    /// </summary>
    public class HSInsMdSpi_Impl : CCLRHSInsMdSpi
    {
        private readonly QuoteApiHSInsImpl api;

        public event Action OnMDFrontConnected;
        public event Action<int> OnMDFrontDisconnected;

        public HSInsMdSpi_Impl(QuoteApiHSInsImpl api)
        {
            this.api = api;
        }

        public void OnFrontConnected()
        {
            OnMDFrontConnected?.Invoke();
        }

        public void OnFrontDisconnected(int nReason)
        {
            OnMDFrontDisconnected?.Invoke(nReason);
        }

        public void OnRspOperLogin(TALBERIAInsRspOperLoginField pRspOperLogin, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            var rsp = new RspLogin { RequestID = nRequestID };
            if (pRspInfo != null)
            {
                rsp.ErrorNo = pRspInfo.ErrorID;
                rsp.ErrorInfo = pRspInfo.ErrorMsg;
            }
            if (pRspOperLogin != null)
            {
                rsp.OperatorNo = pRspOperLogin.OperatorID;
                rsp.OperatorName = pRspOperLogin.UserName;
                rsp.InitDate = pRspOperLogin.TradingDay;
                rsp.LastDate = pRspOperLogin.PreTradingDay;
                rsp.SessionNo = pRspOperLogin.SessionID;
            }
            api.RaiseRspLogin(rsp, bIsLast);
        }

        public void OnRspOperLogout(TALBERIAInsRspOperLogoutField pRspOperLogout, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            //行情不处理登出回报
        }

        public void OnRspQryAccount(TALBERIAInsRspQryAccountField pRspQryAccount, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            //行情不处理账户查询
        }

        public void OnRspQryInstrument(TALBERIAInsRspQryInstrumentField pRspQryInstrument, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            //行情不处理合约查询
        }

        public void OnRspQryDepthMarketData(TALBERIAInsDepthMarketDataField pRspQryDepthMarketData, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            if (pRspInfo != null && pRspInfo.ErrorID != 0)
            {
                NLogger.LogSysError(pRspInfo.ErrorID + pRspInfo.ErrorMsg, "请求飞马实时行情出错:");
                return;
            }
            if (pRspQryDepthMarketData != null)
            {
                api.RaiseRtnDepthMarketData(ToSnapshot(pRspQryDepthMarketData));
            }
        }

        public void OnRspDepthMarketDataSubscribe(TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            api.RaiseRspDepthMarketDataSubscribe(ToRspInfo(pRspInfo), bIsLast);
        }

        public void OnRspDepthMarketDataCancel(TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            api.RaiseRspDepthMarketDataCancel(ToRspInfo(pRspInfo), bIsLast);
        }

        public void OnRtnDepthMarketData(TALBERIAInsDepthMarketDataField pDepthMarketData)
        {
            if (pDepthMarketData != null)
            {
                api.RaiseRtnDepthMarketData(ToSnapshot(pDepthMarketData));
            }
        }

        private static RspInfoField ToRspInfo(TALBERIAInsRspInfoField info)
        {
            var rsp = new RspInfoField();
            if (info != null)
            {
                rsp.ErrorNo = info.ErrorID;
                rsp.ErrorInfo = info.ErrorMsg;
            }
            return rsp;
        }

        /// <summary>
        /// 飞马深度行情转本地快照：五档买卖盘，交易所代码转成本地定义
        /// </summary>
        private static RspQryHQSnapshot ToSnapshot(TALBERIAInsDepthMarketDataField d)
        {
            var field = new RspQryHQSnapshot();
            double[] bidPx = { d.BidPrice1, d.BidPrice2, d.BidPrice3, d.BidPrice4, d.BidPrice5 };
            double[] bidVol = { d.BidVolume1, d.BidVolume2, d.BidVolume3, d.BidVolume4, d.BidVolume5 };
            double[] askPx = { d.AskPrice1, d.AskPrice2, d.AskPrice3, d.AskPrice4, d.AskPrice5 };
            double[] askVol = { d.AskVolume1, d.AskVolume2, d.AskVolume3, d.AskVolume4, d.AskVolume5 };
            for (int i = 0; i < 5; i++)
            {
                field.BidGrd.Add(new FiveRangeHQ { EntrustPx = bidPx[i], EntrustCount = (uint)bidVol[i], TotalEntrustAmount = (uint)bidVol[i] });
                field.OfferGrp.Add(new FiveRangeHQ { EntrustPx = askPx[i], EntrustCount = (uint)askVol[i], TotalEntrustAmount = (uint)askVol[i] });
            }
            field.BuyPx = d.BidPrice1;
            field.BuyAmount = d.BidVolume1;
            field.SalePx = d.AskPrice1;
            field.SaleAmount = d.AskVolume1;
            field.Code = d.InstrumentID;
            field.ExchangeType = d.ExchangeID.ExchangeIdToLocal();
            field.DataTimestamp = (uint)d.UpdateTime;
            field.UpdateTime = d.UpdateTime;
            field.LastPx = d.LastPrice;
            field.PrevSettlement = d.PreSettlementPrice;
            field.PreClosePx = d.PreClosePrice;
            field.OpenPx = d.OpenPrice;
            field.HighPx = d.HighestPrice;
            field.LowPx = d.LowestPrice;
            field.BusinessAmount = d.TradeVolume;
            field.BusinessBalance = d.TradeBalance;
            field.HoldAmount = (long)d.OpenInterest;
            field.ClosePx = d.ClosePrice;
            field.Settlement = d.SettlementPrice;
            field.UpPx = d.UpperLimitPrice;
            field.DownPx = d.LowerLimitPrice;
            field.AvgPx = d.AveragePrice;
            field.PrevAmount = (long)d.PreOpenInterest;
            field.PreDelta = d.PreDelta;
            field.CurrDelta = d.CurrDelta;
            field.TradeStatus = Convert.ToChar(d.InstrumentTradeStatus).ToString();
            field.OpenRestriction = d.OpenRestriction;
            return field;
        }
    }
}
