using System.Collections.Generic;
using Prironor.DataModel.Rsponse;

namespace Prironor.Plugin.TradeCmd.Model;

/// <summary>
/// One row of the order summary: an ordinary order or a strategy instruction, with the source's
/// own ways of picking its fills and naming its status.
/// </summary>
public class OrderInfo
{
    private readonly OnGetBusinesses getBusinesses;
    private readonly OnGetStatusName getStatusName;

    public OrderInfo(OnGetBusinesses getBusinesses, OnGetStatusName getStatusName)
    {
        this.getBusinesses = getBusinesses;
        this.getStatusName = getStatusName;
    }

    public OrderKind OrderKind { get; set; }
    public string OrderNo { get; set; }
    public string ContractCode { get; set; }
    public char OrderStatus { get; set; }
    public char Bs { get; set; }
    public double EntrustAmount { get; set; }
    public double EntrustPrice { get; set; }
    public int BusinessAmount { get; set; }
    public double BusinessPrice { get; set; }
    public int EntrustDate { get; set; }
    public int EntrustTime { get; set; }
    public string ErrorMessage { get; set; }
    public string Remark { get; set; }
    public int UpdateTime { get; set; }

    public string StatusName
    {
        get { return getStatusName == null ? OrderStatus.ToString() : getStatusName(); }
    }

    /// <summary>
    /// The fills of this row among the given ones.
    /// </summary>
    public List<RspQryBusiness> GetBusinesses(List<RspQryBusiness> businesses)
    {
        return getBusinesses == null ? new List<RspQryBusiness>() : getBusinesses(businesses);
    }
}
