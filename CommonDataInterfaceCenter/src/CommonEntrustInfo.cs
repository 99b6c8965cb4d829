namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// One order as the option and stock screens hand it to the trade interface.
    /// </summary>
    public class CommonEntrustInfo
    {
        public CommonEntrustInfo()
        {
        }

        /// <param name="isFok">全额成交或撤销</param>
        /// <param name="coveredFlag">'1' 备兑, ' ' 普通</param>
        /// <param name="entrustProp">委托属性, "0" 限价</param>
        public CommonEntrustInfo(string accountID, string optionCode, int entrustAmount, double entrustPrice, char entrustBs, char entrustOc,
            string exchangeType, string entrustReference, bool isFok = false, char coveredFlag = ' ', string entrustProp = "0")
        {
            AccountID = accountID;
            OptionCode = optionCode;
            EntrustAmount = entrustAmount;
            EntrustPrice = entrustPrice;
            EntrustBs = entrustBs;
            EntrustOc = entrustOc;
            ExchangeType = exchangeType;
            EntrustReference = entrustReference;
            IsFok = isFok;
            CoveredFlag = coveredFlag;
            EntrustProp = entrustProp;
        }

        public string AccountID { get; set; }

        /// <summary>
        /// 合约或股票代码
        /// </summary>
        public string OptionCode { get; set; }

        public int EntrustAmount { get; set; }

        public double EntrustPrice { get; set; }

        /// <summary>
        /// '1' 买, '2' 卖
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 'O' 开仓, 'C' 平仓
        /// </summary>
        public char EntrustOc { get; set; }

        public string ExchangeType { get; set; }

        public string EntrustReference { get; set; }

        public bool IsFok { get; set; }

        public char CoveredFlag { get; set; } = ' ';

        public string EntrustProp { get; set; } = "0";
    }

    public class CommonEntrustReturn
    {
        /// <summary>
        /// 0 成功
        /// </summary>
        public int ErroNo { get; set; }

        public string ErroInfo { get; set; } = "";

        /// <summary>
        /// 柜台返回的错误信息
        /// </summary>
        public string T2ErroInfo { get; set; } = "";
    }

    public class CommonErrorInfo
    {
        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }
    }

    /// <summary>
    /// 追单参数
    /// </summary>
    public class CommonTraceInfo
    {
        /// <summary>
        /// 追单容忍价位
        /// </summary>
        public int Tolerability { get; set; }

        /// <summary>
        /// 价格偏离多少价位后追单
        /// </summary>
        public int PriceIndex { get; set; }

        /// <summary>
        /// 多少秒未成交后追单
        /// </summary>
        public int TimeIndex { get; set; }

        public int TraceTimes { get; set; }

        public bool IsEnablePriceIndex { get; set; }

        public bool IsEnableTimeIndex { get; set; }

        /// <summary>
        /// 追单价格类型
        /// </summary>
        public int TracePriceType { get; set; }
    }

    public class CommonExeciseEntrustInfo
    {
    }

    public class CommonExeciseEntrustReturn
    {
        public int ErroNo { get; set; }
    }

    public class CommonOptionWithdrawParameter
    {
        public CommonOptionWithdrawParameter()
        {
        }

        public CommonOptionWithdrawParameter(string accountId)
        {
            AccountId = accountId;
        }

        public string AccountId { get; set; }

        public int EntrustNo { get; set; }

        public string EntrustCode { get; set; }

        public string ExchangeType { get; set; }
    }

    public class CommonWithdrawReturn
    {
        public int ErroNo { get; set; }

        public string ErroInfo { get; set; } = "";
    }
}
