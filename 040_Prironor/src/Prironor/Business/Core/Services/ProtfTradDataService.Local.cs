using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Prironor.DataModel.Common;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// The instructions, combinations and combination relations read back from the local database.
    /// </summary>
    public partial class ProtfTradDataService
    {
        private readonly ConcurrentDictionary<string, List<Instruction>> _dataTradeCmdDic = new ConcurrentDictionary<string, List<Instruction>>();

        private readonly ConcurrentDictionary<string, List<CombineCmd>> _dataArbInsDic = new ConcurrentDictionary<string, List<CombineCmd>>();

        private readonly ConcurrentDictionary<string, List<CombInfo>> _dataCombMonitorDic = new ConcurrentDictionary<string, List<CombInfo>>();

        private readonly ConcurrentDictionary<string, List<CombInfo>> _dataComboArbitrageDic = new ConcurrentDictionary<string, List<CombInfo>>();

        private readonly ConcurrentDictionary<string, List<string>> _dataCombRelationDic = new ConcurrentDictionary<string, List<string>>();

        /// <summary>
        /// 加载本地保存的指令: an instruction already held under its CmdId is replaced.
        /// </summary>
        public void SetTradeCmd(string account, Instruction ins)
        {
            if (string.IsNullOrEmpty(account) || ins == null)
            {
                return;
            }
            var list = _dataTradeCmdDic.GetOrAdd(account, k => new List<Instruction>());
            lock (list)
            {
                list.RemoveAll(o => !string.IsNullOrEmpty(ins.CmdId) && o.CmdId == ins.CmdId);
                list.Add(ins);
            }
        }

        public List<Instruction> GetAllTradeCmd(string account)
        {
            List<Instruction> list;
            if (string.IsNullOrEmpty(account) || !_dataTradeCmdDic.TryGetValue(account, out list))
            {
                return new List<Instruction>();
            }
            lock (list)
            {
                return list.ToList();
            }
        }

        /// <summary>
        /// 加载本地保存的组合指令
        /// </summary>
        public void LoadeLoaclArbIns(string combId, CombineCmd combCmd)
        {
            AddUnique(_dataArbInsDic, combId, combCmd);
        }

        /// <summary>
        /// 本地组合加入监控
        /// </summary>
        public void SetCombToMonitorInfo(string account, CombInfo comb)
        {
            AddUnique(_dataCombMonitorDic, account, comb);
        }

        /// <summary>
        /// 加载本地保存的组合
        /// </summary>
        public void LoadLocalComboArbitrage(string productAccount, CombInfo comb)
        {
            AddUnique(_dataComboArbitrageDic, productAccount, comb);
        }

        /// <summary>
        /// 加载本地保存的组合合约关系
        /// </summary>
        public void LoadLocalCombReation(string combNo, string combT)
        {
            AddUnique(_dataCombRelationDic, combNo, combT);
        }

        private static void AddUnique<T>(ConcurrentDictionary<string, List<T>> dic, string key, T value)
        {
            if (string.IsNullOrEmpty(key) || value == null)
            {
                return;
            }
            var list = dic.GetOrAdd(key, k => new List<T>());
            lock (list)
            {
                if (!list.Contains(value))
                {
                    list.Add(value);
                }
            }
        }
    }
}
