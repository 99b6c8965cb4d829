
namespace Prironor.DataModel.UserBatchOrder
{
    /// <summary>
    /// 用户普通委托批次单策略委托下单
    /// </summary>
    public class UserBatchOrder
    {
        /// <summary>
        /// true: 终端操作员或开发者操作, false: 普通用户操作
        /// </summary>
        public bool IsCmdServer{get;set;}
        /// <summary>
        /// 委托代码
        /// </summary>
        public string EntrustCode{get;set;}
        /// <summary>
        /// 交易所
        /// </summary>
        public string ExchangeType{get;set;}
        /// <summary>
        /// 密码
        /// </summary>
        public string Password{get;set;}
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs{get;set;}
        /// <summary>
        /// hedge->'1',cover->'2'
        /// </summary>
        public char HedgeFlag{get;set;}
        /// <summary>
        /// 开平标志
        /// </summary>
        public char EntrustKp{get;set;}
        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount{get;set;}
        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice{get;set;}
        /// <summary>
        /// 策略编号
        /// </summary>
        public string StrategyNo{get;set;}
        /// <summary>
        /// 策略品种
        /// </summary>
        public string ProductNo{get;set;}
        /// <summary>
        /// 交易员代码
        /// </summary>
        public string TraderId{get;set;}
        /// <summary>
        /// 拆分下单数量
        /// </summary>
        public int SplitAmount{get;set;}
        /// <summary>
        /// 设定点差
        /// </summary>
        public double Spread{get;set;}
        /// <summary>
        /// 互换单标记
        /// </summary>
        public char SwapOrderFlag{get;set;}
    }
}
