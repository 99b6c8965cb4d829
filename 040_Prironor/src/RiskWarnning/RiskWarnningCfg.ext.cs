/*
 * Turns three kinds of fund query response into low-balance warnings. RiskWarnningHandler
 * subscribes to the three ClientService fund notifications and to configuration changes. It passes
 * each response to every registered checker and raises WarningRaised with the info a checker fills
 * in. FundRiskChecker compares the balance with the configured threshold and remembers which
 * accounts it has already warned.
 */
using System;
using System.Collections.Generic;
using Prironor.Common.Utilities;
using Prironor.Common.Config;
using Prironor.Business.Core.Services.Detail;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using RiskWarning;


namespace RiskWarnning
{
    internal class RiskWarnningHandler
    {
        /// <summary>
        /// Public delegate field that is invoked once for each checker that fires; it is skipped
        /// when no handler is attached.
        /// </summary>
        public Action<LocalRiskWarnningInfo> WarningRaised;

        private List<IRiskWarningChecker> m_RiskWarnningCheckers;

        public void Initialize()
        {
            // Each handler is removed before it is added, so calling Initialize again still leaves
            // exactly one subscription per event.
            ClientService.GetInstance().RspFutuQryFundNotify -= OnRspFutuQryFund;
            ClientService.GetInstance().RspFutuQryFundNotify += OnRspFutuQryFund;

            ClientService.GetInstance().RspSecuQryFundNotify -= OnRspSecuQryFund;
            ClientService.GetInstance().RspSecuQryFundNotify += OnRspSecuQryFund;

            ClientService.GetInstance().SoptFundNotify -= OnRspSoptQryFund;
            ClientService.GetInstance().SoptFundNotify += OnRspSoptQryFund;

            ConfigManager.GetInstance().ConfigChangeNofity -= OnConfigChangeNofity;
            ConfigManager.GetInstance().ConfigChangeNofity += OnConfigChangeNofity;

            // Each call rebuilds this list, so a new FundRiskChecker starts with no account marked
            // as warned.
            m_RiskWarnningCheckers = new List<IRiskWarningChecker>();
            // The checker starts from the configuration current at this moment; later changes
            // reach it only through OnConfigChangeNofity.
            m_RiskWarnningCheckers.Add(new FundRiskChecker(ConfigManager.GetInstance().RiskWarnningCfg));
        }

        private void OnRspFutuQryFund(RspFutuQryFund rspField, UserBase account)
        {
            // Each checker overwrites info through its out argument, so each invocation receives
            // the object from the checker that just returned true.
            LocalRiskWarnningInfo info = null;
            foreach (var item in m_RiskWarnningCheckers)
            {
                if (item.CheckFutuFund(account, rspField,out info))
                {
                    WarningRaised?.Invoke(info);
                }
            }
        }
        private void OnRspSecuQryFund(Prironor.DataModel.Rsponse.RspSecuQryFund rspField, Prironor.DataModel.Common.UserBase account)
        {
            LocalRiskWarnningInfo info = null;
            foreach (var item in m_RiskWarnningCheckers)
            {
                if (item.CheckSecuFund(account, rspField, out info))
                {
                    WarningRaised?.Invoke(info);
                }
            }
        }

        private void OnRspSoptQryFund(Prironor.DataModel.Rsponse.SpeedRspQryTradingAccountField rspField, UserBase account)
        {
            LocalRiskWarnningInfo info = null;
            foreach (var item in m_RiskWarnningCheckers)
            {
                if (item.CheckTradingAccount(account, rspField, out info))
                {
                    WarningRaised?.Invoke(info);
                }
            }
        }

        private void OnConfigChangeNofity(object riskWarnningCfg)
        {
            // Notifications carrying anything other than a RiskWarnningConfig are ignored;
            // otherwise every checker gets the new object.
            var cfg = riskWarnningCfg as RiskWarnningConfig;
            if (cfg == null)
                return;

            foreach (var item in m_RiskWarnningCheckers)
            {
                item.UpdateRiskWarnningCfg(cfg);
            }
        }

    }
}

namespace RiskWarning
{
    internal class FundRiskChecker : RiskWarning.IRiskWarningChecker
    {
        private RiskWarnningConfig m_RiskWarnningCfg;

        /// <summary>
        /// Per-account flag shared by all three check methods and keyed by UserBase equality.
        /// Nothing in this class clears it, so an account gets at most one warning from this
        /// checker across all response kinds.
        /// </summary>
        private System.Collections.Concurrent.ConcurrentDictionary<UserBase, bool> m_bRiskTip
            = new System.Collections.Concurrent.ConcurrentDictionary<UserBase, bool>();

        public FundRiskChecker(RiskWarnningConfig riskWarnningCfg)
        {
            m_RiskWarnningCfg = riskWarnningCfg;
        }

        public void UpdateRiskWarnningCfg(RiskWarnningConfig riskWarnningCfg)
        {
            m_RiskWarnningCfg = riskWarnningCfg;
        }


        public bool CheckFutuFund(UserBase account, RspFutuQryFund rspField, out LocalRiskWarnningInfo info)
        {
            //判断是否进行过风控提醒
            bool bTip = false;
            if (m_bRiskTip.TryGetValue(account, out bTip) && bTip)
            {
                info = null;
                return false;
            }
            // The comparison is strict: with EnableThreshold 10000, a balance of 9000 fires and
            // 10000 does not. If EnableWarnning is false, the account stays unflagged and can
            // still be warned once warnings are enabled.
            if (m_RiskWarnningCfg.EnableWarnning && rspField.EnableBalance < m_RiskWarnningCfg.EnableThreshold)
            {
                // The message is the format text loaded for MsgEnableBalance, with the MsgCurrent
                // text as its first argument and the threshold as its second.
                info = new LocalRiskWarnningInfo()
                {
                    Account = account.AccountID,
                    RiskType = "RiskType".LoadString(),
                    RiskMsg = string.Format("MsgEnableBalance".LoadString(), "MsgCurrent".LoadString(), m_RiskWarnningCfg.EnableThreshold),
                };
                // The flag is set after info is built, so the next response for this account is
                // rejected by the earlier flag check.
                m_bRiskTip[account] = true;
                return true;
            }

            info = null;
            return false;
        }

        public bool CheckSecuFund(UserBase account, RspSecuQryFund rspField, out LocalRiskWarnningInfo info)
        {
            //判断是否进行过风控提醒
            bool bTip = false;
            if (m_bRiskTip.TryGetValue(account, out bTip) && bTip)
            {
                info = null;
                return false;
            }
            // Same rule as CheckFutuFund, applied to this response's EnableBalance.
            if (m_RiskWarnningCfg.EnableWarnning && rspField.EnableBalance < m_RiskWarnningCfg.EnableThreshold)
            {
                info = new LocalRiskWarnningInfo()
                {
                    Account = account.AccountID,
                    RiskType = "RiskType".LoadString(),
                    RiskMsg = string.Format("MsgEnableBalance".LoadString(), "MsgCurrent".LoadString(), m_RiskWarnningCfg.EnableThreshold),
                };
                m_bRiskTip[account] = true;
                return true;
            }

            info = null;
            return false;
        }

        public bool CheckTradingAccount(UserBase account, SpeedRspQryTradingAccountField rspField, out LocalRiskWarnningInfo info)
        {
            //判断是否进行过风控提醒
            bool bTip = false;
            if (m_bRiskTip.TryGetValue(account, out bTip) && bTip)
            {
                info = null;
                return false;
            }
            // Same rule, but this response type supplies AvailableBalance instead of
            // EnableBalance.
            if (m_RiskWarnningCfg.EnableWarnning && rspField.AvailableBalance < m_RiskWarnningCfg.EnableThreshold)
            {
                info = new LocalRiskWarnningInfo()
                {
                    Account = account.AccountID,
                    RiskType = "RiskType".LoadString(),
                    RiskMsg = string.Format("MsgEnableBalance".LoadString(), "MsgCurrent".LoadString(), m_RiskWarnningCfg.EnableThreshold),
                };
                m_bRiskTip[account] = true;
                return true;
            }

            info = null;
            return false;
        }
    }
}
