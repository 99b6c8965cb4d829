using Prironor.DataModel.Interface;

namespace Prironor.Business.Core.Services.Detail
{
    /// <summary>
    /// Fund and account values as the counters report them.
    /// </summary>
    public static class RefConstant
    {
        /// <summary>
        /// 全部账户 (compared with the account in lower case)
        /// </summary>
        public const string Account_AllAccount = "all";

        /// <summary>
        /// 人民币
        /// </summary>
        public const string FUNDS_MondyType_RMB = "0";
        public const string FUNDS_MAIN_MondyType_RMB = "0";

        /// <summary>
        /// 盈利计入可用
        /// </summary>
        public const string FUNDS_ProfitInAvailable_YES = "1";

        /// <summary>
        /// Keys the fund replies finish their start-up query with.
        /// </summary>
        public static class tradeQueryType
        {
            public const string QryAccount = "QryFundsInfo";
            public const string QryAccountLimitFund = "QryMainFundsInfo";
        }
    }

    /// <summary>
    /// 买卖方向
    /// </summary>
    public static class EntrustBS
    {
        public const char Buy = '1';
        public const char Sell = '2';
    }

    public static class PlaceQryMgr
    {
        /// <summary>
        /// Holdings that belong to no combination are kept under this number.
        /// </summary>
        public const string EmptyCombiNo = "";
    }

    /// <summary>
    /// Local tables by what they store.
    /// </summary>
    internal enum RequestTable
    {
        Table_T_CustomArbitrage = (int)ObjType.自由组合
    }

    internal enum SqlOperatorType
    {
        SelfHQData = (int)ObjType.自选
    }
}
