using System;
using System.Runtime.InteropServices;

namespace CMDBridge
{
  /// <summary>
  /// Helpers that turn native strings and records into managed objects.
  /// </summary>
  public class CCLRTools
  {
    /// <summary>
    /// Reads a null-terminated ANSI string; a null pointer yields null.
    /// </summary>
    public static unsafe string PtrCharToString(sbyte* src)
    {
      return Marshal.PtrToStringAnsi((IntPtr)src);
    }

    /// <summary>
    /// Writes src as a null-terminated ANSI string into the native buffer; a null src leaves an
    /// empty string. The buffer must be large enough for the text.
    /// </summary>
    public static unsafe void StringCopyToCpp(sbyte* dest, string src)
    {
      IntPtr ansi = Module1.StringToAnsi(src);
      if (ansi == IntPtr.Zero)
      {
        *dest = 0;
        return;
      }
      Module1.lstrcpyA(dest, (sbyte*)ansi);
      Module1.FreeAnsi(ansi);
    }

    /// <summary>
    /// Copies len bytes from src into a block of its own, so src need only stay valid during the
    /// call; no bytes give a null block.
    /// </summary>
    internal static unsafe byte* CopyBuffer(int len, byte* src)
    {
      if (len <= 0 || src == null)
      {
        return null;
      }
      byte* copy = (byte*)Marshal.AllocHGlobal(len);
      Buffer.MemoryCopy(src, copy, len, len);
      return copy;
    }

    /// <summary>
    /// Reads fields from a native order record at fixed byte offsets, which must match the native
    /// struct layout exactly.
    /// </summary>
    public static unsafe CSSTCmdOrderField STOrderFieldToTALBERIAEntrust(l.RX* pCmdOrder)
    {
      byte* order = (byte*)pCmdOrder;
      CSSTCmdOrderField cmdOrder = new CSSTCmdOrderField();
      cmdOrder.CmdId = PtrCharToString((sbyte*)(order + 99));
      cmdOrder.ChildCmdId = PtrCharToString((sbyte*)(order + 132));
      // The entrust number is stored as text in the native record and is parsed with atoi, so
      // non-numeric text gives 0.
      cmdOrder.EntrustNo = Module1.atoi((sbyte*)(order + 282));
      cmdOrder.SessionNo = *(int*)(order + 316);
      cmdOrder.EntrustReference = PtrCharToString((sbyte*)(order + 320));
      cmdOrder.ConfirmNo = PtrCharToString((sbyte*)(order + 249));
      cmdOrder.FundAccount = PtrCharToString((sbyte*)(order + 230));
      cmdOrder.ExchangeType = PtrCharToString((sbyte*)(order + 386));
      cmdOrder.Code = PtrCharToString((sbyte*)(order + 391));
      cmdOrder.EntrustBs = *(sbyte*)(order + 424);
      cmdOrder.EntrustPrice = *(double*)(order + 432);
      // Amounts are 32-bit integers in native memory and are widened to double here.
      cmdOrder.EntrustAmount = *(int*)(order + 440);
      cmdOrder.BusinessAmount = *(int*)(order + 448);
      cmdOrder.WithdrawAmount = *(int*)(order + 452);
      cmdOrder.FuturesDirection = *(sbyte*)(order + 425);
      cmdOrder.EntrustStatus = *(sbyte*)(order + 444);
      cmdOrder.EntrustTime = *(int*)(order + 472);
      cmdOrder.PositionStr = PtrCharToString((sbyte*)(order + 860));
      return cmdOrder;
    }
  }
}
