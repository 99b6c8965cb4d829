/*
 * Keeps an in-memory cache of portfolio account data, keyed by account strings. It holds products,
 * trade units per fund account and per product account, trader links, account-to-product lists,
 * combination templates and their stocks, combination info, and condition orders split into an
 * active set and a price-monitor set. Callers reach a single instance through
 * GetProtfTradInstance; its constructor subscribes it to the event aggregator under the same ID
 * that SubID returns, and the finalizer unsubscribes it. Setters merge incremental records: they
 * skip invalid input, update or ignore an entry that is already stored, and otherwise append,
 * creating the per-key list on first use. Getters return the stored lists and collections
 * themselves, so callers and bound views see later changes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Rsponse;
using HSUCF.WPF.Core;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// 组合账户信息存储
    /// </summary>
    public partial class ProtfTradDataService : IProtfTradDataService
    {
        /// <summary>
        /// 组合账户数据
        /// </summary>
        private Dictionary<String, Product> _productDic = new Dictionary<string, Product>();
        /// <summary>
        /// 账户关联交易单元数据
        /// </summary>
        private ConcurrentDictionary<string, List<RspTradeUnit>> _dataTradeUnitDic = new ConcurrentDictionary<string, List<RspTradeUnit>>();
        /// <summary>
        /// 账户关联组合账户
        /// </summary>
        private ConcurrentDictionary<string, List<Product>> _dataAccProdDic = new ConcurrentDictionary<string, List<Product>>();
        /// <summary>
        /// 组合账户关联交易员数据
        /// </summary>
        private ConcurrentDictionary<string, List<String>> _dataProdUserDic = new ConcurrentDictionary<string, List<string>>();
        /// <summary>
        /// 组合账户关联交易单元数据
        /// </summary>
        private ConcurrentDictionary<string, List<RspTradeUnit>> _dataProdTradeUnitDic = new ConcurrentDictionary<string, List<RspTradeUnit>>();
        /// <summary>
        /// 组合模型模板
        /// </summary>
        private ConcurrentDictionary<string, ObservableCollection<RspCombiTempQry>> _dataCombiTempDic = new ConcurrentDictionary<string, ObservableCollection<RspCombiTempQry>>();
        /// <summary>
        /// 组合模型模板标的
        /// </summary>
        private ConcurrentDictionary<string, ObservableCollection<RspCombiTempStockQry>> _dataCombiTempStockDic = new ConcurrentDictionary<string, ObservableCollection<RspCombiTempStockQry>>();
        /// <summary>
        /// 组合账户信息
        /// </summary>
        private ConcurrentDictionary<string, ObservableCollection<RspCombiProcInfo>> _dataCombiProcInfoDic = new ConcurrentDictionary<string, ObservableCollection<RspCombiProcInfo>>();

        //保存账户的信息
        private ConcurrentDictionary<String, ObservableCollection<ConditionInfo>> _dataConInfoActiveAccDic = new ConcurrentDictionary<String, ObservableCollection<ConditionInfo>>();
        //保存账户下的行情监控信息
        private ConcurrentDictionary<String, ObservableCollection<ConditionInfo>> _dataConInfoMonitorAccDic = new ConcurrentDictionary<String, ObservableCollection<ConditionInfo>>();
        /// <summary>
        /// 组合交易信息
        /// </summary>
        private static ProtfTradDataService _dataProtfTradservice;
        /// <summary>
        /// 数据中心子ID
        /// </summary>
        public string SubID { get { return DataSubID.SF_PROTFTRAD_DATA_TRANSFER; } }
        /// <summary>
        /// Private, so instances come only from GetProtfTradInstance; the constructor registers the
        /// instance with the aggregator under the data transfer ID.
        /// </summary>
        private ProtfTradDataService()
        {
            //订阅服务
            UcfContext.EventAggregator.Subscribe(this, DataSubID.SF_PROTFTRAD_DATA_TRANSFER);
        }

        ~ProtfTradDataService()
        {
            // Drops the aggregator registration that the constructor made.
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        /// <summary>
        /// 组合账户数据服务单元
        /// </summary>
        /// <returns></returns>
        public static ProtfTradDataService GetProtfTradInstance()
        {
            // Created lazily on the first call; every later call returns that same object, so all
            // callers share one cache.
            if (_dataProtfTradservice == null)
            {
                _dataProtfTradservice = new ProtfTradDataService();
            }
            return _dataProtfTradservice;
        }

        /// <summary>
        /// 增量更新组合账户
        /// </summary>
        /// <param name="prd">组合账户</param>
        public void SetProduct(Product prd)
        {
            // The product account is the dictionary key, so a null product or an empty account
            // cannot be stored.
            if (prd == null || String.IsNullOrEmpty(prd.ProductAccount))
            {
                return;
            }
            // For a known account only the name is refreshed on the object already stored, and the
            // rest of prd is discarded. Anyone holding the earlier reference sees the new name.
            if (_productDic.ContainsKey(prd.ProductAccount))
            {
                _productDic[prd.ProductAccount].ProductName = prd.ProductName;
                return;
            }
            // The caller's object itself becomes the cached entry, so later changes to it show up
            // here.
            _productDic.Add(prd.ProductAccount, prd);
        }

        /// <summary>
        /// 获取组合账户
        /// </summary>
        /// <param name="prdaccount"></param>
        /// <returns></returns>
        public Product GetProduct(String prdaccount)
        {
            // Checked first because Dictionary.ContainsKey throws ArgumentNullException for a null
            // key.
            if (String.IsNullOrEmpty(prdaccount))
            {
                return null;
            }
            if (_productDic.ContainsKey(prdaccount))
            {
                return _productDic[prdaccount];
            }
            return null;
        }

        /// <summary>
        /// 获取资金账户下关联的交易单元
        /// </summary>
        /// <param name="account">资金账户</param>
        /// <returns></returns>
        public List<RspTradeUnit> GetAccountTradeUnit(string account)
        {
            // Unlike the overload below, this never returns null: an empty or unknown account
            // yields a fresh empty list.
            List<RspTradeUnit> tradeunit = new List<RspTradeUnit>();
            if (string.IsNullOrEmpty(account))
            {
                return tradeunit;
            }
            if (_dataTradeUnitDic.ContainsKey(account))
            {
                // Returns the cached list itself, so adding to the result changes the cache.
                tradeunit = _dataTradeUnitDic[account];
            }
            return tradeunit;
        }

        /// <summary>
        /// 获取资金账户下某一资产性质关联的交易单元
        /// </summary>
        /// <param name="account">资金账户</param>
        /// <param name="assetprop">资产性质标识</param>
        /// <returns></returns>
        public List<RspTradeUnit> GetAccountTradeUnit(string account, char assetprop)
        {
            // Takes the same lock as SetAccountTradeUnit, so the filter never enumerates the list
            // while a unit is being appended to it.
            lock (_dataTradeUnitDic)
            {
                if (string.IsNullOrEmpty(account))
                {
                    // Returns null for an empty or unknown account but an empty list for a known
                    // account with no matching units, so callers must handle both cases.
                    return null;
                }
                if (_dataTradeUnitDic.ContainsKey(account))
                {
                    // Builds a new list from the filter. For example, units A('1'), B('2'), C('1')
                    // with assetprop '1' yield a new [A, C] that is independent of the cache.
                    var first = _dataTradeUnitDic[account].Where(r => r.AssetProp == assetprop);
                    List<RspTradeUnit> list = new List<RspTradeUnit>();
                    foreach (RspTradeUnit rtu in first)
                    {
                        list.Add(rtu);
                    }
                    return list;
                }
                return null;
            }
        }

        /// <summary>
        /// 设置资金账户关联交易单元数据
        /// </summary>
        /// <param name="account">资金账户</param>
        /// <param name="tradeunit">交易单元</param>
        public void SetAccountTradeUnit(string account, RspTradeUnit tradeunit)
        {
            lock (_dataTradeUnitDic)
            {
                // The trade unit code is the duplicate key, so a unit without a code is rejected.
                if (string.IsNullOrEmpty(account) || tradeunit == null || string.IsNullOrEmpty(tradeunit.TradeUnit))
                {
                    return;
                }
                if (_dataTradeUnitDic.ContainsKey(account))
                {
                    // A unit whose code is already listed is dropped, even if its other fields
                    // differ; the first stored object wins.
                    if (_dataTradeUnitDic[account].Where(r => r.TradeUnit == tradeunit.TradeUnit).Count() > 0)
                    {
                        return;
                    }
                    _dataTradeUnitDic[account].Add(tradeunit);
                }
                else
                {
                    //第一次添加
                    List<RspTradeUnit> list = new List<RspTradeUnit>();
                    list.Add(tradeunit);
                    // The first unit for an account starts its list, and later getters return this
                    // same list object.
                    _dataTradeUnitDic.TryAdd(account, list);
                }
            }
        }

        /// <summary>
        /// 获取组合账户关联交易单元数据
        /// </summary>
        /// <param name="prodacc">组合账户</param>
        /// <returns></returns>
        public List<RspTradeUnit> GetProductTradeUnit(string prodacc)
        {
            // Returns the stored list, or null when the product account is empty or unknown.
            lock (_dataProdTradeUnitDic)
            {
                if (string.IsNullOrEmpty(prodacc))
                {
                    return null;
                }
                if (_dataProdTradeUnitDic.ContainsKey(prodacc))
                {
                    return _dataProdTradeUnitDic[prodacc];
                }
            }
            return null;
        }

        /// <summary>
        /// 加当前账户数据关联交易单元数据
        /// </summary>
        /// <param name="prodacc">账户</param>
        /// <param name="tradeunit">交易单元</param>
        public void SetProductTradeUnit(string prodacc, string tradeunit)
        {
            lock (_dataProdTradeUnitDic)
            {
                // Product links store a new RspTradeUnit that carries only the code; all its other
                // fields keep their defaults.
                RspTradeUnit unit = new RspTradeUnit();
                unit.TradeUnit = tradeunit;
                if (string.IsNullOrEmpty(prodacc) || string.IsNullOrEmpty(tradeunit))
                {
                    return;
                }
                if (_dataProdTradeUnitDic.ContainsKey(prodacc))
                {
                    // The code is the duplicate key here as well, so each code appears once per
                    // product account.
                    if (_dataProdTradeUnitDic[prodacc].Where(r => r.TradeUnit == tradeunit).Count() > 0)
                    {
                        return;
                    }
                    _dataProdTradeUnitDic[prodacc].Add(unit);
                }
                else
                {
                    //第一次添加
                    List<RspTradeUnit> list = new List<RspTradeUnit>();
                    list.Add(unit);
                    _dataProdTradeUnitDic.TryAdd(prodacc, list);
                }
            }
        }

        /// <summary>
        /// 获取交易员管理的组合账户列表
        /// </summary>
        private List<String> GetUserProductAccounts(String prodacc)
        {
            // Returns the stored list of trader codes linked to a product account, or null when
            // there is none.
            lock (_dataProdUserDic)
            {
                if (_dataProdUserDic.ContainsKey(prodacc))
                {
                    return _dataProdUserDic[prodacc];
                }
            }
            return null;
        }

        /// <summary>
        /// 增加组合账户和交易员的关联关系
        /// </summary>
        /// <param name="prodacc">账户</param>
        /// <param name="account">交易员代码</param>
        public void SetProductAccount(string prodacc, string account)
        {
            lock (_dataProdUserDic)
            {
                // Only null is rejected here, so unlike the other setters an empty string is
                // accepted as a key or a trader code.
                if (prodacc == null || account == null)
                {
                    return;
                }
                if (_dataProdUserDic.ContainsKey(prodacc))
                {
                    // The string Equals check keeps each trader code once per product; for
                    // example, linking "T1" twice leaves a single "T1".
                    if (_dataProdUserDic[prodacc].Where(r => r.Equals(account)).Count() > 0)
                    {
                        return;
                    }
                    _dataProdUserDic[prodacc].Add(account);
                }
                else
                {
                    //第一次添加
                    List<string> list = new List<string>();
                    list.Add(account);
                    _dataProdUserDic.TryAdd(prodacc,list);
                }
            }
        }

        /// <summary>
        /// 取消组合账户和交易员的关系
        /// </summary>
        /// <param name="user">交易员代码</param>
        /// <param name="prodid">账户</param>
        public void RemoveProdAndAccRelation(string prodid, string user)
        {

            // Removes the relation in both directions: the trader from the product's trader list,
            // and the product from that trader's entry in _dataAccProdDic.
            if (string.IsNullOrEmpty(prodid) || string.IsNullOrEmpty(user))
            {
                return;
            }
            if (_dataProdUserDic.ContainsKey(prodid))
            {
                // List.Remove drops the first equal string; SetProductAccount prevents duplicates,
                // so this removes the only one.
                if (_dataProdUserDic[prodid].IndexOf(user) != -1)
                {
                    _dataProdUserDic[prodid].Remove(user);
                }
            }
            if (_dataAccProdDic.ContainsKey(user))
            {
                // Matched by ProductAccount; only the first matching product is removed from the
                // trader's list.
                var first = _dataAccProdDic[user].Where(o => o.ProductAccount == prodid);
                if (first.Count() != 0)
                {
                    _dataAccProdDic[user].Remove(first.ToList()[0]);
                }
            }
        }

        /// <summary>
        /// 移除组合账户
        /// </summary>
        /// <param name="prodid">账户</param>
        public void RemoveProduct(string prodid)
        {
            // Touches only _productDic; relation maps that mention this account keep their
            // entries.
            if (string.IsNullOrEmpty(prodid))
            {
                return;
            }
            if (_productDic.ContainsKey(prodid))
            {
                _productDic.Remove(prodid);
            }
        }

        /// <summary>
        /// 获取账户管理的组合账户列表
        /// </summary>
        /// <param name="account">资金账户</param>
        /// <returns></returns>
        public List<Product> GetAccountProduct(string account)
        {
            // Returns the stored list, or null for an empty or unknown account.
            lock (_dataAccProdDic)
            {
                if (string.IsNullOrEmpty(account))
                {
                    return null;
                }
                if (_dataAccProdDic.ContainsKey(account))
                {
                    return _dataAccProdDic[account];
                }
            }
            return null;
        }

        /// <summary>
        /// 增量加载账户关联组合账户列表
        /// </summary>
        /// <param name="account">资金账户</param>
        /// <param name="prd">组合账户</param>
        public void SetAccountProduct(string account, Product prd)
        {
            lock (_dataAccProdDic)
            {
                // ProductAccount is the key used to match, so products without one are rejected.
                if (string.IsNullOrEmpty(account) || prd == null || string.IsNullOrEmpty(prd.ProductAccount))
                {
                    return;
                }
                if (_dataAccProdDic.ContainsKey(account))
                {
                    //非第一次加载
                    foreach (Product p in _dataAccProdDic[account].Where(r => r.ProductAccount == prd.ProductAccount))
                    {
                        p.ProductAccount = prd.ProductAccount;
                        p.ProductName = prd.ProductName;
                        return;
                    }
                    _dataAccProdDic[account].Add(prd);
                    return;
                }
                else
                {
                    //关联组合账户第一次加载
                    List<Product> list = new List<Product>();
                    list.Add(prd);
                    // The first product for an account starts its list.
                    _dataAccProdDic.TryAdd(account, list);
                }
            }
        }

        /// <summary>
        /// 获取组合模型模板
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public ObservableCollection<RspCombiTempQry> GetCombiTemp(string user)
        {
            // Get-or-create: an unknown user gets an empty collection, which is registered before
            // it is returned. Items later added to it are seen by the next caller. A null user
            // throws from ConcurrentDictionary.ContainsKey.
            if (_dataCombiTempDic.ContainsKey(user))
            {
                return _dataCombiTempDic[user];
            }
            ObservableCollection<RspCombiTempQry> result = new ObservableCollection<RspCombiTempQry>();
            _dataCombiTempDic[user] = result;
            return result;
        }

        /// <summary>
        /// 组合模型模板信息
        /// </summary>
        /// <param name="value">组合请求的模型信息</param>
        public void SetCombiTemp(RspCombiTempQry value)
        {

        }

        /// <summary>
        /// 删除组合模型模板
        /// </summary>
        /// <param name="user"></param>
        /// <param name="modelCode">模型代码</param>
        public void DelCombiTemp(string user, string modelCode)
        {
            // Nothing happens for a user with no registered collection.
            ObservableCollection<RspCombiTempQry> result = null;
            if (_dataCombiTempDic.ContainsKey(user))
            {
                result = _dataCombiTempDic[user];
            }
            else
            {
                return;
            }
            // Every template with this model code is removed. The ToList snapshot is needed
            // because removing from the collection while enumerating a live query over it would
            // throw InvalidOperationException.
            var value = result.Where((r) => r.ModelCode == modelCode);
            if (value.Count() > 0)
            {
                foreach (var item in value.ToList())
                {
                    result.Remove(item);
                }
            }
        }

        /// <summary>
        /// 根据账户，获取组合账户相关信息
        /// </summary>
        /// <param name="prodAccount">组合账户</param>
        /// <returns></returns>
        public ObservableCollection<RspCombiProcInfo> GetCombiProdInfo(string prodAccount)
        {
            // Same get-or-create pattern, keyed by product account, so callers always get a
            // collection they can bind to.
            if (_dataCombiProcInfoDic.ContainsKey(prodAccount))
            {
                return _dataCombiProcInfoDic[prodAccount];
            }
            ObservableCollection<RspCombiProcInfo> o = new ObservableCollection<RspCombiProcInfo>();
            _dataCombiProcInfoDic[prodAccount] = o;
            return o;
        }

        /// <summary>
        /// 删除组合账户信息
        /// </summary>
        /// <param name="prodAccount">账户</param>
        /// <param name="combiNo">组合信息的组合编号</param>
        public void DelCombiProdInfo(string prodAccount, string combiNo)
        {
            if (_dataCombiProcInfoDic.ContainsKey(prodAccount))
            {
                ObservableCollection<RspCombiProcInfo> infos = _dataCombiProcInfoDic[prodAccount];
                // The snapshot allows removal during the loop; every entry with this combination
                // number is removed.
                foreach (RspCombiProcInfo info in infos.Where(a => a.CombiNo == combiNo).ToList())
                {
                    infos.Remove(info);
                }
            }
        }

        /// <summary>
        /// 组合账户相关信息
        /// </summary>
        /// <param name="info">查询回来的组合信息</param>
        public void SetCombiProdInfo(RspCombiProcInfo info)
        {
            // ProdAccount is the key, so null is rejected; an empty string is still accepted.
            if (info == null || info.ProdAccount == null)
            {
                return;
            }
            lock (_dataCombiProcInfoDic)
            {
                if (_dataCombiProcInfoDic.ContainsKey(info.ProdAccount))
                {
                    ObservableCollection<RspCombiProcInfo> infos = _dataCombiProcInfoDic[info.ProdAccount];
                    // Matched by CombiNo. Matches are updated field by field in place, so bound
                    // items keep their identity and the incoming object is not stored.
                    var first = infos.Where(a => a.CombiNo == info.CombiNo);
                    if (first.Count() > 0)
                    {
                        foreach (var o in first)
                        {
                            o.BranchNo = info.BranchNo;
                            o.CombiName = info.CombiName;
                            o.CombiNo = info.CombiNo;
                            o.ProdAccount = info.ProdAccount;
                            o.ProductName = info.ProductName;
                            o.EstablishDate = info.EstablishDate;
                            o.Remark = info.Remark;
                        }
                    }
                    else
                    {
                        // With no match, the caller's object is appended and raises the
                        // collection's add notification.
                        infos.Add(info);
                    }
                }
                else
                {
                    // The first info for a product account creates its collection.
                    _dataCombiProcInfoDic[info.ProdAccount] = new ObservableCollection<RspCombiProcInfo>();
                    _dataCombiProcInfoDic[info.ProdAccount].Add(info);
                }
            }
        }

        /// <summary>
        /// 获取模型模板的标的信息
        /// </summary>
        /// <param name="modelCode">模板代码</param>
        /// <returns></returns>
        public ObservableCollection<RspCombiTempStockQry> GetCombiTempStocks(string modelCode)
        {
            // Get-or-create keyed by model code, registering an empty collection for an unknown
            // code.
            if (_dataCombiTempStockDic.ContainsKey(modelCode))
            {
                return _dataCombiTempStockDic[modelCode];
            }
            ObservableCollection<RspCombiTempStockQry> result = new ObservableCollection<RspCombiTempStockQry>();
            _dataCombiTempStockDic[modelCode] = result;
            return result;
        }

        /// <summary>
        /// 组合模型模板的标的信息
        /// </summary>
        /// <param name="modelCode">模型代码</param>
        /// <param name="rtsq">新增或修改的模型模板的标的信息</param>
        public void SetCombiTempStocks(string modelCode, RspCombiTempStockQry rtsq)
        {
            lock (_dataCombiTempStockDic)
            {
                //增量加载
                if (_dataCombiTempStockDic.ContainsKey(modelCode))
                {
                    ObservableCollection<RspCombiTempStockQry> result = _dataCombiTempStockDic[modelCode];
                    // StockCode is the match key. Matches get Amount, ExchangeType and ModelCode
                    // copied in place, and rtsq itself is not stored.
                    var value = result.Where((r) => r.StockCode == rtsq.StockCode);
                    if (value.Count() > 0)
                    {
                        foreach (var item in value)
                        {
                            item.Amount = rtsq.Amount;
                            item.ExchangeType = rtsq.ExchangeType;
                            item.ModelCode = rtsq.ModelCode;
                        }
                    }
                    else
                    {
                        // A new stock code is appended to the model's collection.
                        result.Add(rtsq);
                    }

                }
                else
                {
                    //第一次添加
                    ObservableCollection<RspCombiTempStockQry> result = new ObservableCollection<RspCombiTempStockQry>();
                    // The first stock for a model creates and registers its collection before the
                    // add.
                    _dataCombiTempStockDic[modelCode] = result;
                    _dataCombiTempStockDic[modelCode].Add(rtsq);
                }
            }
        }
        /// <summary>
        /// 删除组合模型模板的标的信息
        /// </summary>
        /// <param name="modelCode">模型代码</param>
        /// <param name="code">标的代码</param>
        public void DelCombiTempStocks(string modelCode, string code)
        {
            // An unknown model code is ignored.
            if (_dataCombiTempStockDic.ContainsKey(modelCode))
            {
                ObservableCollection<RspCombiTempStockQry> result = _dataCombiTempStockDic[modelCode];
                var value = result.Where(a => a.StockCode == code);
                lock(value)
                {
                    // The snapshot allows removal during the loop; every entry with this stock
                    // code is removed.
                    foreach (RspCombiTempStockQry item in value.ToList())
                    {
                        result.Remove(item);
                    }
                }
                
            }
        }
        /// <summary>
        /// 根据资金账户，查询第一个非衍生品的交易单元
        /// </summary>
        /// <param name="op"></param>
        /// <param name="asspro"></param>
        /// <param name="balence"></param>
        /// <returns></returns>
        public string GetTradeUnit(string op, char asspro, double balence)
        {
            // Scans the account's units in stored order and returns the code of the first whose
            // AssetProp equals asspro. For example, [U1 'a', U2 'b'] with 'b' gives U2's code. An
            // unknown account or no match gives an empty string.
            lock (_dataTradeUnitDic)
            {
                if (_dataTradeUnitDic.ContainsKey(op))
                {
                    foreach (RspTradeUnit item in _dataTradeUnitDic[op])
                    {
                        if (item.AssetProp == asspro)
                        {
                            return item.TradeUnit;
                        }
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// 根据账号存储数据
        /// </summary>
        /// <param name="account"></param>
        /// <param name="coninfo"></param>
        public void SetConditionInfo(string account, ConditionInfo coninfo)
        {
            // ConditionID is the match key within an account, so both it and the account are
            // required.
            if (coninfo == null || String.IsNullOrEmpty(coninfo.ConditionID) || String.IsNullOrEmpty(account))
            {
                return;
            }
            // Book types condition and lossprofit go to the active set; every other book type goes
            // to the price-monitor set.
            if (coninfo.BookType == BooksType.condition || coninfo.BookType == BooksType.lossprofit)//预约台
            {
                lock (_dataConInfoActiveAccDic)
                {
                    if (_dataConInfoActiveAccDic.ContainsKey(account))
                    {
                        // On the first entry with the same ConditionID, the incoming and stored
                        // objects go to AutoCopy and the method returns. The stored object stays
                        // in the collection and the incoming one is not added.
                        foreach (var Obr in _dataConInfoActiveAccDic[account].Where(r => r.ConditionID == coninfo.ConditionID))
                        {
                            coninfo.AutoCopy(Obr);
                            return;
                        }
                        // An unseen ConditionID is appended.
                        _dataConInfoActiveAccDic[account].Add(coninfo);
                        return;
                    }
                    else
                    {
                        ObservableCollection<ConditionInfo> Obcon = new ObservableCollection<ConditionInfo>();
                        Obcon.Add(coninfo);
                        // The first condition for an account creates its collection.
                        _dataConInfoActiveAccDic[account] = Obcon;
                    }
                }
            }
            else
            {
                // Monitor records that are triggered and whose GenerateData differs from today's
                // date, as an eight-digit year-month-day integer, are dropped. Triggered records
                // from today and untriggered records from any day are kept.
                if ((coninfo.GenerateData != Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd"))) && (coninfo.CDStatu == ConditionStatu.trigged))
                {
                    return;
                }
                lock (_dataConInfoMonitorAccDic)
                {
                    if (_dataConInfoMonitorAccDic.ContainsKey(account))
                    {
                        // Same merge rule as the active set: the first match goes to AutoCopy, and
                        // the incoming object is not added.
                        foreach (var Obr in _dataConInfoMonitorAccDic[account].Where(r => r.ConditionID == coninfo.ConditionID))
                        {
                            coninfo.AutoCopy(Obr);
                            return;
                        }
                        _dataConInfoMonitorAccDic[account].Add(coninfo);
                        return;
                    }
                    else
                    {
                        ObservableCollection<ConditionInfo> Obcon = new ObservableCollection<ConditionInfo>();
                        Obcon.Add(coninfo);
                        // The first monitor record for an account creates its collection.
                        _dataConInfoMonitorAccDic[account] = Obcon;
                    }
                }
            }
        }
        /// <summary>
        /// 根据账号，获取
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        public ObservableCollection<ConditionInfo> GetConditionInfoByAcc(string account)
        {
            // Reads only the active set and returns null for an unknown account, unlike the
            // monitor getter below.
            if (string.IsNullOrEmpty(account))
            {
                return null;
            }
            lock (_dataConInfoActiveAccDic)
            {
                if (_dataConInfoActiveAccDic.ContainsKey(account))
                {
                    return _dataConInfoActiveAccDic[account];
                }
            }
            return null;
        }


        /// <summary>
        /// 获取账户下行情监控信息
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        public ObservableCollection<ConditionInfo> GetPriceMonitorInfoByAcc(string account)
        {
            if (String.IsNullOrEmpty(account))
            {
                return null;
            }
            lock (_dataConInfoMonitorAccDic)
            {
                // Creates and registers an empty collection for an unknown account, so the caller
                // always gets a non-null collection. Because the key then exists, later
                // SetConditionInfo calls add into this same collection.
                if (!_dataConInfoMonitorAccDic.ContainsKey(account))
                {
                    _dataConInfoMonitorAccDic.TryAdd(account, new ObservableCollection<ConditionInfo>());
                }
                return _dataConInfoMonitorAccDic[account];
            }
        }
        /// <summary>
        /// 根据条件单编号查找条件单信息
        /// </summary>
        /// <param name="conditionID"></param>
        /// <returns></returns>
        public ConditionInfo GetConditionInfoByID(string account, string conditionID)
        {
            // Searches only the active set, so conditions stored under other book types are not
            // found here.
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(conditionID))
            {
                return null;
            }
            lock (_dataConInfoActiveAccDic)
            {
                if (_dataConInfoActiveAccDic.ContainsKey(account))
                {
                    // Returns the first entry with this ConditionID; the loop ends after one pass,
                    // and null follows when nothing matches.
                    foreach (var Obr in _dataConInfoActiveAccDic[account].Where(r => r.ConditionID == conditionID))
                    {
                        return Obr;
                    }
                }
                return null;
            }
        }
    }
}
