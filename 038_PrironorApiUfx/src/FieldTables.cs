using System;

namespace Prironor.Api.Ufx
{
    /// <summary>
    /// 字段名（属性名的小写下划线形式）
    /// </summary>
    internal static class FuncParam
    {
        public const string AvBuyPrice = "av_buy_price";
        public const string AvIncomeBalance = "av_income_balance";
        public const string BranchNo = "branch_no";
        public const string CostBalance = "cost_balance";
        public const string CostPrice = "cost_price";
        public const string CurrentAmount = "current_amount";
        public const string DelistDate = "delist_date";
        public const string DelistFlag = "delist_flag";
        public const string EnableAmount = "enable_amount";
        public const string EntrustSellAmount = "entrust_sell_amount";
        public const string ErrorInfo = "error_info";
        public const string ErrorNo = "error_no";
        public const string ExchangeType = "exchange_type";
        public const string FrozenAmount = "frozen_amount";
        public const string HandFlag = "hand_flag";
        public const string HoldAmount = "hold_amount";
        public const string IncomeBalance = "income_balance";
        public const string IncomeBalanceNofare = "income_balance_nofare";
        public const string KeepCostPrice = "keep_cost_price";
        public const string LastPrice = "last_price";
        public const string MarketValue = "market_value";
        public const string ParValue = "par_value";
        public const string PositionStr = "position_str";
        public const string ProfitRatio = "profit_ratio";
        public const string PtinvestAccount = "ptinvest_account";
        public const string RealBuyAmount = "real_buy_amount";
        public const string RealSellAmount = "real_sell_amount";
        public const string StockCode = "stock_code";
        public const string StockName = "stock_name";
        public const string StockType = "stock_type";
        public const string TradeUnit = "trade_unit";
        public const string UncomeBuyAmount = "uncome_buy_amount";
        public const string UncomeSellAmount = "uncome_sell_amount";
    }

    /// <summary>
    /// 资金字段名
    /// </summary>
    internal static class Fid
    {
        public const string ASSET_BALANCE = "asset_balance";
        public const string BALANCE = "balance";
        public const string BRANCH_NO = "branch_no";
        public const string CLOSE_PROFIT = "close_profit";
        public const string CLOSE_PROFIT_FLOAT = "close_profit_float";
        public const string CLOSE_YK = "close_yk";
        public const string CLOSE_YK_FLOAT = "close_yk_float";
        public const string CURRENT_BALANCE = "current_balance";
        public const string ENTRUST_BALANCE = "entrust_balance";
        public const string ENTRUST_FARE = "entrust_fare";
        public const string ENTRUST_YK = "entrust_yk";
        public const string EQUITY = "equity";
        public const string FARE1 = "fare1";
        public const string FARE2 = "fare2";
        public const string FETCH_BALANCE = "fetch_balance";
        public const string FROZEN_BALANCE = "frozen_balance";
        public const string IMPAWN_BALANCE = "impawn_balance";
        public const string INCOME_BALANCE = "income_balance";
        public const string INIT_EQUITY = "init_equity";
        public const string INIT_IMPAWN_BALANCE = "init_impawn_balance";
        public const string MARGIN = "margin";
        public const string MARKET_VALUE = "market_value";
        public const string MONEY_TYPE = "money_type";
        public const string PRE_BALANCE = "pre_balance";
        public const string PRE_ENABLE_BALANCE = "pre_enable_balance";
        public const string RISK_RATIO = "risk_ratio";
        public const string TODAY_FETCH_BALANCE = "today_fetch_balance";
        public const string TRADER_ACCOUNT = "trader_account";
        public const string UNFROZEN_BALANCE = "unfrozen_balance";
        public const string YESTERDAY_FETCH_BALANCE = "yesterday_fetch_balance";
    }

    /// <summary>
    /// 期货保证金/费率字段名
    /// </summary>
    internal static class TagDictionary
    {
        public const string Drop_today_fare = "drop_today_fare";
        public const string Drop_today_ratio = "drop_today_ratio";
        public const string Entrust_bs = "entrust_bs";
        public const string Error_info = "error_info";
        public const string Error_no = "error_no";
        public const string Exchange_type = "exchange_type";
        public const string Futu_code = "futu_code";
        public const string Futu_product_type = "futu_product_type";
        public const string Futucode_type = "futucode_type";
        public const string Futufare_type = "futufare_type";
        public const string Hedge_type = "hedge_type";
        public const string Open_drop_fare = "open_drop_fare";
        public const string Open_drop_ratio = "open_drop_ratio";
        public const string Open_margin = "open_margin";
        public const string Open_ratio = "open_ratio";
        public const string Position_str = "position_str";
    }

    /// <summary>
    /// 字段名
    /// </summary>
    internal static class Tags
    {
        public const string arbit_code = "arbit_code";
        public const string branch_no = "branch_no";
        public const string client_id = "client_id";
        public const string combdirection = "combdirection";
        public const string en_entrust_status = "en_entrust_status";
        public const string entrust_bs = "entrust_bs";
        public const string entrust_no = "entrust_no";
        public const string fund_account = "fund_account";
        public const string futu_exch_type = "futu_exch_type";
        public const string op_entrust_way = "op_entrust_way";
        public const string op_station = "op_station";
        public const string opbranch_no = "opbranch_no";
        public const string password = "password";
        public const string password_type = "password_type";
        public const string position_str = "position_str";
        public const string request_num = "request_num";
        public const string sort_direction = "sort_direction";
        public const string user_token = "user_token";
    }

    /// <summary>
    /// 期货委托请求字段名
    /// </summary>
    internal static class T2UserField
    {
        public const string BranchNo = "branch_no";
        public const string EntrustBs = "entrust_bs";
        public const string ExchangeType = "exchange_type";
        public const string FundAccount = "fund_account";
        public const string FutuCode = "futu_code";
        public const string FutuEntrustPrice = "futu_entrust_price";
        public const string FuturesDirection = "futures_direction";
        public const string HedgeType = "hedge_type";
        public const string OpBranchNo = "op_branch_no";
        public const string OpEntrustWay = "op_entrust_way";
        public const string OpStation = "op_station";
        public const string Pwd = "pwd";
        public const string UserToken = "user_token";
    }

    /// <summary>
    /// 331850 应答字段名
    /// </summary>
    internal static class F331850_t2sdk
    {
        public const string ERROR_INFO = "error_info";
        public const string ERROR_NO = "error_no";
        public const string FUTUACCT_RESTRICTS = "futuacct_restricts";
        public const string FUTUACCT_STATUS = "futuacct_status";
        public const string FUTUACCT_TYPE = "futuacct_type";
        public const string FUTURES_ACCOUNT = "futures_account";
        public const string FUTU_EXCH_TYPE = "futu_exch_type";
        public const string MAIN_FLAG = "main_flag";
        public const string POSITION_STR = "position_str";
    }

    /// <summary>
    /// 331157 应答字段名
    /// </summary>
    internal static class F331157_t2sdk
    {
        public const string BANK_ACCOUNT = "bank_account";
        public const string BANK_NAME = "bank_name";
        public const string BANK_NO = "bank_no";
        public const string BKACCOUNT_STATUS = "bkaccount_status";
        public const string ERROR_INFO = "error_info";
        public const string ERROR_NO = "error_no";
        public const string FUND_ACCOUNT = "fund_account";
        public const string MONEY_TYPE = "money_type";
        public const string OPEN_DATE = "open_date";
    }

    /// <summary>
    /// 331153 应答字段名
    /// </summary>
    internal static class F331153_t2sdk
    {
        public const string BRANCH_NO = "branch_no";
        public const string EN_ENTRUST_WAY = "en_entrust_way";
        public const string EN_ENTRUST_WAY_NAME = "en_entrust_way_name";
        public const string ERROR_INFO = "error_info";
        public const string ERROR_NO = "error_no";
    }

    /// <summary>
    /// 331480 应答字段名
    /// </summary>
    internal static class F331480_t2sdk
    {
        public const string SESSION_ID = "session_id";
    }

    /// <summary>
    /// 331481 应答字段名
    /// </summary>
    internal static class F331481_t2sdk
    {
        public const string APP_ID_TYPE = "app_id_type";
        public const string FUTU_SYS_TYPE = "futu_sys_type";
    }

    /// <summary>
    /// 订阅过滤字段名
    /// </summary>
    internal static class MyKey
    {
        public const string BranchNo = "branch_no";
        public const string FundAccount = "fund_account";
        public const string OperatorNo = "operator_no";
        public const string TradeUnit = "trade_unit";
    }

    /// <summary>
    /// T2 映射字段名
    /// </summary>
    internal static class T2Field
    {
        public const string T2_map_begin_date = "begin_date";
        public const string T2_map_branch_no = "branch_no";
        public const string T2_map_client_id = "client_id";
        public const string T2_map_drawer_direction = "drawer_direction";
        public const string T2_map_en_business_flag = "en_business_flag";
        public const string T2_map_end_date = "end_date";
        public const string T2_map_entrust_way = "entrust_way";
        public const string T2_map_fund_account = "fund_account";
        public const string T2_map_locate_entry_string = "locate_entry_string";
        public const string T2_map_money_type = "money_type";
        public const string T2_map_occur_balance = "occur_balance";
        public const string T2_map_op_branch_no = "op_branch_no";
        public const string T2_map_op_station = "op_station";
        public const string T2_map_password = "password";
        public const string T2_map_password_type = "password_type";
        public const string T2_map_query_mode = "query_mode";
        public const string T2_map_request_num = "request_num";
        public const string T2_map_user_token = "user_token";
    }

    /// <summary>
    /// 字段名表：取键自身的文字
    /// </summary>
    internal static class PacketFields
    {
        public const string EX_TYPE = nameof(EX_TYPE);
        public const string RAW格式登录密码 = nameof(RAW格式登录密码);
        public const string 交易单元 = nameof(交易单元);
        public const string 交易单元LIST = nameof(交易单元LIST);
        public const string 分支机构 = nameof(分支机构);
        public const string 委托方式 = nameof(委托方式);
        public const string 客户号 = nameof(客户号);
        public const string 密码类型 = nameof(密码类型);
        public const string 操作员 = nameof(操作员);
        public const string 机构标志 = nameof(机构标志);
        public const string 特转委托属性 = nameof(特转委托属性);
        public const string 用户Token = nameof(用户Token);
        public const string 营业部 = nameof(营业部);
        public const string 证券代码 = nameof(证券代码);
    }

    /// <summary>
    /// 字段名表：取编号的文字
    /// </summary>
    internal static class AP4FF
    {
        public const string FIX11062 = "11062";
        public const string FIX19934 = "19934";
        public const string FIX19974 = "19974";
        public const string FIX19998 = "19998";
        public const string FIX20030 = "20030";
        public const string FIX832 = "832";
        public const string FIX852 = "852";
    }

    /// <summary>
    /// 字段名表：取编号的文字
    /// </summary>
    internal static class T2Defs
    {
        public const string ML_CHR_124 = "124";
        public const string ML_CHR_2320 = "2320";
        public const string ML_CHR_439 = "439";
        public const string ML_CHR_4409 = "4409";
        public const string ML_CHR_452 = "452";
        public const string ML_CHR_520 = "520";
        public const string ML_CHR_65517 = "65517";
        public const string ML_CHR_66962 = "66962";
        public const string ML_CHR_719 = "719";
        public const string ML_INT_482 = "482";
        public const string ML_INT_906 = "906";
        public const string ML_STRIKE_MARK = nameof(ML_STRIKE_MARK);
    }

    /// <summary>
    /// 推送字段名
    /// </summary>
    internal static class T2Const
    {
        public const string T2BATCH_NO = "batch_no";
        public const string T2BRANCHNO = "branch_no";
        public const string T2ENTRUSTAMOUNT = "entrust_amount";
        public const string T2ENTRUSTBS = "entrust_bs";
        public const string T2ENTRUSTNO = "entrust_no";
        public const string T2ENTRUSTPRICE = "entrust_price";
        public const string T2ENTRUSTSTATUS = "entrust_status";
        public const string T2ENTRUSTTYPE = "entrust_type";
        public const string T2ERRORMSG = "error_info";
        public const string T2ERRORNO = "error_no";
        public const string T2REPORTACCOUNT = "report_account";
        public const string T2REPORTNO = "report_no";
        public const string T2REPORTTIME = "report_time";
        public const string T2STKCODE = "stock_code";
        public const string T2TREAUNIT = "trade_unit";
        public const string T2TYPE = "exchange_type";
        public const string T2VALUES = "out_list";
    }

    /// <summary>
    /// 打包选项：字段小数位
    /// </summary>
    internal static class T2PackerOption
    {
        public const int T2OPTION_DEFAULT = 4;
    }
}
