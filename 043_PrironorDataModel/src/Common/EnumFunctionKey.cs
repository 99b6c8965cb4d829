namespace Prironor.DataModel.Common
{
  public enum EnumFunctionKey
  {
    RestingOrder = 604, //F604 挂单(F7)//
    Entrust = 603, //F603 委托(F6)//
    ConditionEntrust = 619, //条件单(F16)//
    Instruction = 670, //指令单(F51)//
    Hold = 602, //F602 持仓查询(F5) //
    Trade = 601, //F601 成交查询(F4) //
    /// <summary>
    /// Shares 602 with Hold, and ROEntrust and TradeEntrust repeat 603 and 604, so ToString may
    /// return either name.
    /// </summary>
    AllEnstrust = 602, //全部委托
    ROEntrust = 603, //挂单查询
    TradeEntrust = 604, //成交委托
    CombEntrust = 605, //组合委托
    AllCancel = 606, //挂单查询
    TradeDetail = 607, //成交明细
    CodeSubtotal = 608, //代码小计
    EnstructSubtotal = 609, //委托小计
    TradeSubtotal = 610, //成交小计
    Hedging = 611, //套保
    Arbitrage = 612, //套利
    Order = 613, //下单
    Reset = 614, //重置
    ConditionOrder = 615, //条件单
    IncomeOrder = 616, //收益
    StrategyHold = 617, //策略持仓
    Funds = 618, //资金
  }
}
