/*
 * Holds market-data snapshot state for a user-defined combination contract, built on the ordinary
 * snapshot type and filled from a UserCombContractModel. The model-taking constructor copies its
 * code, name, exchange, price step, product and batch limits and seeds empty depth levels.
 * UserCombContractUpdated recopies the same fields under a lock and can recompile the spread
 * formula through SpreadCalcCompiler.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.UserComb.Spread;
using System;
using System.Collections.Generic;

namespace Prironor.DataModel.UserComb
{
    public class UserCombContractMarketData : RspQryHQSnapshot, IUserCombContractMarketData
    {
        UserCombContractModel m_userComb;

        IUserCombSpreadCalc m_spreadCalc;

        /// <summary>
        /// Starts null and is replaced by a new empty map on each UserCombContractUpdated call, so
        /// leg snapshots are not carried across updates.
        /// </summary>
        Dictionary<string, RspQryHQSnapshot> m_mLegCodeToHQ = null;


        public Action<RspQryHQSnapshot, bool> UserCombMarketDataUpdated = null;


        public UserCombContractMarketData()
            : base()
        {
        }

        public UserCombContractMarketData(UserCombContractModel userComb)
        {
            // A null model leaves an object with no contract and empty depth lists, because the
            // level setup below is skipped too.
            if (userComb == null)
            {
                return;
            }
            m_userComb = userComb;
            Code = userComb.CombCode;
            CodeName = userComb.CombName;
            ExchangeType = userComb.ExchangeType;
            PriceStep = userComb.MinPriceStep;
            HqTypeCode = userComb.ProductID;
            MinLimitedAmount = (int)userComb.MinBatchNum;
            MaxLimitedAmount = (int)userComb.MaxBatchNum;

            #region 初始化盘口数据
            // After these lines each side holds five blank levels, at indices 0 to 4.
            base.BidGrd.Add(new FiveRangeHQ());
            base.BidGrd.Add(new FiveRangeHQ());
            base.BidGrd.Add(new FiveRangeHQ());
            base.BidGrd.Add(new FiveRangeHQ());
            base.BidGrd.Add(new FiveRangeHQ());

            base.OfferGrp.Add(new FiveRangeHQ());
            base.OfferGrp.Add(new FiveRangeHQ());
            base.OfferGrp.Add(new FiveRangeHQ());
            base.OfferGrp.Add(new FiveRangeHQ());
            base.OfferGrp.Add(new FiveRangeHQ());
            #endregion
        }

        public bool UserCombContractUpdated(UserCombContractModel userComb, bool bCheckFormulaValidity)
        {
            // The field updates and the formula compile run as one step for any other code that
            // locks on this same instance.
            lock (this)
            {
                m_mLegCodeToHQ = new Dictionary<string, RspQryHQSnapshot>();
                m_userComb = userComb;
                Code = userComb.CombCode;
                CodeName = userComb.CombName;
                ExchangeType = userComb.ExchangeType;
                PriceStep = userComb.MinPriceStep;
                HqTypeCode = userComb.ProductID;
                MinLimitedAmount = (int)userComb.MinBatchNum;
                MaxLimitedAmount = (int)userComb.MaxBatchNum;

                #region 编译自定义公式
                string result;
                if (bCheckFormulaValidity)
                {
                    // When bCheckFormulaValidity is false, m_spreadCalc keeps the calculator it
                    // already held. On a compile error Compile sets it to null and the message is
                    // thrown, after the fields above have already changed, so this method never
                    // returns false.
                    if (!(new SpreadCalcCompiler()).Compile(userComb.SpreadFormula, out m_spreadCalc, out result))
                    {
                        throw new Exception(result);
                    }
                }
                #endregion
            }
            return true;
        }

        public UserCombContractModel GetUserCombContract()
        {
            return m_userComb;
        }
    }
}
