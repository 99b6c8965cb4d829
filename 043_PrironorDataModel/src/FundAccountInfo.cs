/*
 * Groups one fund account's identity fields with its order, trade and holding lists. The
 * constructor creates all three lists empty, so callers can add items at once.
 */
using System;
using Prironor.DataModel.Rsponse;
using System.Collections.ObjectModel;

namespace Prironor.DataModel
{
    public class FundAccountInfo
    {
        
        public string FundAccount { get; set; }
        public string InvestAccount { get; set; }
        public string ClientName { get; set; }
        public string ProductName { get; set; }
        //资产属性
        public Char AssetProp { get; set; }

        public ObservableCollection<RspQryOrder> OrderList { get; set; }
        public ObservableCollection<RspQryBusiness> TradeList { get; set; }
        public ObservableCollection<RspQryHold> HoldList { get; set; }

        /// <summary>
        /// The lists are observable, so bound views see added or removed items; their setters still
        /// allow replacing a whole list.
        /// </summary>
        public FundAccountInfo()
        {
            OrderList = new ObservableCollection<RspQryOrder>();
            TradeList = new ObservableCollection<RspQryBusiness>();
            HoldList = new ObservableCollection<RspQryHold>();
        }
    }
}
