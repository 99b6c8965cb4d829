namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 交易界面的提示文字与格式（挂单查询：撤单、改价、导入导出）
    /// </summary>
    public static partial class StringResourceId
    {
        public const string CHAR_GAP = " ";
        public const string COMMA = ",";
        public const string DATETIME_LONG_FORMAT = "yyyy-MM-dd HH:mm:ss";
        public const string PROMPT = "提示";
        public const string CONFIRM = "确认";
        public const string COMMON_QRY_CAPTION = "查询";
        public const string Err_Invalid_Withdraw = "该委托已结束，不能撤单";
        public const string ERR_INVALID_WITHDRAW = Err_Invalid_Withdraw;
        public const string ERROR_NOT_ALLOW_MODIFY_PRICE = "该委托类型不允许改价";
        public const string CONFIRM_MODIFY_ENTRUST_PRICE = "确定修改委托价格为{0}？";
        public const string CANCEL_PROMPT_INFO = "确定撤销该卖出委托？";
        public const string CANCEL_PROMPT_INFO1 = "确定撤销该买入委托？";
        public const string CANCEL_PROMPT_INFO2 = "确定撤销该委托？";
        public const string CANCEL_PROMPT_INFO3 = "合约:";
        public const string CANCEL_PROMPT_INFO4 = "价格:";
        public const string CANCEL_PROMPT_INFO5 = "数量:";
        public const string CANCEL_PROMPT_INFO6 = "\n";
        public const string CANCEL_SUC = "撤单：委托号";
        public const string CANCEL_REQUEST_REFUSED = " 请求已发送";
        public const string TXT_WITHDRAW = "撤单";
        public const string TXT_MODIFY_PRICE = "改价";
        public const string COLUMN_CLOPTRATEDATE = "定时撤单";
        public const string COLUMN_TEL = "联系电话";
        public const string TSK_AUTO_WITHDRAW_TIME_REACHED = "定时撤单时间已到：合约{0}，市场{1}，时间{2}";
        public const string PARTQRY_ISORDERS = "确定撤销全部挂单？";
        public const string ERR_DEPART_ALLSUCCESS = "全部撤单请求已发送";
        public const string ERROR_NULL_COL_NAME = "导入文件缺少必需的列";
        public const string ERR_SAVE_SUCCESS = "保存成功";
        public const string PROMPT_FOLDER = "选择文件";
        public const string ENTRUSTBRW_NEED_SAVE_TITLE = "挂单";
        public const string EXCHANGE_TYPE = "交易所";
        public const string CONTRACT_CODE = "合约代码";
        public const string FUND_ACCOUNT = "资金账号";
        public const string INQ_DIRECTION = "买卖";
        public const string HEDG_EB_OFFSETFLAG = "开平";
        public const string COND_ODR_ZH02 = "委托价格";
        public const string ENTRUST_NUM = "委托数量";
        public const string HEDGE_FLAG = "投保";
        public const string COMPREHENSIVE_OPTIONS = "组合类型";
        public const string PRODUCT_NUMBER = "产品编号";
        public const string STRATEGY_NUMBER = "策略编号";
    }
}
