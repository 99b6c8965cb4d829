using System.Runtime.InteropServices;

namespace l
{
  // Native records of CSSTOOLFRM.dll as the wrapper reads them: each field sits at the byte offset
  // Module1 and CCLRTools use; strings are fixed-width zero-terminated ANSI buffers.

  /// <summary>Command record (CSTCmdField); records are 1312 bytes apart in a result buffer.</summary>
  [StructLayout(LayoutKind.Explicit, Size = 1312)]
  public unsafe struct Rd
  {
    [FieldOffset(0)] public fixed sbyte UserID[33];
    [FieldOffset(33)] public fixed sbyte StrategyKey[33];
    [FieldOffset(66)] public fixed sbyte StrategyID[33];
    [FieldOffset(99)] public fixed sbyte CmdID[33];
    [FieldOffset(132)] public fixed sbyte MTSystemID[33];
    [FieldOffset(165)] public fixed sbyte MTBrokerID[13];
    [FieldOffset(178)] public fixed sbyte OperatorID[19];
    [FieldOffset(197)] public fixed sbyte AccountID[19];
    [FieldOffset(216)] public fixed sbyte ExchangeID[5];
    [FieldOffset(221)] public fixed sbyte InstrumentID[33];
    [FieldOffset(254)] public fixed sbyte ProductID[5];
    [FieldOffset(259)] public sbyte Direction;
    [FieldOffset(260)] public sbyte OffsetFlag;
    [FieldOffset(261)] public sbyte HedgeType;
    [FieldOffset(264)] public double OrderPrice;
    [FieldOffset(272)] public int OrderVolume;
    [FieldOffset(276)] public int ExtraParamLen;
    [FieldOffset(280)] public int ExtraParam;
    [FieldOffset(284)] public fixed sbyte TraderId[25];
    [FieldOffset(309)] public fixed sbyte ProdAccount[19];
    [FieldOffset(328)] public fixed sbyte CombiNo[17];
    [FieldOffset(345)] public fixed sbyte Remarks[257];
    [FieldOffset(602)] public fixed sbyte StrategyInfo[257];
    [FieldOffset(859)] public fixed sbyte PositionStr[101];
    [FieldOffset(960)] public sbyte CmdRunStatus;
    [FieldOffset(961)] public sbyte StrategyStatus;
    [FieldOffset(962)] public fixed sbyte CmdMessage[257];
    [FieldOffset(1220)] public int OrderDate;
    [FieldOffset(1224)] public int OrderTime;
    [FieldOffset(1228)] public int TradingDay;
    [FieldOffset(1232)] public int TradeAmount;
    [FieldOffset(1236)] public int CancelAmount;
    [FieldOffset(1240)] public double TradePrice;
    [FieldOffset(1252)] public int UpdateTime;
  }

  /// <summary>Reply to a command insert (CSTRspCmdInsertField); the status fields follow PositionStr's place.</summary>
  [StructLayout(LayoutKind.Explicit, Size = 880)]
  public unsafe struct Ry
  {
    [FieldOffset(0)] public fixed sbyte UserID[33];
    [FieldOffset(33)] public fixed sbyte StrategyKey[33];
    [FieldOffset(66)] public fixed sbyte StrategyID[33];
    [FieldOffset(99)] public fixed sbyte CmdID[33];
    [FieldOffset(132)] public fixed sbyte MTSystemID[33];
    [FieldOffset(165)] public fixed sbyte MTBrokerID[13];
    [FieldOffset(178)] public fixed sbyte OperatorID[19];
    [FieldOffset(197)] public fixed sbyte AccountID[19];
    [FieldOffset(216)] public fixed sbyte ExchangeID[5];
    [FieldOffset(221)] public fixed sbyte InstrumentID[33];
    [FieldOffset(259)] public sbyte Direction;
    [FieldOffset(260)] public sbyte OffsetFlag;
    [FieldOffset(261)] public sbyte HedgeType;
    [FieldOffset(264)] public double OrderPrice;
    [FieldOffset(272)] public int OrderVolume;
    [FieldOffset(276)] public int ExtraParamLen;
    [FieldOffset(280)] public int ExtraParam;
    [FieldOffset(284)] public fixed sbyte TraderId[25];
    [FieldOffset(309)] public fixed sbyte ProdAccount[19];
    [FieldOffset(328)] public fixed sbyte CombiNo[17];
    [FieldOffset(345)] public fixed sbyte Remarks[257];
    [FieldOffset(602)] public fixed sbyte StrategyInfo[257];
    [FieldOffset(859)] public sbyte CmdRunStatus;
    [FieldOffset(860)] public sbyte StrategyStatus;
    [FieldOffset(864)] public int OrderDate;
    [FieldOffset(868)] public int OrderTime;
    [FieldOffset(872)] public int TradingDay;
  }

  /// <summary>Reply to a command action (CSTRspCmdActionField).</summary>
  [StructLayout(LayoutKind.Explicit, Size = 768)]
  public unsafe struct Rz
  {
    [FieldOffset(0)] public fixed sbyte UserID[33];
    [FieldOffset(33)] public fixed sbyte StrategyKey[33];
    [FieldOffset(66)] public fixed sbyte StrategyID[33];
    [FieldOffset(99)] public fixed sbyte CmdID[33];
    [FieldOffset(132)] public fixed sbyte MTSystemID[33];
    [FieldOffset(165)] public fixed sbyte MTBrokerID[13];
    [FieldOffset(178)] public fixed sbyte OperatorID[19];
    [FieldOffset(197)] public fixed sbyte AccountID[19];
    [FieldOffset(216)] public double OrderPrice;
    [FieldOffset(224)] public int OrderVolume;
    [FieldOffset(244)] public int ExtraParamLen;
    [FieldOffset(248)] public int ExtraParam;
    [FieldOffset(509)] public fixed sbyte StrategyInfo[257];
    [FieldOffset(766)] public sbyte CmdRunStatus;
    [FieldOffset(767)] public sbyte StrategyStatus;
  }

  /// <summary>Child order of a command (CSTCmdOrderField); the entrust number is kept as text.</summary>
  [StructLayout(LayoutKind.Explicit, Size = 968)]
  public unsafe struct RX
  {
    [FieldOffset(99)] public fixed sbyte CmdId[33];
    [FieldOffset(132)] public fixed sbyte ChildCmdId[33];
    [FieldOffset(230)] public fixed sbyte FundAccount[19];
    [FieldOffset(249)] public fixed sbyte ConfirmNo[33];
    [FieldOffset(282)] public fixed sbyte EntrustNo[33];
    [FieldOffset(316)] public int SessionNo;
    [FieldOffset(320)] public fixed sbyte EntrustReference[33];
    [FieldOffset(386)] public fixed sbyte ExchangeType[5];
    [FieldOffset(391)] public fixed sbyte Code[33];
    [FieldOffset(424)] public sbyte EntrustBs;
    [FieldOffset(425)] public sbyte FuturesDirection;
    [FieldOffset(426)] public sbyte HedgeType;
    [FieldOffset(432)] public double EntrustPrice;
    [FieldOffset(440)] public int EntrustAmount;
    [FieldOffset(444)] public sbyte EntrustStatus;
    [FieldOffset(448)] public int BusinessAmount;
    [FieldOffset(452)] public int WithdrawAmount;
    [FieldOffset(464)] public int InitDate;
    [FieldOffset(472)] public int EntrustTime;
    [FieldOffset(860)] public fixed sbyte PositionStr[101];
  }

  /// <summary>Storage key and paging cursor of a command (CSTCmdDBField).</summary>
  [StructLayout(LayoutKind.Explicit, Size = 208)]
  public unsafe struct cu
  {
    [FieldOffset(0)] public fixed sbyte UserID[33];
    [FieldOffset(33)] public fixed sbyte StrategyID[33];
    [FieldOffset(66)] public fixed sbyte CmdID[33];
    [FieldOffset(99)] public sbyte UpdateTradeCmdAction;
    [FieldOffset(100)] public int ReqNum;
    [FieldOffset(104)] public fixed sbyte PositionStr[101];
  }

  /// <summary>Error code and message of a reply (CSTRspInfoField).</summary>
  [StructLayout(LayoutKind.Explicit, Size = 260)]
  public unsafe struct Rh
  {
    [FieldOffset(0)] public int ErrorID;
    [FieldOffset(4)] public fixed sbyte ErrorMsg[256];
  }

  /// <summary>Risk check result of a command (CSTCmdRiskField).</summary>
  [StructLayout(LayoutKind.Explicit, Size = 264)]
  public unsafe struct RU
  {
    [FieldOffset(0)] public sbyte RiskType;
    [FieldOffset(4)] public int RiskID;
    [FieldOffset(8)] public fixed sbyte RiskContent[256];
  }

  /// <summary>Login identity of a trade adapter connection (CSTUserInfoField).</summary>
  [StructLayout(LayoutKind.Explicit, Size = 84)]
  public unsafe struct R3
  {
    [FieldOffset(0)] public fixed sbyte MTSystemID[33];
    [FieldOffset(33)] public fixed sbyte MTBrokerID[13];
    [FieldOffset(46)] public fixed sbyte OperatorID[19];
    [FieldOffset(65)] public fixed sbyte Password[17];
  }

  /// <summary>One quote subscription (CSTReqDepthMarketDataField); 38 bytes per entry.</summary>
  [StructLayout(LayoutKind.Explicit, Size = 38)]
  public unsafe struct cN
  {
    [FieldOffset(0)] public fixed sbyte ExchangeID[5];
    [FieldOffset(5)] public fixed sbyte InstrumentID[33];
  }

  /// <summary>Market snapshot query key (CSTReqQryDepthMarketDataField).</summary>
  [StructLayout(LayoutKind.Explicit, Size = 38)]
  public unsafe struct cG
  {
    [FieldOffset(0)] public fixed sbyte ExchangeID[5];
    [FieldOffset(5)] public fixed sbyte InstrumentID[33];
  }

  /// <summary>Order insert request sent by the frame to the trade adapter (CSTCmdInsertField).</summary>
  [StructLayout(LayoutKind.Explicit, Size = 304)]
  public unsafe struct cS
  {
    [FieldOffset(0)] public fixed sbyte MTSystemID[33];
    [FieldOffset(33)] public fixed sbyte MTBrokerID[13];
    [FieldOffset(46)] public fixed sbyte OperatorNo[19];
    [FieldOffset(65)] public fixed sbyte Password[17];
    [FieldOffset(82)] public fixed sbyte FundAccount[19];
    [FieldOffset(101)] public fixed sbyte ExchangeType[5];
    [FieldOffset(106)] public fixed sbyte EntrustCode[33];
    [FieldOffset(139)] public sbyte EntrustBs;
    [FieldOffset(140)] public sbyte EntrustKp;
    [FieldOffset(141)] public sbyte Hedge;
    [FieldOffset(144)] public double EntrustPrice;
    [FieldOffset(152)] public int EntrustAmount;
    [FieldOffset(156)] public fixed sbyte EntrustReference[33];
    [FieldOffset(189)] public fixed sbyte StpOrderRef[33];
    [FieldOffset(224)] public int OrderCommand;
    [FieldOffset(240)] public sbyte SwapOrderFlag;
    [FieldOffset(241)] public fixed sbyte TraderId[25];
    [FieldOffset(266)] public fixed sbyte ProdAccount[19];
    [FieldOffset(285)] public fixed sbyte CombiNo[17];
  }

  /// <summary>Cancel or modify request sent by the frame to the trade adapter (CSTCmdActionField).</summary>
  [StructLayout(LayoutKind.Explicit, Size = 376)]
  public unsafe struct cQ
  {
    [FieldOffset(46)] public fixed sbyte OperatorNo[19];
    [FieldOffset(82)] public fixed sbyte FundAccount[19];
    [FieldOffset(101)] public fixed sbyte ConfirmId[33];
    [FieldOffset(134)] public fixed sbyte EntrustNo[33];
    [FieldOffset(168)] public int SessionNo;
    [FieldOffset(172)] public fixed sbyte EntrustReference[33];
    [FieldOffset(205)] public fixed sbyte StpOrderRef[33];
    [FieldOffset(238)] public fixed sbyte WithdrawReference[33];
    [FieldOffset(271)] public fixed sbyte ExchangeType[5];
    [FieldOffset(276)] public fixed sbyte EntrustCode[33];
    [FieldOffset(312)] public double EntrustPrice;
    [FieldOffset(320)] public int EntrustAmount;
    [FieldOffset(324)] public sbyte ActionFlag;
    [FieldOffset(328)] public int InitDate;
    [FieldOffset(357)] public fixed sbyte ProdAccount[19];
  }

  // Native objects that the wrapper only holds or passes on by pointer.

  /// <summary>The trade command frame (CTradeCmdFrm) handed out by GetTradeCmdFrm.</summary>
  [StructLayout(LayoutKind.Sequential, Size = 4)]
  public struct RQ { }

  /// <summary>Native market data callback object (CMdAdapterSpi).</summary>
  [StructLayout(LayoutKind.Sequential, Size = 4)]
  public struct RG { }

  /// <summary>Native trade callback object (CTradeAdapterSpi).</summary>
  [StructLayout(LayoutKind.Sequential, Size = 4)]
  public struct RS { }

  /// <summary>Native status reply of a command (CSTCmdStatusField); its replies are dropped.</summary>
  [StructLayout(LayoutKind.Sequential, Size = 4)]
  public struct Rb { }

  /// <summary>Trade adapter bridge object: vtable, then the GCHandle of the managed adapter at offset 4.</summary>
  [StructLayout(LayoutKind.Sequential, Size = 8)]
  public struct c9 { }

  /// <summary>Market data adapter bridge object: vtable, then the GCHandle of the managed adapter at offset 4.</summary>
  [StructLayout(LayoutKind.Sequential, Size = 8)]
  public struct cV { }

  /// <summary>Database operator bridge object: vtable, then the GCHandle of the managed adapter at offset 4.</summary>
  [StructLayout(LayoutKind.Sequential, Size = 8)]
  public struct ck { }

  /// <summary>Native command callback interface (CTradeCmdFrmSpi).</summary>
  [StructLayout(LayoutKind.Sequential, Size = 4)]
  public struct c8 { }

  /// <summary>Command callback bridge object: vtable, then the GCHandle of the managed CSCMDSpi at offset 4.</summary>
  [StructLayout(LayoutKind.Sequential, Size = 8)]
  public struct MC { }

  // C runtime and Win32 types named by the imports.

  /// <summary>struct tm.</summary>
  [StructLayout(LayoutKind.Sequential, Size = 36)]
  public struct bt { }

  /// <summary>SYSTEMTIME.</summary>
  [StructLayout(LayoutKind.Sequential, Size = 16)]
  public struct hk { }

  /// <summary>SECURITY_ATTRIBUTES.</summary>
  [StructLayout(LayoutKind.Sequential, Size = 12)]
  public struct gx { }

  /// <summary>__std_exception_data.</summary>
  [StructLayout(LayoutKind.Sequential, Size = 8)]
  public struct im { }

  /// <summary>EXCEPTION_POINTERS.</summary>
  [StructLayout(LayoutKind.Sequential, Size = 8)]
  public struct kg { }

  /// <summary>_s__ThrowInfo.</summary>
  [StructLayout(LayoutKind.Sequential, Size = 16)]
  public struct hh { }

  /// <summary>std::exception_ptr.</summary>
  [StructLayout(LayoutKind.Sequential, Size = 8)]
  public struct dt { }

  // Standard library helper types (allocators, container and iterator bases, tags).

  /// <summary>std::allocator&lt;char&gt;.</summary>
  [StructLayout(LayoutKind.Sequential, Size = 1)]
  public struct A7 { }

  /// <summary>std::_Container_base12: its first word points at the iterator proxy.</summary>
  [StructLayout(LayoutKind.Sequential, Size = 4)]
  public struct CA { }

  /// <summary>std::_Iterator_base12: its first word points at the parent's proxy.</summary>
  [StructLayout(LayoutKind.Sequential, Size = 8)]
  public struct C0 { }

  [StructLayout(LayoutKind.Sequential, Size = 1)]
  public struct C8 { }

  [StructLayout(LayoutKind.Sequential, Size = 1)]
  public struct Cp { }

  [StructLayout(LayoutKind.Sequential, Size = 1)]
  public struct AF { }

  [StructLayout(LayoutKind.Sequential, Size = 1)]
  public struct A5 { }

  [StructLayout(LayoutKind.Sequential, Size = 1)]
  public struct AW { }

  /// <summary>Tag argument (std::_One_then_variadic_args_t).</summary>
  [StructLayout(LayoutKind.Sequential, Size = 1)]
  public struct bk { }

  /// <summary>Tag argument of the allocator traits.</summary>
  [StructLayout(LayoutKind.Sequential, Size = 1)]
  public struct bh { }
}
