using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using System;
using System.Collections.Generic;

namespace Prironor.Adapter.Common
{
    /// <summary>
    /// Contract for a trading back end. Entrust and Withdraw return an int status rather than
    /// throwing; GetOrders, GetBusinesses and GetHolds are per user. Fills arrive through
    /// BusinessReceieved and order updates through OrderReceieved, so subscribers must attach
    /// before orders are placed.
    /// </summary>
    public interface ITradeAdapter
    {

        /// <summary>
        /// 下达委托
        /// </summary>
        int Entrust(ReqEntrustField req,UserBase user);
        /// <summary>
        /// 撤销委托
        /// </summary>
        int Withdraw(ReqWithdrawField req, UserBase user);
        /// <summary>
        /// 查询委托
        /// </summary>
        List<RspQryOrder> GetOrders(UserBase user);
        /// <summary>
        /// 查询成交
        /// </summary>
        List<RspQryBusiness> GetBusinesses(UserBase user);
        /// <summary>
        /// 查询持仓
        /// </summary>
        List<RspQryHold> GetHolds(UserBase user);
        /// <summary>
        /// 成交回报
        /// </summary>
        event Action<RspQryBusiness> BusinessReceieved;
        /// <summary>
        /// 活跃委托报单
        /// </summary>
        event Action<RspQryOrder> OrderReceieved;
    }
}
