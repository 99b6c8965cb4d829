/*
 * Bridges native callbacks from the market-data and trading libraries into managed handler
 * objects, and provides strsafe-style ANSI string copying. Each OnMd and OnTrade callback takes a
 * native object pointer and passes the address four bytes into it to GetMdSpi or xc to reach the
 * managed handler. GetMdSpi reads a GCHandle value from that address and returns its target.
 * Before forwarding an event, each callback decodes any native response struct field by field from
 * fixed byte offsets into a new managed object, and a null pointer is forwarded as null. The
 * string helpers convert between managed strings and null-terminated ANSI buffers in both
 * directions.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using c;
using OBVITIX;

internal partial class Module1
{
	private const uint STRSAFE_MAX_CCH = 2147483647u;

	/// <summary>
	/// HRESULT for a zero or oversized destination length; like every failure code here it is
	/// negative, so callers test success with hr &gt;= 0.
	/// </summary>
	private const int STRSAFE_E_INVALID_PARAMETER = unchecked((int)0x80070057);

	/// <summary>
	/// HRESULT returned when the source did not fit and the copy was truncated.
	/// </summary>
	private const int STRSAFE_E_INSUFFICIENT_BUFFER = unchecked((int)0x8007007A);

	[DllImport("HSMdApi.dll", EntryPoint = "NewMdApi", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe c.Zl* NewMdApi(sbyte* pszFlowPath);

	[DllImport("HSTradeApi.dll", EntryPoint = "NewTradeApi", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe c.qP* NewTradeApi(sbyte* pszFlowPath);

	internal static unsafe void OnMdFrontConnected(c.ZS* spi)
	{
		// The GCHandle slot sits four bytes past the start of the native object, so this offset
		// has to match the native object layout.
		GetMdSpi((ck*)((byte*)spi + 4)).OnFrontConnected();
	}

	internal static unsafe void OnMdFrontDisconnected(c.ZS* spi, int nResult)
	{
		GetMdSpi((ck*)((byte*)spi + 4)).OnFrontDisconnected(nResult);
	}

	internal static unsafe void OnMdRspDepthMarketDataSubscribe(c.ZS* spi, c.Z7* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		TALBERIARspInfoField rspInfo = null;
		if (pRspInfo != null)
		{
			rspInfo = new TALBERIARspInfoField();
			// Error struct layout: a 32-bit error code at offset 0 and a null-terminated message
			// from offset 4.
			rspInfo.ErrorID = *(int*)pRspInfo;
			rspInfo.ErrorMsg = ToManagedString((sbyte*)((byte*)pRspInfo + 4));
		}
		GetMdSpi((ck*)((byte*)spi + 4)).OnRspDepthMarketDataSubscribe(rspInfo, nRequestID, bIsLast);
	}

	internal static unsafe void OnMdRspDepthMarketDataCancel(c.ZS* spi, c.Z7* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		TALBERIARspInfoField rspInfo = null;
		if (pRspInfo != null)
		{
			rspInfo = new TALBERIARspInfoField();
			rspInfo.ErrorID = *(int*)pRspInfo;
			rspInfo.ErrorMsg = ToManagedString((sbyte*)((byte*)pRspInfo + 4));
		}
		GetMdSpi((ck*)((byte*)spi + 4)).OnRspDepthMarketDataCancel(rspInfo, nRequestID, bIsLast);
	}

	internal static unsafe void OnMdRtnDepthMarketData(c.ZS* spi, c.Zr* pDepthMarketData)
	{
		TALBERIADepthMarketDataField data = null;
		if (pDepthMarketData != null)
		{
			byte* p = (byte*)pDepthMarketData;
			data = new TALBERIADepthMarketDataField();
			// Offsets are byte positions in the native struct, so any change to the native layout
			// means changing them here.
			data.TradingDay = *(int*)p;
			data.InstrumentID = ToManagedString((sbyte*)(p + 4));
			data.ExchangeID = ToManagedString((sbyte*)(p + 36));
			data.LastPrice = *(double*)(p + 44);
			data.PreSettlementPrice = *(double*)(p + 52);
			data.PreClosePrice = *(double*)(p + 60);
			data.OpenPrice = *(double*)(p + 68);
			data.HighestPrice = *(double*)(p + 76);
			data.LowestPrice = *(double*)(p + 84);
			data.TradeVolume = *(double*)(p + 92);
			data.TradeBalance = *(double*)(p + 100);
			data.OpenInterest = *(double*)(p + 108);
			data.ClosePrice = *(double*)(p + 116);
			data.SettlementPrice = *(double*)(p + 124);
			data.UpperLimitPrice = *(double*)(p + 132);
			data.LowerLimitPrice = *(double*)(p + 140);
			data.PreDelta = *(double*)(p + 148);
			data.CurrDelta = *(double*)(p + 156);
			data.UpdateTime = *(int*)(p + 164);
			// The five book levels are interleaved in 32-byte groups of bid price, bid volume, ask
			// price and ask volume starting at 168, so level n's bid price is at 168 + 32*(n-1);
			// for example, level 2 is at 200.
			data.BidPrice1 = *(double*)(p + 168);
			data.BidPrice2 = *(double*)(p + 200);
			data.BidPrice3 = *(double*)(p + 232);
			data.BidPrice4 = *(double*)(p + 264);
			data.BidPrice5 = *(double*)(p + 296);
			data.BidVolume1 = *(double*)(p + 176);
			data.BidVolume2 = *(double*)(p + 208);
			data.BidVolume3 = *(double*)(p + 240);
			data.BidVolume4 = *(double*)(p + 272);
			data.BidVolume5 = *(double*)(p + 304);
			data.AskPrice1 = *(double*)(p + 184);
			data.AskPrice2 = *(double*)(p + 216);
			data.AskPrice3 = *(double*)(p + 248);
			data.AskPrice4 = *(double*)(p + 280);
			data.AskPrice5 = *(double*)(p + 312);
			data.AskVolume1 = *(double*)(p + 192);
			data.AskVolume2 = *(double*)(p + 224);
			data.AskVolume3 = *(double*)(p + 256);
			data.AskVolume4 = *(double*)(p + 288);
			data.AskVolume5 = *(double*)(p + 320);
			data.AveragePrice = *(double*)(p + 328);
			data.PreOpenInterest = *(double*)(p + 336);
			data.InstrumentTradeStatus = (char)(*(sbyte*)(p + 344));
			data.OpenRestriction = ToManagedString((sbyte*)(p + 345));
		}
		GetMdSpi((ck*)((byte*)spi + 4)).OnRtnDepthMarketData(data);
	}

	[SecuritySafeCritical]
	internal static unsafe TALBERIAMdSpi GetMdSpi(ck* holder)
	{
		// The slot holds a 32-bit value that is turned back into a GCHandle, and a zero value
		// makes FromIntPtr throw.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)holder));
		return (TALBERIAMdSpi)handle.Target;
	}

	internal static unsafe void OnRspUserSystemInfo(c.iF* spi, c.iA* pRspUserSystemInfo, c.Z7* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal static unsafe int StringCchCopyA(sbyte* pszDest, uint cchDest, sbyte* pszSrc)
	{
		// Rejects a zero length or one above STRSAFE_MAX_CCH before any byte is written.
		int hr = StringValidateDest(pszDest, cchDest, STRSAFE_MAX_CCH);
		int result = hr;
		if (hr >= 0)
		{
			// No length pointer is passed, so the worker's copied count is discarded and only the
			// HRESULT comes back.
			result = StringCopyWorker(pszDest, cchDest, null, pszSrc, STRSAFE_MAX_CCH - 1u);
		}
		else if (cchDest > 0u)
		{
			*pszDest = 0;
		}
		return result;
	}

	internal static unsafe int StringValidateDest(sbyte* pszDest, uint cchDest, uint cchMax)
	{
		int hr = 0;
		// A zero length leaves no room even for the terminator.
		if (cchDest == 0u || cchDest > cchMax)
		{
			hr = STRSAFE_E_INVALID_PARAMETER;
		}
		return hr;
	}

	internal static unsafe int StringCopyWorker(sbyte* pszDest, uint cchDest, uint* pcchNewDestLength, sbyte* pszSrc, uint cchToCopy)
	{
		int hr = 0;
		uint copied = 0u;
		// Stops at whichever comes first: a full destination, the copy limit, or the source
		// terminator.
		while (cchDest != 0u && cchToCopy != 0u && *pszSrc != 0)
		{
			*pszDest = *pszSrc;
			pszDest++;
			pszSrc++;
			cchDest--;
			cchToCopy--;
			copied++;
		}
		// If the destination filled up, the last copied character is overwritten by the
		// terminator. With cchDest 4 and source "abcdef", four characters are copied, the pointer
		// steps back and "abc" is left with 3 reported; with source "ab" the loop stops at the
		// terminator and returns 0.
		if (cchDest == 0u)
		{
			pszDest--;
			copied--;
			hr = STRSAFE_E_INSUFFICIENT_BUFFER;
		}
		*pszDest = 0;
		if (pcchNewDestLength != null)
		{
			*pcchNewDestLength = copied;
		}
		return hr;
	}

	internal static unsafe void CopyStringToNative(sbyte* dest, int size, string src)
	{
		// The string is converted to ANSI in unmanaged memory. A null src yields IntPtr.Zero,
		// which leaves dest unchanged.
		IntPtr native = Marshal.StringToHGlobalAnsi(src);
		if (native != IntPtr.Zero)
		{
			// size counts the terminator, so at most size-1 characters are kept. A longer string
			// is truncated and the HRESULT is ignored.
			StringCchCopyA(dest, (uint)size, (sbyte*)native.ToPointer());
			Marshal.FreeHGlobal(native);
		}
	}

	internal static unsafe string ToManagedString(sbyte* src)
	{
		// Reads up to the first zero byte, and a null pointer gives null.
		return Marshal.PtrToStringAnsi((IntPtr)src);
	}

	internal static unsafe void OnTradeFrontConnected(c.s4* spi)
	{
		// Trade callbacks pass the same four-byte-offset slot to xc instead of GetMdSpi.
		xc((dk*)((byte*)spi + 4)).OnFrontConnected();
	}

	internal static unsafe void OnTradeFrontDisconnected(c.s4* spi, int nResult)
	{
		xc((dk*)((byte*)spi + 4)).OnFrontDisconnected(nResult);
	}

	internal static unsafe void OnTradeRspAuthenticate(c.s4* spi, c.si* pRspAuthenticate, c.Z7* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		TALBERIARspInfoField rspInfo = null;
		if (pRspInfo != null)
		{
			rspInfo = new TALBERIARspInfoField();
			rspInfo.ErrorID = *(int*)pRspInfo;
			rspInfo.ErrorMsg = ToManagedString((sbyte*)((byte*)pRspInfo + 4));
		}
		TALBERIARspAuthenticateField authenticate = null;
		if (pRspAuthenticate != null)
		{
			byte* p = (byte*)pRspAuthenticate;
			authenticate = new TALBERIARspAuthenticateField();
			// AccountID starts at offset 0, followed by AppID at 19, AuthCode at 51 and a one-byte
			// AppIDType at 179.
			authenticate.AccountID = ToManagedString((sbyte*)p);
			authenticate.AppID = ToManagedString((sbyte*)(p + 19));
			authenticate.AuthCode = ToManagedString((sbyte*)(p + 51));
			authenticate.AppIDType = (char)(*(sbyte*)(p + 179));
		}
		xc((dk*)((byte*)spi + 4)).OnRspAuthenticate(authenticate, rspInfo, nRequestID, bIsLast);
	}

	internal static unsafe void OnTradeRspUserLogin(c.s4* spi, c.sn* pRspUserLogin, c.Z7* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		TALBERIARspInfoField rspInfo = null;
		if (pRspInfo != null)
		{
			rspInfo = new TALBERIARspInfoField();
			rspInfo.ErrorID = *(int*)pRspInfo;
			rspInfo.ErrorMsg = ToManagedString((sbyte*)((byte*)pRspInfo + 4));
		}
		TALBERIARspUserLoginField login = null;
		if (pRspUserLogin != null)
		{
			byte* p = (byte*)pRspUserLogin;
			login = new TALBERIARspUserLoginField();
			// Integer fields are read as raw 32-bit values, and strings start at the listed
			// offsets and run to their terminators.
			login.BranchID = *(int*)p;
			login.AccountID = ToManagedString((sbyte*)(p + 4));
			login.UserName = ToManagedString((sbyte*)(p + 23));
			login.TradingDay = *(int*)(p + 56);
			login.PreTradingDay = *(int*)(p + 60);
			login.BillConfirmFlag = (char)(*(sbyte*)(p + 64));
			login.SessionID = *(int*)(p + 68);
			login.UserApplicationType = (char)(*(sbyte*)(p + 72));
			login.UserApplicationInfo = ToManagedString((sbyte*)(p + 73));
			login.RiskLevel = ToManagedString((sbyte*)(p + 105));
			login.LastMacAddress = ToManagedString((sbyte*)(p + 109));
			login.LastIPAddress = ToManagedString((sbyte*)(p + 141));
			login.CZCETime = *(int*)(p + 212);
			login.DCETime = *(int*)(p + 216);
			login.SHFETime = *(int*)(p + 220);
			login.CFFEXTime = *(int*)(p + 224);
			login.INETime = *(int*)(p + 228);
		}
		xc((dk*)((byte*)spi + 4)).OnRspUserLogin(login, rspInfo, nRequestID, bIsLast);
	}

	internal static unsafe void OnTradeRspUserPasswordUpdate(c.s4* spi, c.ss* pRspUserPasswordUpdate, c.Z7* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		TALBERIARspInfoField rspInfo = null;
		if (pRspInfo != null)
		{
			rspInfo = new TALBERIARspInfoField();
			rspInfo.ErrorID = *(int*)pRspInfo;
			rspInfo.ErrorMsg = ToManagedString((sbyte*)((byte*)pRspInfo + 4));
		}
		TALBERIARspUserPasswordUpdateField passwordUpdate = null;
		if (pRspUserPasswordUpdate != null)
		{
			// No fields are read from the native struct; the object only marks that the pointer
			// was non-null.
			passwordUpdate = new TALBERIARspUserPasswordUpdateField();
		}
		xc((dk*)((byte*)spi + 4)).OnRspUserPasswordUpdate(passwordUpdate, rspInfo, nRequestID, bIsLast);
	}
}
