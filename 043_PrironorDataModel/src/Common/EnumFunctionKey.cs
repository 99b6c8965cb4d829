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
    UICAgglomerationQryCmd = 671, //组合指令查询
    // 查询面板的插件键与面板内热键
    F1, //全部
    F2, //未成交/委托查询
    F3, //已成交
    F4, //全撤
    F7, //成交查询
    QRYGUADAN, //挂单查询
    CANCELORDER, //撤单
    Qry_Hold, //持仓查询
    Ctrl_W, //证券挂单
    Ctrl_Y, //证券全撤
    F2_COMB_QUERY, //证券成交查询
    F3_COMB_QUERY, //成交全部
    F4_COMB_QUERY, //成交按合约
    F5_COMB_QUERY, //成交按委托
    F6_COMB_QUERY, //成交按价格
    KeySecuQbwt, //证券委托：全部委托
    KeySecuCxwt, //证券委托：可撤委托
    KeySecuCjwt, //证券委托：成交委托
    KeySecuDbwt, //证券委托：撤单委托
    SPLIT12, //证券持仓
    OptionBusiness, //期权成交查询
    OptionBusiness_AllBusiness,
    OptionBusiness_ContractBusiness,
    OptionBusiness_EntrustBusiness,
    OptionBusiness_PriceBusiness,
    OptionQryCancel, //期权挂单
    Option_RespMultiCancel, //期权批量撤单
    QryFundsAccount, //期权持仓
    OPTION_TradeView_OrderView_Menu, //期权委托查询
    OPTION_TradeView_OrderView_GlobalWithdrawAll,
    OPTION_TradeView_OrderView_FilterAll,
    OPTION_TradeView_OrderView_FilterUnorder,
    OPTION_TradeView_OrderView_FilterDeal,
    // 下单面板热键
    ModifyEntrustNumber, //修改委托数量
    ModifyEntrustPrice, //修改委托价格
    // 条件单面板热键
    StopLossEntrust, //止损单委托
  }
}
