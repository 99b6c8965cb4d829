/*
 * Keeps a quote adapter's in-memory state. It holds subscriber-to-code tables for several quote
 * feeds, plus caches of market info, market snapshots, per-product snapshots, CRC values and name
 * lists. Every subscription table is keyed by an arbitrary subscriber object. Add and remove calls
 * return a flag, or a list of codes, that says whether a code is new to this subscriber or whether
 * no subscriber still holds it. The snapshot path runs from AddOrUpdateMarketSnap, which stores a
 * MarketSnap and rebuilds the per-product index QuoteSnaps. GetQuoteSnapshot reads that index and
 * falls back through TypeCodeDic and then a market code trimmed at its first dot.
 */
using QUABERIX.Common.Models;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Runtime.CompilerServices;

namespace QUABERIX.QuoteAdapter.QuoteCommon
{
    public class QuoteData
    {
        /// <summary>
        /// Maps each subscriber object to the set of QuoteCodes it holds. HashSet is not a
        /// concurrent type, and every method here that changes these sets does so inside
        /// lock(this).
        /// </summary>
        private ConcurrentDictionary<object, HashSet<QuoteCode>> _subDictionary;
        /// <summary>
        /// Has the same subscriber-to-codes shape as _subDictionary, but the inner
        /// ConcurrentDictionary serves as a set. Its keys are the BankQuoteCodes and every stored
        /// value is null.
        /// </summary>
        private ConcurrentDictionary<object, ConcurrentDictionary<BankQuoteCode, object>> _subYhjDictionary;
        /// <summary>
        /// A set-style table of the same shape for option and index settlement subscriptions, keyed
        /// by QuoteCode.
        /// </summary>
        private ConcurrentDictionary<object, ConcurrentDictionary<QuoteCode, object>> _subOptionIndexDictionary;
        /// <summary>
        /// Maps a market code to its MarketInfo list; GetMarketTypes searches that list by
        /// BlockCode.
        /// </summary>
        private ConcurrentDictionary<string, List<MarketInfo>> _marketInfoDictionary;
        /// <summary>
        /// Latest MarketSnap per market code; each successful store here also rebuilds that
        /// market's entry in QuoteSnaps.
        /// </summary>
        private ConcurrentDictionary<string, MarketSnap> _marketSnaps;
        //第二级 - Key MarketCode 第一级
        //第三级 - 以ProdCode为Key
        private ConcurrentDictionary<string, ConcurrentDictionary<string, QuoteSnapshot>> QuoteSnaps;
        /// <summary>
        /// Maps a key to a list of strings, read and replaced whole by GetPreNameList and
        /// AddPreNameInfo; the caller's list instance is stored as is.
        /// </summary>
        private ConcurrentDictionary<string, List<string>> _prepostdatalist;
        /// <summary>
        /// GetQuoteSnapshot builds the key as quoteCode + FieldConst.LogoUnderLine + marketCode,
        /// and the value is the market code to retry the lookup under. UpdateTypeCode only adds, so
        /// the first value written for a key is the one kept.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> _typecode = new ConcurrentDictionary<string, string>();  //单一合约标示，用于实时行情

        /// <summary>
        /// Returns the live dictionary, not a copy, so entries that callers add through it are seen
        /// at once by GetQuoteSnapshot.
        /// </summary>
        public ConcurrentDictionary<string, string> TypeCodeDic
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _typecode; }
        }

        //保存已获取产品列表的市场
        private List<string> _hasGetProductListMarket;
        // 保存BondYH 保存债券银行间
        private ConcurrentDictionary<object, ConcurrentDictionary<BondQDBJSnapshot, object>> _subBondBJYhDictionary;
        // 保存 BondGs 保存协会债券
        private ConcurrentDictionary<object, HashSet<QuoteCode>> _subBondGSCJDictionary;
        // 保存抵押文件服务推送 Preposting  client->Mic+Beizhu
        private ConcurrentDictionary<object, HashSet<QuoteCode>> _subPrepostingDictionary;
        // 保存预披露推送 RegPretrial client->Mic+Beizhu
        private ConcurrentDictionary<object, HashSet<QuoteCode>> _subRegPretrialDictionary;
        // 保存科创板 股票申请文件 client->Mic+Beizhu
        private ConcurrentDictionary<object, HashSet<QuoteCode>> _subStockIssueInfoDictionary;
        //保存CRC用
        private ConcurrentDictionary<string, long> _marketCRCDictionary;


        /// <summary>
        /// 管理所有的订阅。
        /// 添加或者付方引进订阅
        /// 返回true if the quote code should be remove from the server.
        /// </summary>
        /// <param name="targetObj"></param>
        /// <param name="prodObj"></param>
        /// <param name="subType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ManageSubData(object targetObj, QuoteCode prodObj, SubscribeType subType)
        {
            // The helpers scan all subscribers and then change one set. Holding the lock around
            // both makes the "does anyone else hold it" answer and the change happen as one step.
            lock (this)
            {
                switch (subType)
                {
                    // Add returns true only when this subscriber did not already hold the code;
                    // other subscribers are not consulted.
                    case SubscribeType.Add:
                        return AddTargetSubData(targetObj, prodObj, _subDictionary);
                    case SubscribeType.Remove:
                        return AddSubData(targetObj, prodObj, _subDictionary);
                    case SubscribeType.RemoveAll:
                        // Takes the code from this subscriber and returns true when no subscriber
                        // holds it afterwards.
                        return RemoveSubData(targetObj, prodObj, _subDictionary);
                    default:
                        // Unknown subscribe types change nothing and return true.
                        return true;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ManageSubYhjData(object targetObj, BankQuoteCode prodObj, SubscribeType subType)
        {
            // The catch only rethrows, so exceptions from the helpers reach the caller unchanged.
            try
            {
                switch (subType)
                {
                    // Add returns false and records nothing in _subYhjDictionary.
                    case SubscribeType.Add:
                        return false;
                    case SubscribeType.Remove:
                        return AddSubYhjData(targetObj, prodObj);
                    case SubscribeType.RemoveAll:
                        // Removes the code from this subscriber's entry and returns true once no
                        // subscriber holds it.
                        return RemoveSubYhjData(targetObj, prodObj);
                    default:
                        return true;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 返回true可以添加订阅
        /// </summary>
        /// <param name="o"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AddSubYhjData(object o, BankQuoteCode x)
        {
            // flag becomes true if any subscriber, o included, already holds x before this call,
            // and the method returns its negation. Example: subscriber A holds X and B calls with
            // X. The scan finds X under A, so the call returns false, yet X is still added under
            // B.
            var flag = false; //总的订阅表中是否存在
            foreach (var item in this._subYhjDictionary.Values)
            {
                if (item.ContainsKey(x))
                {
                    flag = true;
                    break;
                }
            }

            // The entry for o is created on first use; the indexer read right after TryAdd relies
            // on the entry existing by then.
            if (this._subYhjDictionary.ContainsKey(o))
            {
                if (!this._subYhjDictionary[o].ContainsKey(x))
                {
                    this._subYhjDictionary[o].TryAdd(x, null);
                }
                else
                {
                    flag = true;
                }
            }
            else
            {
                this._subYhjDictionary.TryAdd(o, new ConcurrentDictionary<BankQuoteCode, object>());
                this._subYhjDictionary[o].TryAdd(x, null);
            }
            return !flag;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<BankQuoteCode> RemoveAllYHJSubData(object o)
        {
            // ConcurrentDictionary.Keys returns a copy, so removing keys inside the loop does not
            // disturb the iteration. The result keeps only codes that no subscriber holds
            // afterwards, and the emptied inner dictionary stays registered under o.
            var result = new List<BankQuoteCode>();
            if (this._subYhjDictionary.ContainsKey(o))
            {
                foreach (var item in this._subYhjDictionary[o].Keys)
                {
                    if (this.RemoveSubYhjData(o, item))
                    {
                        result.Add(item);
                    }
                }

                this._subYhjDictionary[o].Clear();
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RemoveSubYhjData(object o, BankQuoteCode x)
        {
            // ConcurrentDictionary offers Remove(key) only through IDictionary, hence the cast.
            // Nothing is removed when o or x is unknown.
            if (this._subYhjDictionary.ContainsKey(o) && this._subYhjDictionary[o].ContainsKey(x))
                ((IDictionary<BankQuoteCode, object>)this._subYhjDictionary[o]).Remove(x);

            // The scan runs even when nothing was removed, so an unknown o still gets true for a
            // code nobody holds. Unlike RemoveSubData, an emptied inner dictionary is left under
            // o.
            foreach (var item in this._subYhjDictionary.Values)
            {
                if (item.ContainsKey(x)) return false;//不能真正移除，其他人还在用
            }
            return true;
        }
        /// <summary>
        ///     获取已存在的订阅列表.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<QuoteCode> GetAlreadyExistSubscribe(MarketInfo marketInfo)
        {
            // Collects every subscriber's codes whose Mic equals marketInfo.Mic, so a code held by
            // several subscribers appears several times before the Distinct step.
            var result = new List<QuoteCode>();

            // The lock covers only the foreach statement. The Distinct that follows uses
            // QuoteCode's equality to fold the repeats into one entry.
            lock (this)
            foreach (HashSet<QuoteCode> item in this._subDictionary.Values)
            {
                result.AddRange(item.Where(o => o.Mic == marketInfo.Mic));
            }

            return result.Distinct().ToList();
        }

        /// <summary>
        /// 获取所有已存在的订阅
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<QuoteCode> GetAllAlreadyExistSubscribe()
        {
            // Gathers all codes across all subscribers under the lock and then drops repeats with
            // QuoteCode's equality.
            var list = new List<QuoteCode>();

            lock (this)
            foreach (var item in this._subDictionary.Values)
            {
                list.AddRange(item);
            }
            
            return list.Distinct().ToList();
        }

        /// <summary>
        /// 根据上游订阅者，获取订阅列表
        /// </summary>
        /// <param name="targetObj"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<QuoteCode> GetCacheDataByTargetObj(object targetObj)
        {
            // ConcurrentDictionary throws on a null key, so a null subscriber is answered with
            // null before any lookup.
            if (targetObj == null)
            {
                return null;
            }
            lock (this)
            if (this._subDictionary.ContainsKey(targetObj))
            {
                // ToList returns a copy, so the caller can enumerate it while the stored set keeps
                // changing.
                var targetCacheSubData = this._subDictionary[targetObj];
                if (targetCacheSubData == null) return null;
                else return targetCacheSubData.ToList();
            }

            return null;
        }

        /// <summary>
        /// 根据上游 订阅 退订 全退订
        /// </summary>
        /// <param name="targetObj"></param>
        /// <param name="subType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<QuoteCode> ManageSubData(object targetObj, SubscribeType subType)
        {
            lock (this)
            {
                switch (subType)
                {
                    case SubscribeType.Add:
                    case SubscribeType.Remove:
                    case SubscribeType.RemoveAll:
                        return RemoveAllSubData(targetObj, _subDictionary);
 
                    default:
                        // Unlisted types return null rather than an empty list.
                        return null;
                }
            }
        }



        /// <summary>
        /// Wraps one code as a sequence so the HashSet constructor can seed a new set with it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<QuoteCode> SingleCode(QuoteCode o)
        {
            yield return o;
        }

        /// <summary>
        /// 返回true可以添加订阅
        /// </summary>
        /// <param name="o"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AddSubData(object o, QuoteCode x, ConcurrentDictionary<object, HashSet<QuoteCode>> subDictionary)
        {
            // flag turns true if any subscriber already holds x, including o itself. The return is
            // its negation, so true means x was new to the whole table. Example: A holds X and B
            // adds X, so the result is false; if nobody held Y, B adding Y gives true.
            var flag = false; //总的订阅表中是否存在
            foreach (var item in subDictionary.Values)
            {
                if (item.Contains(x))
                {
                    flag = true;
                    break;
                }
            }

            HashSet<QuoteCode> set;
            // Whatever the result, x ends up in o's set. An existing set gains x if it lacked it,
            // and a new subscriber gets a one-element set.
            if (subDictionary.TryGetValue(o, out set))
            {
                if (!set.Contains(x))
                {
                    set.Add(x);
                }
            }
            else
            {
                subDictionary.TryAdd(o, new HashSet<QuoteCode>(SingleCode(x)));
            }

            return !flag;
        }

        /// <summary>
        /// 返回true表示该订阅者新添加了此订阅
        /// </summary>
        /// <param name="o"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AddTargetSubData(object o, QuoteCode x, ConcurrentDictionary<object, HashSet<QuoteCode>> subDictionary)
        {
            // added tracks only this subscriber. Example: A holds X; B adding X returns true, and
            // B adding X a second time returns false.
            var added = true;
            if (subDictionary.ContainsKey(o))
            {
                if (!subDictionary[o].Contains(x))
                {
                    subDictionary[o].Add(x);
                }
                else
                {
                    added = false;
                }
            }
            else
            {
                // A new empty set is stored first, and x is then added through the indexer.
                subDictionary.TryAdd(o, new HashSet<QuoteCode>());
                subDictionary[o].Add(x);
            }

            return added;
        }


        /// <summary>
        /// 返回true可以取消订阅
        /// </summary>
        /// <param name="o"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RemoveSubData(object o, QuoteCode x, ConcurrentDictionary<object, HashSet<QuoteCode>> subDictionary)
        {
            // Removes x from o's set. If the set is then empty, or null, o's entry is deleted so
            // that idle subscribers do not linger in the table.
            if (subDictionary.ContainsKey(o))
            {
                subDictionary[o].Remove(x);
                HashSet<QuoteCode> dataset;
                if (subDictionary.TryGetValue(o, out dataset))
                {
                    HashSet<QuoteCode> discardset;
                    if (dataset == null || dataset.Count == 0)
                    {
                        subDictionary.TryRemove(o, out discardset);
                    }
                }
            }

            // Returns true only when no remaining subscriber holds x. Example: A and B hold X. A
            // removing X gives false because B still holds it; B removing it afterwards gives
            // true.
            foreach (var item in subDictionary.Values)
            {
                if (item.Contains(x)) return false;//不能真正移除，其他人还在用
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<QuoteCode> RemoveAllSubData(object o, ConcurrentDictionary<object, HashSet<QuoteCode>> subDictionary)
        {
            var result = new List<QuoteCode>();
            if (_subDictionary.ContainsKey(o))
            {
                // ToList copies the codes first, because RemoveSubData removes from this same set
                // and may drop the entry. Enumerating the live HashSet would throw once it
                // changed.
                foreach (var item in _subDictionary[o].ToList())
                {
                    if (RemoveSubData(o, item, subDictionary))
                    {
                        result.Add(item);
                    }
                }
            }
            // Holds only the codes that no subscriber holds any more; codes still used by others
            // are left out.
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<QuoteCode> AddSubData(object targetObj, IList<QuoteCode> prodObjList, ConcurrentDictionary<object, HashSet<QuoteCode>> subDictionary)
        {
            // Runs the single-code AddSubData on each item in order and keeps the items that
            // returned true. A code listed twice is returned at most once, since the second call
            // finds it already held.
            List<QuoteCode> result = new List<QuoteCode>();
            foreach (var item in prodObjList)
            {
                if (this.AddSubData(targetObj, item, subDictionary))
                    result.Add(item);
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<QuoteCode> AddTargetSubData(object targetObj, IList<QuoteCode> prodObjList, ConcurrentDictionary<object, HashSet<QuoteCode>> subDictionary)
        {
            // Keeps the codes newly added for this subscriber. A code listed twice is returned
            // once, because the second call finds it already in the set.
            List<QuoteCode> result = new List<QuoteCode>();
            foreach (var item in prodObjList)
            {
                if (this.AddTargetSubData(targetObj, item, subDictionary))
                    result.Add(item);
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<QuoteCode> RemoveSubData(object targetObj, IList<QuoteCode> prodObjList, ConcurrentDictionary<object, HashSet<QuoteCode>> subDictionary)
        {
            // Keeps the codes that no subscriber holds after their removal. A code listed twice
            // can appear twice, because the second RemoveSubData again finds no holder and returns
            // true.
            List<QuoteCode> result = new List<QuoteCode>();
            foreach (var item in prodObjList)
            {
                if (this.RemoveSubData(targetObj, item, subDictionary))
                    result.Add(item);
            }
            return result;
        }


        #region 债券银行间
        /// <summary>
        /// 管理债券银行间订阅。
        /// 添加或者付方引进订阅
        /// 返回true if the quote bond bj should be remove from the server.
        /// </summary>
        /// <param name="targetObj"></param>
        /// <param name="prodObj"></param>
        /// <param name="subType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ManageSubBondBJData(object targetObj, BondQDBJSnapshot prodObj, SubscribeType subType)
        {
            try
            {
                switch (subType)
                {
                    case SubscribeType.Add:
                        return false; //不需要向hub提交订阅
                    case SubscribeType.Remove:
                        return AddBondBJSubData(targetObj, prodObj);
                    case SubscribeType.RemoveAll:
                        // Removes the code from this subscriber and returns true once no
                        // subscriber holds it.
                        return RemoveBondBJSubData(targetObj, prodObj);
                    default:
                        // Unknown subscribe types return true without touching the table.
                        return true;
                }
            }
            catch (Exception)
            {
                throw;
            }

        }
        /// <summary>
        /// 返回true可以添加订阅
        /// </summary>
        /// <param name="o"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AddBondBJSubData(object o, BondQDBJSnapshot x)
        {
            // Follows the same rule as AddSubYhjData, but the keys are BondQDBJSnapshot instances,
            // so matching depends on that type's equality.
            var flag = false; //总的订阅表中是否存在
            foreach (var item in this._subBondBJYhDictionary.Values)
            {
                if (item.ContainsKey(x))
                {
                    flag = true;
                    break;
                }
            }

            if (this._subBondBJYhDictionary.ContainsKey(o))
            {
                if (!this._subBondBJYhDictionary[o].ContainsKey(x))
                {
                    this._subBondBJYhDictionary[o].TryAdd(x, null);
                }
                else
                {
                    flag = true;
                }
            }
            else
            {
                this._subBondBJYhDictionary.TryAdd(o, new ConcurrentDictionary<BondQDBJSnapshot, object>());
                this._subBondBJYhDictionary[o].TryAdd(x, null);
            }
            return !flag;
        }
        /// <summary>
        /// 返回true可以取消订阅
        /// </summary>
        /// <param name="o"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RemoveBondBJSubData(object o, BondQDBJSnapshot x)
        {
            // The cast reaches IDictionary.Remove. Emptied inner dictionaries stay under o, and
            // the scan below decides the result even for an unknown o.
            if (this._subBondBJYhDictionary.ContainsKey(o) && this._subBondBJYhDictionary[o].ContainsKey(x))
                ((IDictionary<BondQDBJSnapshot, object>)this._subBondBJYhDictionary[o]).Remove(x);

            foreach (var item in this._subBondBJYhDictionary.Values)
            {
                if (item.ContainsKey(x)) return false;//不能真正移除，其他人还在用
            }
            return true;
        }

        #endregion

        #region 协会债券
        /// <summary>
        /// 协会债券订阅
        /// </summary>
        /// <param name="targetObj"></param>
        /// <param name="prodObjList"></param>
        /// <param name="subType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<QuoteCode> ManageSubBondGsCjData(object targetObj, IList<QuoteCode> prodObjList, SubscribeType subType)
        {
            lock (this)
            {
                switch (subType)
                {
                    case SubscribeType.Add:
                    case SubscribeType.Remove:
                        return AddSubDataBondGSCJ(targetObj, prodObjList);
                    case SubscribeType.RemoveAll:
                        return RemoveSubDataBondGSCJ(targetObj, prodObjList);
                    default:
                        // Unlisted types return null.
                        return null;
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<QuoteCode> AddSubDataBondGSCJ(object o, IList<QuoteCode> prodObjList)
        {
            // Unlike AddSubData, the result lists codes new to this subscriber only, and other
            // subscribers are not checked. A code repeated in prodObjList is returned once.
            List<QuoteCode> result = new List<QuoteCode>();
            // Creates o's set on first use, so the indexer read below always finds one.
            if (!this._subBondGSCJDictionary.ContainsKey(o))
            {
                this._subBondGSCJDictionary.TryAdd(o, new HashSet<QuoteCode>());
            }
            var list = this._subBondGSCJDictionary[o];
            foreach (var item in prodObjList)
            {
                if (!list.Contains(item))
                {
                    list.Add(item);
                    result.Add(item);
                }
            }

            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<QuoteCode> RemoveSubDataBondGSCJ(object o, IList<QuoteCode> prodObjList)
        {
            // Returns the codes actually removed from this subscriber; codes it never held are
            // left out.
            var result = new List<QuoteCode>();
            if (this._subBondGSCJDictionary.ContainsKey(o))
            {
                HashSet<QuoteCode> list = this._subBondGSCJDictionary[o];
                foreach (var item in prodObjList)
                {
                    if (list.Contains(item))
                    {
                        list.Remove(item);
                        result.Add(item);
                    }
                }
                // When the last code goes, the subscriber entry is dropped. TryRemove reuses list
                // as its out variable, which is not read again.
                if (list.Count == 0)
                {
                    this._subBondGSCJDictionary.TryRemove(o, out list);
                }
            }
            return result;
        }
        /// <summary>
        /// 协会债务行情是否存在
        /// </summary>
        /// <param name="targetObj"></param>
        /// <param name="prodObj"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsBondGSCJSubscribe(object targetObj, QuoteCode prodObj)
        {
            // Matches on ProdCode and Mic only, not on QuoteCode equality, and copies the set with
            // ToList before Exists runs. A null targetObj makes ContainsKey throw.
            lock (this)
            return _subBondGSCJDictionary.ContainsKey(targetObj) && _subBondGSCJDictionary[targetObj].ToList().Exists(o => o.ProdCode == prodObj.ProdCode && o.Mic == prodObj.Mic);
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool InvokeSubDelegate(object key, QuoteSnapshot prod)
        {
            // prod is a QuoteSnapshot tested against a HashSet<QuoteCode>, so membership uses
            // QuoteCode's equality. No lock is taken here.
            return this._subDictionary.ContainsKey(key) && this._subDictionary[key].Contains(prod);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HashSet<QuoteCode> GetSubDelegate(object key)
        {
            // Returns the stored set itself, not a copy, so any change made through it changes the
            // subscription table directly.
            if (this._subDictionary.ContainsKey(key))
            {
                return this._subDictionary[key];
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool InvokeSubYhjDelegate(object key, BankQuoteCode prod)
        {
            // An entry with an empty ProdCode matches a whole market. Example: an entry with
            // MarketCode "AB", empty ProdCode and theme T matches a prod with MarketCode "ABC",
            // any ProdCode and theme T. An entry with a ProdCode also needs an exact ProdCode
            // match.
            if (this._subYhjDictionary.ContainsKey(key))
            {
                foreach (var item in this._subYhjDictionary[key].Keys)
                {
                    if (string.IsNullOrEmpty(item.ProdCode))
                    {
                        if (prod.MarketCode.StartsWith(item.MarketCode) && item.ThemeType == prod.ThemeType) return true;
                        continue;
                    }
                    else if (prod.MarketCode.StartsWith(item.MarketCode) && item.ProdCode == prod.ProdCode && item.ThemeType == prod.ThemeType) return true;
                }
            }
            // Returns false when the subscriber is unknown or none of its entries match.
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool InvokeSubDelegate(object key, QuoteCode prod)
        {
            // Applies the same set membership check as the QuoteSnapshot overload, with no lock.
            return this._subDictionary.ContainsKey(key) && this._subDictionary[key].Contains(prod);
        }

        #region Pre & Post
        /// <summary>
        /// 管理所有的订阅。
        /// 添加或者付方引进订阅
        /// 返回true if the quote code should be remove from the server.
        /// </summary>
        /// <param name="targetObj"></param>
        /// <param name="prodObj"></param>
        /// <param name="subType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ManageSubPrePostData(object targetObj, QuoteCode prodObj, SubscribeType subType)
        {
            // Uses the same helpers and return rules as the single-code ManageSubData, but every
            // case works on _subRegPretrialDictionary.
            lock (this)
            {
                switch (subType)
                {
                    case SubscribeType.Add:
                        // Returns true when this subscriber did not already hold the code.
                        return AddTargetSubData(targetObj, prodObj, _subRegPretrialDictionary);
                    case SubscribeType.Remove:
                        return AddSubData(targetObj, prodObj, _subRegPretrialDictionary);
                    case SubscribeType.RemoveAll:
                        // Returns true when no subscriber in _subRegPretrialDictionary holds the
                        // code after its removal.
                        return RemoveSubData(targetObj, prodObj, _subRegPretrialDictionary);
                    default:
                        return true;
                }
            }
        }
        /// <summary>
        /// 根据上游 订阅 退订 全退订
        /// </summary>
        /// <param name="targetObj"></param>
        /// <param name="prodObjList"></param>
        /// <param name="subType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<QuoteCode> ManageSubData(object targetObj, IList<QuoteCode> prodObjList, SubscribeType subType)
        {
            // Each case returns the list built by a batch helper. Add lists codes newly added for
            // this subscriber, and RemoveAll lists codes no subscriber holds any more.
            lock (this)
            {
                switch (subType)
                {
                    case SubscribeType.Add:
                        return this.AddTargetSubData(targetObj, prodObjList, this._subDictionary);
                    case SubscribeType.Remove:
                        return this.AddSubData(targetObj, prodObjList, this._subDictionary);
                    case SubscribeType.RemoveAll:
                        return this.RemoveSubData(targetObj, prodObjList, this._subDictionary);

                    default:
                        // Unlisted types return null.
                        return null;
                }
            }
        }

        /// <summary>
        /// 根据上游 订阅 退订 全退订
        /// </summary>
        /// <param name="targetObj"></param>
        /// <param name="prodObjList"></param>
        /// <param name="subType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<QuoteCode> ManageSubPrePostData(object targetObj, IList<QuoteCode> prodObjList, SubscribeType subType)
        {
            // Uses the list semantics of the ManageSubData overload above, applied to
            // _subRegPretrialDictionary.
            lock (this)
            {
                switch (subType)
                {
                    case SubscribeType.Add:
                        return this.AddTargetSubData(targetObj, prodObjList, this._subRegPretrialDictionary);
                    case SubscribeType.Remove:
                        return this.AddSubData(targetObj, prodObjList, this._subRegPretrialDictionary);
                    case SubscribeType.RemoveAll:
                        return this.RemoveSubData(targetObj, prodObjList, this._subRegPretrialDictionary);

                    default:
                        return null;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool InvokeSubPrePostDelegate(object key, QuoteCode prod)
        {
            // Checks _subRegPretrialDictionary, the table that both ManageSubPrePostData overloads
            // write.
            return this._subRegPretrialDictionary.ContainsKey(key) && this._subRegPretrialDictionary[key].Contains(prod);
        }
        #endregion

        #region 港股管理数据
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<QuoteCode> ManageSubHKVCMData(object targetObj, IList<QuoteCode> prodObjList, SubscribeType subType)
        {
            // Uses the same list semantics applied to _subPrepostingDictionary.
            lock (this)
            {
                switch (subType)
                {
                    case SubscribeType.Add:
                        return this.AddTargetSubData(targetObj, prodObjList, this._subPrepostingDictionary);
                    case SubscribeType.Remove:
                        return this.AddSubData(targetObj, prodObjList, this._subPrepostingDictionary);
                    case SubscribeType.RemoveAll:
                        return this.RemoveSubData(targetObj, prodObjList, this._subPrepostingDictionary);

                    default:
                        return null;
                }
            }
        }

        #endregion

        #region HKCAS  科创板申请数据
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<QuoteCode> ManageSubHKCASData(object targetObj, IList<QuoteCode> prodObjList, SubscribeType subType)
        {
            // Uses the same list semantics applied to _subStockIssueInfoDictionary.
            lock (this)
            {
                switch (subType)
                {
                    case SubscribeType.Add:
                        return this.AddTargetSubData(targetObj, prodObjList, this._subStockIssueInfoDictionary);
                    case SubscribeType.Remove:
                        return this.AddSubData(targetObj, prodObjList, this._subStockIssueInfoDictionary);
                    case SubscribeType.RemoveAll:
                        return this.RemoveSubData(targetObj, prodObjList, this._subStockIssueInfoDictionary);

                    default:
                        return null;
                }
            }
        }
        #endregion



        #region option and index 结算价
        /// <summary>
        /// 管理期权及指数结算价订阅。
        /// 添加或者付方引进订阅
        /// 返回true if the quote code should be remove from the server.
        /// </summary>
        /// <param name="targetObj"></param>
        /// <param name="prodObj"></param>
        /// <param name="subType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ManageSubOptionIndexData(object targetObj, QuoteCode prodObj, SubscribeType subType)
        {
            try
            {
                switch (subType)
                {
                    case SubscribeType.Remove:
                        return AddSubOptionIndexData(targetObj, prodObj);
                    case SubscribeType.RemoveAll:
                        // Removes the code from this subscriber and returns true once no
                        // subscriber holds it.
                        return RemoveSubOptionIndexData(targetObj, prodObj);
                    default:
                        // Add has no case of its own, so it lands here and returns true without
                        // recording anything.
                        return true;
                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// 返回true可以添加订阅
        /// </summary>
        /// <param name="o"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AddSubOptionIndexData(object o, QuoteCode x)
        {
            // Follows the same rule as AddSubYhjData: true only when no subscriber held x before,
            // while x is still added under o.
            var flag = false; //总的订阅表中是否存在
            foreach (var item in this._subOptionIndexDictionary.Values)
            {
                if (item.ContainsKey(x))
                {
                    flag = true;
                    break;
                }
            }

            if (this._subOptionIndexDictionary.ContainsKey(o))
            {
                if (!this._subOptionIndexDictionary[o].ContainsKey(x))
                {
                    this._subOptionIndexDictionary[o].TryAdd(x, null);
                }
                else
                {
                    flag = true;
                }
            }
            else
            {
                this._subOptionIndexDictionary.TryAdd(o, new ConcurrentDictionary<QuoteCode, object>());
                this._subOptionIndexDictionary[o].TryAdd(x, null);
            }
            return !flag;
        }

        /// <summary>
        /// 返回true可以取消订阅
        /// </summary>
        /// <param name="o"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RemoveSubOptionIndexData(object o, QuoteCode x)
        {
            // The cast reaches IDictionary.Remove; an emptied inner dictionary is kept under o.
            if (this._subOptionIndexDictionary.ContainsKey(o) && this._subOptionIndexDictionary[o].ContainsKey(x))
                ((IDictionary<QuoteCode, object>)this._subOptionIndexDictionary[o]).Remove(x);

            foreach (var item in this._subOptionIndexDictionary.Values)
            {
                if (item.ContainsKey(x)) return false;//不能真正移除，其他人还在用
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool InvokeSubOptionIndexDelegate(object key, QuoteCode prod)
        {
            // Requires an exact key match within that subscriber's entry; there is no prefix or
            // empty-code matching as in the Yhj check.
            return this._subOptionIndexDictionary.ContainsKey(key) && this._subOptionIndexDictionary[key].ContainsKey(prod);
        }
        #endregion

        #region 马科维茨行情 市场公告

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<MarketInfo> GetMarketInfo(string marketCode)
        {
            // Returns the stored list reference, or null for an unknown market.
            if (_marketInfoDictionary.ContainsKey(marketCode))
                return _marketInfoDictionary[marketCode];
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddOrUpdateMarketInfo(string marketCode, List<MarketInfo> mktInfo)
        {
            // TryUpdate compares against the value just read. If another writer replaced it in
            // between, the update fails and false is returned. The add path likewise returns false
            // if another writer added the key first.
            if (_marketInfoDictionary.ContainsKey(marketCode))
                return _marketInfoDictionary.TryUpdate(marketCode, mktInfo, _marketInfoDictionary[marketCode]);

            return _marketInfoDictionary.TryAdd(marketCode, mktInfo);
        }
        #endregion

        /// <summary>
        /// This attribute applies to AddOrUpdateMarketCRC, which follows the region directive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        #region 添加MARKETCRC
        public bool AddOrUpdateMarketCRC(string mic, long crc)
        {
            // Uses the same read-then-TryUpdate pattern as AddOrUpdateMarketInfo, so a concurrent
            // change makes the call return false.
            if (_marketCRCDictionary.ContainsKey(mic))
                return _marketCRCDictionary.TryUpdate(mic, crc, _marketCRCDictionary[mic]);

            return _marketCRCDictionary.TryAdd(mic, crc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public long GetMarketCRC(string mic)
        {
            // An unknown mic returns 0, so a stored CRC of 0 and a missing one look the same to
            // callers.
            if (_marketCRCDictionary.ContainsKey(mic))
                return _marketCRCDictionary[mic];

            return 0;
        }
        #endregion

        #region 对应每个产品提供快照数据
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<string> GetAllMaketKeys()
        {
            // Keys.ToList returns a copy taken at call time.
            return this._marketSnaps.Keys.ToList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<MarketSnap> GetAllMaketSnaps()
        {
            // Returns a copy of the values taken at call time; later stores do not change it.
            return this._marketSnaps.Values.ToList();
        }
         
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MarketSnap GetMarketSnap(string marketCode)
        {
            // Returns null for an unknown market.
            if (this._marketSnaps.ContainsKey(marketCode))
                return this._marketSnaps[marketCode];
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasGetProductList(string marketCode)
        {
            // Scans the list linearly with ordinal string equality.
            return this._hasGetProductListMarket.Exists(o=>o==marketCode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddGetProductListMarket(string marketCode)
        {
            // The check before Add keeps each market code in the list at most once; this plain
            // List is used without a lock.
            if (!HasGetProductList(marketCode))
            {
                this._hasGetProductListMarket.Add(marketCode);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public QuoteSnapshot GetQuoteSnapshot(string marketCode, string quoteCode)
        {
            // useMic is taken from the argument as passed, before any redirect through
            // TypeCodeDic.
            bool useMic = marketCode.Contains('.');    //市场里面包含.
            ConcurrentDictionary<string, QuoteSnapshot> micQuoteSnaps;
            QuoteSnapshot result;
            // First tries the exact market and product; a stored null snapshot counts as a miss.
            if (QuoteSnaps.TryGetValue(marketCode, out micQuoteSnaps))
            {
                if (micQuoteSnaps.TryGetValue(quoteCode, out result)
                    && result != null)
                {
                    return result;
                }
            }

            // Second try: if TypeCodeDic maps this key, marketCode is replaced by the mapped value
            // and looked up again. The trim below then works on the replaced code.
            string key = quoteCode + FieldConst.LogoUnderLine + marketCode;  //单一合约判断  20180220
            if (TypeCodeDic.ContainsKey(key))
            {
                marketCode = TypeCodeDic[key];

                if (QuoteSnaps.TryGetValue(marketCode, out micQuoteSnaps))
                {
                    if (micQuoteSnaps.TryGetValue(quoteCode, out result)
                        && result != null)
                    {
                        return result;
                    }
                }
            }

            // Example: for ("AB.C", "P1") the method tries "AB.C", then the mapped market if any,
            // then calls itself with "AB". That call has no dot, so the recursion stops after one
            // level and returns null if every lookup missed.
            if (useMic)
            {
                string newMic = TrimMIC(marketCode);
                return GetQuoteSnapshot(newMic, quoteCode);
            }

            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddOrUpdateMarketSnap(string marketCode, MarketSnap mktSnap)
        {
            // update is true when the snap was stored. A concurrent change to the same key can
            // make TryUpdate fail, and then QuoteSnaps is left as it was.
            bool update;

            if (this._marketSnaps.ContainsKey(marketCode))
                update = this._marketSnaps.TryUpdate(marketCode, mktSnap, this._marketSnaps[marketCode]);
            else
                update = this._marketSnaps.TryAdd(marketCode, mktSnap);

            // A stored snap that is null, or has no ProductGrp, leaves the market's previous
            // product index in QuoteSnaps untouched.
            if (update
                && mktSnap != null && mktSnap.ProductGrp != null)
            {
                var micQuoteSnaps = QuoteSnaps.GetOrAdd(marketCode, _ => new ConcurrentDictionary<string, QuoteSnapshot>());

                // Clearing first removes products that are missing from the new snapshot. Lookups
                // made between Clear and the refill can miss.
                micQuoteSnaps.Clear();

                foreach (var item in mktSnap.ProductGrp)
                {
                    // Skips null items and empty ProdCodes. TryAdd keeps the first item when a
                    // ProdCode repeats in ProductGrp.
                    if (item != null && !string.IsNullOrEmpty(item.ProdCode))
                        micQuoteSnaps.TryAdd(item.ProdCode, item);
                }
            }
            return update;
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MarketInfo GetMarketTypes(string mic, string blockCode)
        {
            // Returns the first MarketInfo of that market whose BlockCode matches, or null when
            // the market is unknown or no block matches.
            var marketinfolist = (List<MarketInfo>)this.GetMarketInfo(mic);
            if (marketinfolist == null)
            {
                return null;
            }
            return marketinfolist.FirstOrDefault(x => x.BlockCode == blockCode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string TrimMIC(string mic)
        {
            // Cuts at the first dot, so "AB.C.D" becomes "AB", and a code with no dot is returned
            // unchanged.
            int index = mic.IndexOf('.');
            if (index == -1)
            {
                return mic;
            }
            else
            {
                return mic.Substring(0, index);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> GetPreNameList(string key)
        {
            // Returns the stored list reference, or null when the key is absent.
            if (this._prepostdatalist.ContainsKey(key))
            {
                return this._prepostdatalist[key];
            }
            else
            {
                return null;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddPreNameInfo(string key, List<string> oldNameList)
        {
            // Uses the same read-then-TryUpdate pattern, returning false if another writer changed
            // or added the key first.
            if (this._prepostdatalist.ContainsKey(key))
                return this._prepostdatalist.TryUpdate(key, oldNameList, this._prepostdatalist[key]);

            return this._prepostdatalist.TryAdd(key, oldNameList);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateTypeCode(string key, string value)
        {
            // TryAdd leaves an existing key untouched, so the first mapping wins. Interning makes
            // equal strings share a single instance.
            TypeCodeDic.TryAdd(string.Intern(key), string.Intern(value));
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public QuoteData()
        {
            // The constructor creates every collection, and all other members rely on them being
            // non-null.
            this._subDictionary = new ConcurrentDictionary<object, HashSet<QuoteCode>>();
            this._subYhjDictionary = new ConcurrentDictionary<object, ConcurrentDictionary<BankQuoteCode, object>>();
            this._subOptionIndexDictionary = new ConcurrentDictionary<object, ConcurrentDictionary<QuoteCode, object>>();

            // ---------------------------------------------------------------------
            this._marketInfoDictionary = new ConcurrentDictionary<string, List<MarketInfo>>();
            this._marketSnaps = new ConcurrentDictionary<string, MarketSnap>();
            this.QuoteSnaps = new ConcurrentDictionary<string, ConcurrentDictionary<string, QuoteSnapshot>>();
            this._prepostdatalist = new ConcurrentDictionary<string, List<string>>();

            // ---------------------------------------------------------------------
            this._hasGetProductListMarket = new List<string>();

            this._subBondBJYhDictionary = new ConcurrentDictionary<object, ConcurrentDictionary<BondQDBJSnapshot, object>>();
            this._subBondGSCJDictionary = new ConcurrentDictionary<object, HashSet<QuoteCode>>();

            this._subRegPretrialDictionary = new ConcurrentDictionary<object, HashSet<QuoteCode>>();
            this._subPrepostingDictionary = new ConcurrentDictionary<object, HashSet<QuoteCode>>();

            this._subStockIssueInfoDictionary = new ConcurrentDictionary<object, HashSet<QuoteCode>>();
            this._marketCRCDictionary = new ConcurrentDictionary<string, long>();
        }

    }

}
