namespace Prironor.Plugin.Trade
{
    /// <summary>
    /// 界面文字（查询面板）
    /// </summary>
    public static partial class Languages
    {
        public const string IDS_N4001 = "导出数据成功!";
        public const string IDS_N4002 = "导出数据失败!";
        public const string TIP_QUESTION = "询问";
        public const string SURE_TO_MODIFY_TO_HAVE = "确定修改";
        public const string ORDER_NO_CHANGE_ORDERFINISH = "订单已经结束，无法修改";
        public const string MSG_MODIFY_PRICE_NOT_ALLOWED = "该委托类型不允许改价";
        public const string ORDER_NO_CANCEL_I = "订单已经结束，无法撤单";
        public const string ORDER_ENTRUST_CODE = "合约代码:";
        public const string ORDER_CODE_Price = "委托价格:";
        public const string ORDER_CODE_Count = "委托数量:";
        public const string ORDER_CODE_B_S = "买卖方向:";
        public const string BUYSELL = "买卖";
        public const string B_BUY = "买入";
        public const string B_SALE = "卖出";
        public const string ORDER_WITHDRAW = "撤单";
        public const string ORDER_TELEPHONE = "联系电话";
        public const string ORDER_REACH_SELFSING_WITHDRWA = "定时撤单时间已到：合约{0}，市场{1}，时间{2}";
        public const string LGS_XX_WITHDRAW_FAIL = "撤单失败:";
    }
}
