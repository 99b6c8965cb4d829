/*
 * Storage service for trading data, with every record keyed by a string: a product id, account,
 * user, model code or combination number. It covers products and their trade units and accounts,
 * combination templates with their stocks, combination product info, condition and price-monitor
 * records, trade instructions, and locally saved combinations. Most pieces come as Set or Load
 * methods that take one record, paired with Get methods that return a collection for one key.
 * Collections meant for display are returned as ObservableCollection, which raises change
 * notifications for WPF binding.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;

namespace Prironor.DataModel.Interface
{
  public interface IProtfTradDataService
  {
    /// <summary>
    /// 移除产品账户关联交易单元信息
    /// </summary>
    /// <param name="prodid">产品账户</param>
    /// <param name="user">交易员</param>
    void RemoveProdAndAccRelation(string prodid, string user);
    /// <summary>
    /// 移除产品
    /// </summary>
    /// <param name="prodid"></param>
    void RemoveProduct(string prodid);
    /// <summary>
    /// 获取产品对应交易单元
    /// </summary>
    /// <param name="op"></param>
    /// <param name="asspro"></param>
    /// <param name="balence"></param>
    /// <returns></returns>
    string GetTradeUnit(string op, char asspro, double balence);

    /// <summary>
    /// Returns the trade units for one account; GetProductTradeUnit below returns them per product
    /// id instead.
    /// </summary>
    List<RspTradeUnit> GetAccountTradeUnit(string account);

    List<RspTradeUnit> GetProductTradeUnit(string prodid);

    /// <summary>
    /// Takes a single trade-unit string per call, while GetProductTradeUnit returns a list of
    /// RspTradeUnit.
    /// </summary>
    void SetProductTradeUnit(string prodid, string tradeunit);

    void SetProductAccount(string prodid, string account);

    List<Product> GetAccountProduct(string account);
    /// <summary>
    /// 添加账户对应的产品
    /// </summary>
    /// <param name="account"></param>
    /// <param name="prod"></param>
    void SetAccountProduct(string account, Product prod);

    /// <summary>
    /// Templates are read and deleted per user, but SetCombiTemp takes only the RspCombiTempQry
    /// record.
    /// </summary>
    ObservableCollection<RspCombiTempQry> GetCombiTemp(string user);

    void SetCombiTemp(RspCombiTempQry value);

    void DelCombiTemp(string user, string modelCode);

    ObservableCollection<RspCombiProcInfo> GetCombiProdInfo(string prodAccount);

    void DelCombiProdInfo(string prodAccount, string combiNo);

    /// <summary>
    /// Template stocks are keyed by model code, the same key DelCombiTemp takes.
    /// </summary>
    ObservableCollection<RspCombiTempStockQry> GetCombiTempStocks(string modelCode);

    void SetCombiTempStocks(string modelCode, RspCombiTempStockQry rtsq);

    void DelCombiTempStocks(string modelCode, string code);

    /// <summary>
    /// Condition records are stored per account; GetConditionInfoByID narrows them to one record by
    /// conditionID.
    /// </summary>
    void SetConditionInfo(string account, ConditionInfo coninfo);

    ObservableCollection<ConditionInfo> GetConditionInfoByAcc(string account);

    ObservableCollection<ConditionInfo> GetPriceMonitorInfoByAcc(string account);

    ConditionInfo GetConditionInfoByID(string account, string conditionID);

    /// <summary>
    /// Looks a product up by product account string, while SetProduct passes the whole Product.
    /// </summary>
    Product GetProduct(string prdaccount);

    void SetProduct(Product prd);

    /// <summary>
    /// 加载本地保存的指令
    /// </summary>
    void SetTradeCmd(string account, Instruction ins);

    /// <summary>
    /// Returns one account's instructions as a List, not as an observable collection.
    /// </summary>
    List<Instruction> GetAllTradeCmd(string account);

    /// <summary>
    /// 加载本地保存的组合指令
    /// </summary>
    void LoadeLoaclArbIns(string combId, CombineCmd combCmd);

    /// <summary>
    /// 本地组合加入监控
    /// </summary>
    void SetCombToMonitorInfo(string account, CombInfo comb);

    /// <summary>
    /// 加载本地保存的组合
    /// </summary>
    void LoadLocalComboArbitrage(string productAccount, CombInfo comb);

    /// <summary>
    /// 加载本地保存的组合合约关系
    /// </summary>
    void LoadLocalCombReation(string combNo, string combT);
  }
}
