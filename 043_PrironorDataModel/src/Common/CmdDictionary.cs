namespace Prironor.DataModel.Common
{
    public class Cmddictionary
    {
        /// <summary>
        /// The '\0' value differs from every other code in this class, so it can stand for "no code
        /// set".
        /// </summary>
        public const char CmdNotDefine = '\0';

        //交易类型
        public const char CmdLatestPrice = '0';//L
        public const char CmdBuyPrice = '1';//B
        public const char CmdSalePrice = '2';//S

        //计划类型
        public const char CmdSpecifiedPrice = '0';//指定
        public const char CmdmarketPrice = '1';//行情
        public const char CmdLatestPriceFluctuation = '2';//最新
        public const char CmdBuyPriceluctuation = '3';//买价
        public const char CmdSalePriceluctuation = '4';//卖价

        //浮动值类型
        public const char CmdtopProfitStopLoss = '0';//止赢止损  //StopProfitStopLoss
        public const char CmdFloatingStopLoss = '1';//浮动止损  //FloatingStopLossProfit
    }
}
