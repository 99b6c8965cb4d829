namespace Prironor.Common
{
    /// <summary>
    /// 交易插件的提示与日志文字（查询面板：导出、持仓平仓、期权交割提示）
    /// </summary>
    public static partial class StringResources
    {
        public const string strExportSucceed = "导出数据成功!";
        public const string strExportFail = "导出数据失败!";

        public const string EntrustUseNullInfo = "委托用户为空";
        public const string EntrustShortConfirm2 = "合约:{0} {1}{2} 数量:{3} 价格:{4} {5}";
        public const string EntrustBackConfirm2 = "反手：先平仓，";
        public const string EntrustBackConfirm3 = "平仓成交后再反向开仓";
        public const string LogEntrust = "{0} {1}:{2} {3}:{4} {5}:{6} {7}:{8} {9}:{10} {11}:{12}";
        public const string LogEntrustShort = "委托";
        public const string LogEntrustCode = "合约";
        public const string LogEntrustPrice = "价格";
        public const string LogEntrustNO = "数量";
        public const string LogEntrustBs = "买卖";
        public const string LogEntrustKp = "开平";
        public const string LogEntrustHedge = "投保";
        public const string EntrustSuccess = "委托成功:";
        public const string EntrustFailed = "委托失败:";
        public const string NoticeChgPriceTime = "期权{0}的行权价已调整，行权截止日{1}";
        public const string NoticeExpirePhysDeliv = "期权合约";
        public const string NoticeExpirePhysDelivBeg = "即将进入行权期，行权开始日:";
        public const string NoticeExpirePhysDelivEnd = "已进入行权期，行权截止日:";
        public const string NoticeExpirePhysDelivExeDate = "一周内到期，到期日:";
        public const string HoldTableCanCloseTodayAmount = "可平今";
        public const string HoldTableamountmargin = "保证金";
        public const string EntrustUserSelectHold = "请选择持仓";
        public const string EntrustUserSelecNotAmt = "所选持仓无可平数量";
        public const string EntrustHedgeSet = "请先设置对锁规则";
        public const string EntrustHedgeSetCom = "对锁设置完成";
    }
}
