/*
 * Carries one holding record as a plain set of properties, each backed by its own private field
 * with no checks. Nothing here parses or fills it, and it does not implement IApiRsp. Until a
 * caller assigns values, strings are null, numbers are 0 and EntrustBs is '\0'.
 */
using System;
namespace Prironor.Api.Ufx.Response
{
	/// ClobHoldingBean
	public class UfxClob
	{
        /// <summary>
        /// The bracketed lengths in the trailing comments are not enforced. Any string length can
        /// be stored.
        /// </summary>
        private string sOperatorNo;
        public string OperatorNo{get => sOperatorNo; set => sOperatorNo = value;}//(string):[长度6] 操作员
        private string sTradeUnit;
        public string TradeUnit{get => sTradeUnit; set => sTradeUnit = value;}//(string):[长度12] 交易单元
        private string sPtinvestAccount;
        public string PtinvestAccount{get => sPtinvestAccount; set => sPtinvestAccount = value;}//(string):[长度10] 投资者号
        private Int32 nProdAccount;
        public Int32 ProdAccount{get => nProdAccount; set => nProdAccount = value;} //(integer):系统账户
        private Int32 nBatchNo;
        public Int32 BatchNo{get => nBatchNo; set => nBatchNo = value;} //(integer):交易批号
        private Int32 nCombiNo;
        public Int32 CombiNo{get => nCombiNo; set => nCombiNo = value;} //(integer):组合编号
        private string sExchangeType;
        public string ExchangeType{get => sExchangeType; set => sExchangeType = value;}//(string):[长度8] 交易类型
        private string sStockCodeReset;
        public string StockCodeReset{get => sStockCodeReset; set => sStockCodeReset = value;}//(string):[长度20] 证券代码
        private string sStockName;
        public string StockName{get => sStockName; set => sStockName = value;}//(string):[长度10] 证券名称
        /// <summary>
        /// Unlike the parsed response classes, nothing sets a space default here. An unassigned
        /// EntrustBs reads as '\0'.
        /// </summary>
        private char cEntrustBs;
        public char EntrustBs{get => cEntrustBs; set => cEntrustBs = value;} //(char):买卖方向
        private Int32 nTargetAmount;
        public Int32 TargetAmount{get => nTargetAmount; set => nTargetAmount = value;} //(integer):组合力量
        private Int32 nEntrustAmount;
        public Int32 EntrustAmount{get => nEntrustAmount; set => nEntrustAmount = value;} //(integer):申报数量
        private Int32 nShortAmount;
        public Int32 ShortAmount{get => nShortAmount; set => nShortAmount = value;} //(integer):保证金借款数量
        private Int32 nFrozenAmount;
        public Int32 FrozenAmount{get => nFrozenAmount; set => nFrozenAmount = value;} //(integer):冻结数量
        private Int32 nBusinessAmount;
        public Int32 BusinessAmount{get => nBusinessAmount; set => nBusinessAmount = value;} //(integer):成交数量
        /// <summary>
        /// BusinessBalance and CostPrice are stored independently. Neither is computed from
        /// BusinessAmount, so keeping them consistent is up to whoever fills the record.
        /// </summary>
        private double dBusinessBalance;
        public double BusinessBalance{get => dBusinessBalance; set => dBusinessBalance = value;} //(double):成交金额
        private double dCostPrice;
        public double CostPrice{get => dCostPrice; set => dCostPrice = value;} //(double):成本价
    }
}
