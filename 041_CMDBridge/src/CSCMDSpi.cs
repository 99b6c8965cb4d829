/*
 * Callback contract a caller implements to receive command results: responses to insert, action,
 * status and query requests carry the request ID and a bIsLast flag, while OnRtn methods push
 * updates for commands, their risk and child orders. The bool parameters carry MarshalAs U1, so
 * when marshalled they map to a one-byte value.
 */
using System.Runtime.InteropServices;

namespace CMDBridge
{
  public interface CSCMDSpi
  {
    void OnRspCmdInsert(CSSTRspCmdInsertField pRspCmdInsert, TALBERIAAnsInfoField pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

    void OnRspCmdAction(CSSTRspCmdActionField pRspCmdAction, TALBERIAAnsInfoField pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

    void OnRspQryCmd(CSSTCmdField pCmd, TALBERIAAnsInfoField pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

    void OnRtnCmd(CSSTCmdField pCmd, TALBERIAAnsInfoField pRspInfo);

    void OnRtnTradeCmdRisk(CSSTCmdField pCmd, TALBERIACmdRiskField pCmdRisk);

    void OnRspCmdStatusAction(CSSTCmdStatusField pCmdStatus, TALBERIAAnsInfoField pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

    void OnRspQryCmdOrder(CSSTCmdOrderField pCmdOrder, TALBERIAAnsInfoField pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

    void OnRtnCmdOrder(CSSTCmdOrderField pCmdOrder);
  }
}
