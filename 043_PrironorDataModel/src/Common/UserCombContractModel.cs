/*
 * Describes a user-defined combination contract: its identifiers, product and expiry, price
 * formula, quoting batch sizes, split-order flag and legs. Legs are kept in a dictionary keyed by
 * contract and direction. Adding and listing legs both lock that dictionary, so callers on
 * different threads see a consistent set. The strategy code is derived lazily from product and
 * expiry when none has been set.
 */
using Prironor.DataModel.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 组合模型，用户自定义
    /// </summary>
    public class UserCombContractModel
    {
        /// <summary>
        /// 针对服务器交易类型数据
        /// </summary>
        public UserCombContractModel()
        {
            // A new model starts with zero local and server ids and the PROFESSIONAL exchange
            // type. The leg dictionary must be created here because both leg methods lock on it.
            this.LocalID = 0;
            this.ServerID = 0;
            this.ExchangeType = "PROFESSIONAL";

            this.legsDict = new Dictionary<string, UserCombLegModel>();
        }

        /// <summary>
        /// 本地策略组合Id
        /// </summary>
        public long LocalID
        {
            get;set;
        }

        /// <summary>
        /// 生成的组合编号(源)
        /// </summary>
        public string CombStrategyNo
        {
            get; set;
        }

        /// <summary>
        /// 组代码
        /// </summary>
        public string CombProductNo { get; set; }

        /// <summary>
        /// 服务器交易模块表主键--服务器唯一
        /// </summary>
        public Int32 ServerID
        {
            get; set;
        }

        /// <summary>
        /// 模块交易类型ID: PROFESSIONAL ， COMMON
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 组合名称
        /// </summary>
        public string CombName { get; set; }

        private string combCode;

        /// <summary>
        /// 策略Id
        /// </summary>
        public string CombCode
        {
            get
            {
                // The code is derived on the first read while it is empty, then cached, so later
                // changes to ProductID or ExpireDate do not alter it. For example, ProductID "ab"
                // and ExpireDate "01" give "ab01". Setting null or empty turns derivation back on.
                if (string.IsNullOrEmpty(this.combCode))
                {
                    this.combCode = this.ProductID + this.ExpireDate;
                }
                return this.combCode;
            }
            set
            {
                this.combCode = value;
            }
        }

        /// <summary>
        /// 产品Id
        /// </summary>
        public string ProductID
        {
            get;set;
        }

        /// <summary>
        /// 到期日(多腿组合时选第一腿的月份连续合约),格式YYYYMMDD
        /// </summary>
        public string ExpireDate { get; set; }

        /// <summary>
        /// 理论价格公式
        /// </summary>
        public string SpreadFormula { get; set; }

        /// <summary>
        /// 最小报价变动价位
        /// </summary>
        public double MinPriceStep { get; set; }

        /// <summary>
        /// 报价手数(可理解为最小报价手数，具体动态报价手数由计算价时动态指定)
        /// </summary>
        public double MinBatchNum { get; set; }

        /// <summary>
        /// 最大报价交易手数
        /// </summary>
        public double MaxBatchNum { get; set; }

        /// <summary>
        /// 主动端下单手数
        /// </summary>
        public double AggressiveBatchNum { get; set; }

        public bool ImproveAggressiveLeg { get; set; }

        public bool ImproveActionOrder { get; set; }

        /// <summary>
        /// 是否分单(必须)
        /// </summary>
        public bool IsSplitOrder { get; set; }

        /// <summary>
        /// 分子组合模型
        /// </summary>
        public Dictionary<string, UserCombLegModel> legsDict;

        /// <summary>
        /// 获取组合分子
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<UserCombLegModel> GetUserCombLegList()
        {
            List<UserCombLegModel> ret = null;

            // Copying the values inside the lock returns a snapshot list, so callers can iterate
            // it while other threads add legs.
            lock (this.legsDict)
            {
                ret = this.legsDict.Values.ToList<UserCombLegModel>();
            }

            return ret;
        }

        /// <summary>
        /// 添加组合分子
        /// </summary>
        /// <param name="leg"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddUserCombLeg(UserCombLegModel leg)
        {
            lock (this.legsDict)
            {
                // The key joins contract and direction with a hyphen: contract "c1" with a
                // direction that prints as "1" gives "c1-1". Adding the same pair twice makes
                // Dictionary.Add throw ArgumentException.
                this.legsDict.Add($"{leg.Contract}-{leg.Direction}", leg);
            }
        }
    }



}
