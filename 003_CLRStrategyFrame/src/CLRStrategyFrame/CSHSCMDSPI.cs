/*
 * Defines the records and callback interface for strategy command traffic: command and order
 * records, responses to insert and action requests, pushed updates and risk-check data. Most
 * classes use sequential layout with ANSI strings so they can be marshalled to native code.
 * TALBERIACmdInfoField and TALBERIACmdInfo group one command with a list of orders, and CSCMDSpi
 * receives these records through callbacks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CLRStrategyFrame
{
    [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class CSSTRspCmdInsertField
    {
        public string CmdId;
    }

    [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class CSSTRspCmdActionField
    {
        public string CmdId;
        /// <summary>
        /// This field holds one of the TALBERIAActionFlag codes (insert, delete or modify).
        /// </summary>
        public TALBERIAActionFlag ActionFlag;
    }

    /// <summary>
    /// The values are the ASCII codes of the digits '0', '1' and '2', not 0, 1 and 2.
    /// </summary>
    public enum TALBERIAActionFlag
    {
        afInsert = 0x30,//插入
        afDelete = 0x31,//撤消
        afModify = 0x32//修改
    }

    /// <summary>
    /// CSDBAdapter inserts, updates and queries records of this type. A record carries both a
    /// string CmdId and an int StrategyIntID.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class CSSTCmdField
    {
        public string CmdId;
        public string StrategyName;
        public string PositionStr;
        public int PositionID;
        public sbyte RunStatus;
        public sbyte StrategyStatus;
        public string Message;
        public int StrategyIntID;
        public int InitDate;
        public int Sequence;
    }

    [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class TALBERIATradeCmdParam
    {
        public string StrategyName;
        public string PositionStr;
        public sbyte RunStatus;
        public sbyte StrategyStatus;
    }

    /// <summary>
    /// Redeclares PositionStr, RunStatus and StrategyStatus, so a TALBERIATradeCmd reference and a
    /// TALBERIATradeCmdParam reference to the same object reach separate fields under those names.
    /// </summary>
    public class TALBERIATradeCmd:TALBERIATradeCmdParam
    {
        public string CmdId;
        public string PositionStr;
        public sbyte RunStatus;
        public sbyte StrategyStatus;
        public string Message;
        public int InitDate;
        public int Sequence;
        public int OrderDate;
        public int OrderTime;
        public int TradeAmount;
        public int CancelAmount;
        public double TradePrice;
    }

    /// <summary>
    /// Shares StrategyName, InitDate, Sequence and PositionStr with CSSTCmdField, and adds
    /// per-order counts, a price and a one-byte Status.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class CSSTCmdOrderField
    {
        public string StrategyName;

        public int InitDate;

        public int Sequence;

        public string CmdOrderId;

        public string PositionStr;

        public int OrderType;

        public int OrderDate;

        public int OrderTime;

        public int OrderCnt;

        public int ExeCnt;

        public int CancelCnt;

        public double ExePrice;

        public string Message;

        public sbyte Status;
    }

    [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class TALBERIACmdInfo
    {
        public TALBERIACmdInfoField CmdInfo;

        public TALBERIATradeCmd TradeCmd;

        public List<TALBERIATradeCmdOrder> TradeCmdOrderList;

        /// <summary>
        /// The constructor is empty, so CmdInfo, TradeCmd and TradeCmdOrderList stay null until a
        /// caller assigns them.
        /// </summary>
        public TALBERIACmdInfo()
        { 
        }
    }

    [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class TALBERIACmdInfoField
    {
        public CSSTCmdField pCmd;

        public List<CSSTCmdOrderField> pCmdOrder;
    }

    public class TALBERIATradeCmdOrder:CSSTCmdOrderField
    {
    }

    /// <summary>
    /// Risk-check data delivered together with a command through OnRtnTradeCmdRisk.
    /// </summary>
    public class TALBERIACmdRiskField
    {
        public string StrategyName;

        public string CmdOrderId;

        public double LimitPrice;

        public int DirectFlag;

        public int OrderLot;

        public int WorkingLot;
    }

    /// <summary>
    /// The OnRsp callbacks carry nRequestID and bIsLast, and bIsLast is marshalled as a one-byte
    /// value. The OnRtn callbacks carry neither of these arguments.
    /// </summary>
    public interface CSCMDSpi
    {
        //*"Insert" events
        void OnRspCmdInsert(CSSTRspCmdInsertField pRspCmdInsert, TALBERIAAnsInfoField pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast
        );
        //* "Action" events

        void OnRspCmdAction(CSSTRspCmdActionField pRspCmdAction, TALBERIAAnsInfoField pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast
        );

        //* 查询Cmd信息响应
        void OnRspQryCmd(CSSTCmdField pCmd, TALBERIAAnsInfoField pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast
        );

        /// <summary>
        /// Of the OnRtn callbacks, only this one also receives a TALBERIAAnsInfoField.
        /// </summary>
        void OnRtnCmd(CSSTCmdField pCmd, TALBERIAAnsInfoField pRspInfo
        );

        //策略风控检查（策略修改指令风控）
        void OnRtnTradeCmdRisk(CSSTCmdField pCmd, TALBERIACmdRiskField pCmdRisk);

        //* "CmdOrderStatusAction"(状态处理策略)
        void OnRspCmdStatusAction(
          CSSTCmdStatusField pCmdStatus,
          TALBERIAAnsInfoField pRspInfo,
          int nRequestID,
          [MarshalAs(UnmanagedType.U1)] bool bIsLast
        );

        //* 查询CmdOrder信息响应
        void OnRspQryCmdOrder(CSSTCmdOrderField pCmdOrder, TALBERIAAnsInfoField pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast
        );

        /// <summary>
        /// Receives only the order record, with no status info.
        /// </summary>
        void OnRtnCmdOrder(CSSTCmdOrderField pCmdOrder
        );
    }
}
