using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 条件单界面调用的操作
    /// </summary>
    public partial class ConditionModel
    {
        /// <summary>
        /// 界面新增条件单
        /// </summary>
        public void AddConditionRequest(ConditionInfo info, bool imported)
        {
            this.AddCondition(info, imported);
        }

        /// <summary>
        /// 组合下单界面新增条件单
        /// </summary>
        public void CreateConditionInfo(ConditionInfo info, bool imported)
        {
            this.AddCondition(info, imported);
        }

        /// <summary>
        /// 界面修改条件单
        /// </summary>
        public void ModifyConditionRequest(ConditionInfo oldInfo, ConditionInfo newInfo)
        {
            this.EditCondition(oldInfo, newInfo);
        }

        /// <summary>
        /// 校验条件表达式
        /// </summary>
        public bool JudgeParam(string express, string conditionId)
        {
            return this.ComputeCondition(express, conditionId);
        }

        /// <summary>
        /// 校验用的当前价：行情最新价，无行情为0
        /// </summary>
        public double JudgeLastPrice(RspQryHQSnapshot snapshot, ConditionInfo info)
        {
            return snapshot == null ? 0 : snapshot.LastPx;
        }

        /// <summary>
        /// 启动/暂停监控
        /// </summary>
        public void OperatorCondition(ConditionInfo info, ConditionStatu statu)
        {
            this.ChangedStatu(info, statu);
        }

        /// <summary>
        /// 已取消监控的条件单重新启动监控
        /// </summary>
        public void OperatorConditionRestart(ConditionInfo info)
        {
            this.ChangedStatu(info, ConditionStatu.run);
        }

        /// <summary>
        /// 立即发送条件单
        /// </summary>
        public void ReStartConditions(ConditionInfo info)
        {
            this.RightAway(info);
        }

        /// <summary>
        /// 删除单个条件单，监控中的退订行情
        /// </summary>
        public void RemoveForSingle(ConditionInfo info)
        {
            if (info != null && info.CDStatu == ConditionStatu.run)
            {
                ClientService.GetInstance().ReqCancelSubHq(this.QuoteSubscriber, info.EntrustCode);
            }
            this.RemoveCondition(info);
        }
    }
}
