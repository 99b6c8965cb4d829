using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.Trade
{
    /// <summary>
    /// 界面文字：资源键取显示文字
    /// </summary>
    public static class LanguageResource
    {
        public static string LoadString(string key)
        {
            return ResourceUtility.LoadString(key);
        }
    }

    /// <summary>
    /// 界面文字：资源键取显示文字
    /// </summary>
    public static class UILoader
    {
        public static string GetString(string key)
        {
            return ResourceUtility.LoadString(key);
        }
    }

    public static class i18nResource
    {
        public const string Unsuccessful = "  获取焦点失败";
    }

    /// <summary>
    /// 全部账户（各版本的名字）
    /// </summary>
    public static class AccountContants
    {
        public const string MANAGER_ACCOUNT = RefConstant.Account_AllAccount;
    }

    public static class AccountType
    {
        public const string MASTER_ACCOUNT = RefConstant.Account_AllAccount;
    }

    public static class ConstCode
    {
        public const string CONST_OPERATOR_ACCOUNT = RefConstant.Account_AllAccount;
    }

    public static class AppConst
    {
        public const string All = RefConstant.Account_AllAccount;
    }

    /// <summary>
    /// 挂单导入：文件对话框标题与委托属性列
    /// </summary>
    public static class Const
    {
        public const string Import_Excel_Title = "导入挂单";
        public const string EntrustProp = "EntrustProp";
    }

    /// <summary>
    /// 挂单导入导出的列键（首行）
    /// </summary>
    public static class ImportColumnName
    {
        public const string ExchName = "ExchName";
        public const string ContractCode = "ContractCode";
        public const string FundAccount = "FundAccount";
        public const string Bs = "Bs";
        public const string OpenClose = "OpenClose";
        public const string EntrustPrice = "EntrustPrice";
        public const string EntrustAmount = "EntrustAmount";
        public const string HedgeFlag = "HedgeFlag";
        public const string EntrustProp = "EntrustProp";
        public const string ArbitType = "ArbitType";
        public const string ProductNo = "ProductNo";
        public const string StrategyNo = "StrategyNo";
    }

    /// <summary>
    /// 买卖方向
    /// </summary>
    public static class Bs
    {
        public const char B = '1';
        public const char S = '2';
    }

    /// <summary>
    /// 委托状态
    /// </summary>
    public static class OrderStatus
    {
        public const char 全部成交 = '8';
    }

    /// <summary>
    /// 证券委托属性
    /// </summary>
    public enum SecuEntrustProp
    {
        ES_SecuNormal = '0',
    }
}
