/*
 * Holds the static entry points of Module1, which fall into three groups. The first group is empty
 * receivers for query responses and pushed notices. The second is small initialisers that zero or
 * fill fixed-layout native string and allocator records. The third is runtime plumbing for loading
 * and unloading the module. The load path stores an error text in a GCHandle slot inside a
 * ModuleContext, increments ol inside a finally block and then calls aqw; on failure it undoes the
 * increment and rethrows with the stored text, while OnDomainUnload and OnProcessExit run the exit
 * callbacks and reset startup state. Exit functions are appended by _atexit_helper to a growable
 * table of 4-byte slots whose ends are kept encoded, under a Monitor lock on the object returned
 * by arn.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using std;
using System.Runtime.CompilerServices;
using NativeInterop;

internal partial class Module1 {

	/// <summary>
	/// Every OnRspQry and OnRsp receiver below has an empty body: it returns at once without
	/// reading any pointer, so pRspInfo, nRequestID and bIsLast are ignored. bIsLast is marshalled
	/// as U1, a single-byte boolean.
	/// </summary>
	internal static unsafe void OnRspQryExercise(SpiHandle* spi, ExerciseResponse* pRspQryExercise, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspQryLock(SpiHandle* spi, LockQueryResponse* pRspQryLock, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspQryCombAction(SpiHandle* spi, CombActionResponse* pRspQryCombAction, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspQryPositionCombineDetail(SpiHandle* spi, PositionCombineDetailResponse* pRspQryPositionCombineDetail, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspQryInstrument(SpiHandle* spi, InstrumentResponse* pRspQryInstrument, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspQryCoveredShort(SpiHandle* spi, CoveredShortResponse* pRspQryCoveredShort, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspQryExerciseAssign(SpiHandle* spi, ExerciseAssignResponse* pRspQryExerciseAssign, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspTransfer(SpiHandle* spi, TransferResponse* pRspTransfer, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspQryTransfer(SpiHandle* spi, QryTransferResponse* pRspQryTransfer, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspQueryBankBalance(SpiHandle* spi, BankBalanceResponse* pRspQueryBankBalance, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspQueryBankAccount(SpiHandle* spi, BankAccountResponse* pRspQueryBankAccount, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspMultiCentreFundTransfer(SpiHandle* spi, MultiCentreFundTransferResponse* pRspMultiCentreFundTransfer, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspQueryBillContent(SpiHandle* spi, BillContentResponse* pRspQueryBillContent, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspBillConfirm(SpiHandle* spi, BillConfirmResponse* pRspBillConfirm, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspQryMargin(SpiHandle* spi, MarginResponse* pRspQryMargin, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspQryCommission(SpiHandle* spi, CommissionResponse* pRspQryCommission, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspQryPositionDetail(SpiHandle* spi, PositionDetailResponse* pRspQryPositionDetail, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspQryExchangeRate(SpiHandle* spi, ExchangeRateResponse* pRspQryExchangeRate, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspQrySysConfig(SpiHandle* spi, SysConfigResponse* pRspQrySysConfig, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspQryDepthMarketData(SpiHandle* spi, DepthMarketDataResponse* pRspQryDepthMarketData, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspFundTransfer(SpiHandle* spi, FundTransferResponse* pRspFundTransfer, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspQryFundTrans(SpiHandle* spi, FundTransResponse* pRspQryFundTrans, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspQryClientNotice(SpiHandle* spi, ClientNoticeResponse* pRspQryClientNotice, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspQryOptUnderly(SpiHandle* spi, OptUnderlyResponse* pRspQryOptUnderly, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspQrySecuDepthMarket(SpiHandle* spi, SecuDepthMarketResponse* pRspQrySecuDepthMarket, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspQryHistOrder(SpiHandle* spi, HistOrderResponse* pRspQryHistOrder, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	internal static unsafe void OnRspQryHistTrade(SpiHandle* spi, TradeResponse* pRspQryHistTrade, RspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast) {
	}

	/// <summary>
	/// The OnRtn receivers take only the handle and the pushed record, with no request id or last
	/// flag, and like the query receivers they return without reading either pointer.
	/// </summary>
	internal static unsafe void OnRtnTrade(SpiHandle* spi, TradeResponse* pRtnTrade) {
	}

	internal static unsafe void OnRtnOrder(SpiHandle* spi, HistOrderResponse* pRtnOrder) {
	}

	internal static unsafe void OnRtnExercise(SpiHandle* spi, ExerciseResponse* pRtnExercise) {
	}

	internal static unsafe void OnRtnCombAction(SpiHandle* spi, CombActionResponse* pRtnCombAction) {
	}

	internal static unsafe void OnRtnLock(SpiHandle* spi, LockQueryResponse* pRtnLock) {
	}

	internal static unsafe void OnRtnOrderStatus(SpiHandle* spi, OrderStatusResponse* pRtnOrder) {
	}

	internal static unsafe void OnRtnClientNotice(SpiHandle* spi, ClientNoticeResponse* pRtnClientNotice) {
	}

	/// <summary>
	/// Calls te on the block, then calls delete only when bit 0 of flags is set: flags 1 or 3
	/// delete it, flags 0 or 2 do not. The pointer is returned in both cases, so after a deleting
	/// call the returned value must not be dereferenced.
	/// </summary>
	internal static unsafe void* DisposeNativeBlock(NativeBlock* block, uint flags) {
		te(block);
		if ((flags & 1u) != 0u) {
			delete(block, 24u);
		}
		return block;
	}
	
	/// <summary>
	/// Both 32-bit words at offsets 0 and 4 are zeroed before apj is called, so apj receives a
	/// record whose first eight bytes are zero. apj's int result then overwrites offset 0, while
	/// offset 4 stays zero. InitStdWStringA and InitStdStringPtr repeat these steps with apj, and
	/// the B variants use apk.
	/// </summary>
	internal static unsafe StdStringHandle* InitStdStringA(StdStringHandle* handle) {
		*((int*)handle) = 0;
		*((int*)((long)handle + 4L)) = 0;
		*((int*)handle) = apj((std.StdStringProxy*)handle);
		return handle;
	}
	
	/// <summary>
	/// Same steps as InitStdStringA, but the first word comes from apk, which takes the handle as a
	/// StdStringProxyB.
	/// </summary>
	internal static unsafe StdStringHandleB* InitStdStringB(StdStringHandleB* handle) {
		*((int*)handle) = 0;
		*((int*)((long)handle + 4L)) = 0;
		*((int*)handle) = apk((std.StdStringProxyB*)handle);
		return handle;
	}
	
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe NativeGcHandlePtr* InitGcHandle(NativeGcHandlePtr* handle) {
		// Allocates a GCHandle with a null target and stores the handle value in the first 4 bytes
		// of the record. AllocNativeHandle does the same for a NativeGcHandleSlot, and
		// FreeNativeHandle releases such a handle.
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*((int*)handle) = (int)intPtr.ToPointer();
		return handle;
	}
	
	/// <summary>
	/// The two allocator arguments are not read; only the handle record is written.
	/// </summary>
	internal static unsafe StdWStringHandle* InitStdWStringA(StdWStringHandle* handle, std.StdAllocatorTag* _Parg, std.StdAllocatorA* _Al) {
		*((int*)handle) = 0;
		*((int*)((long)handle + 4L)) = 0;
		*((int*)handle) = apj((std.StdStringProxy*)handle);
		return handle;
	}
	
	/// <summary>
	/// Returns its argument unchanged; ForwardAllocatorW, ForwardAllocatorArg and
	/// ForwardAllocatorArgW do the same for their types.
	/// </summary>
	internal static unsafe std.StdAllocatorA* ForwardAllocator(std.StdAllocatorA* allocator) {
		return allocator;
	}
	
	internal static unsafe MapHead* InitStdWStringB(MapHead* handle, std.StdAllocatorTag* _Parg, std.StdAllocatorB* _Al) {
		*((int*)handle) = 0;
		*((int*)((long)handle + 4L)) = 0;
		*((int*)handle) = apk((std.StdStringProxyB*)handle);
		return handle;
	}
	
	internal static unsafe std.StdAllocatorB* ForwardAllocatorW(std.StdAllocatorB* allocator) {
		return allocator;
	}
	
	internal static unsafe StdStringProxy* InitStdStringPtr(StdStringProxy* proxy, std.StdAllocatorTag* _Parg, std.StdAllocatorA* _Al) {
		*((int*)proxy) = 0;
		*((int*)((long)proxy + 4L)) = 0;
		*((int*)proxy) = apj(proxy);
		return proxy;
	}
	
	internal static unsafe StdStringProxyB* InitStdWStringPtr(StdStringProxyB* proxy, std.StdAllocatorTag* _Parg, std.StdAllocatorB* _Al) {
		*((int*)proxy) = 0;
		*((int*)((long)proxy + 4L)) = 0;
		*((int*)proxy) = apk(proxy);
		return proxy;
	}
	
	/// <summary>
	/// Unlike the Init methods, only offset 0 is rewritten from apj; the word at offset 4 keeps
	/// whatever value it had.
	/// </summary>
	internal static unsafe void ResetStdStringA(StdStringProxy* proxy) {
		*((int*)proxy) = apj(proxy);
	}
	
	internal static unsafe void ResetStdStringB(StdStringProxyB* proxy) {
		*((int*)proxy) = apk(proxy);
	}
	
	internal static unsafe std.StdStringIterCtor* InitStringFromIter(std.StdStringIterCtor* target, AllocatorFlag flag, std.StdAllocatorTag* _Val1, AllocatorFlag* source, std.StdAllocatorA* allocator) {
		// source is dereferenced, so it must point at readable memory. Apart from that, only the
		// target's first two words are written, both set to zero.
		AllocatorFlag flagCopy = *source;
		*((int*)target) = 0;
		*((int*)((long)target + 4L)) = 0;
		return target;
	}
	
	internal static unsafe std.StdWStringIterCtor* InitWStringFromIter(std.StdWStringIterCtor* target, AllocatorFlag flag, std.StdAllocatorTag* _Val1, AllocatorFlag* source, std.StdAllocatorB* allocator) {
		AllocatorFlag flagCopy = *source;
		*((int*)target) = 0;
		*((int*)((long)target + 4L)) = 0;
		return target;
	}
	
	internal static unsafe std.StdAllocatorA* ForwardAllocatorArg(std.StdAllocatorA* _Arg) {
		return _Arg;
	}
	
	/// <summary>
	/// Only the first eight bytes of target are zeroed, and flag and _Val1 are not read.
	/// InitWrapperB, ClearVectorA and ClearVectorB write the same two zero words.
	/// </summary>
	internal static unsafe std.StdStringFillCtor* InitWrapperA(std.StdStringFillCtor* target, AllocatorFlag flag, std.StdAllocatorA* _Val1) {
		*((int*)target) = 0;
		*((int*)((long)target + 4L)) = 0;
		return target;
	}
	
	internal static unsafe std.StdAllocatorB* ForwardAllocatorArgW(std.StdAllocatorB* _Arg) {
		return _Arg;
	}
	
	internal static unsafe std.StdWStringFillCtor* InitWrapperB(std.StdWStringFillCtor* target, AllocatorFlag flag, std.StdAllocatorB* _Val1) {
		*((int*)target) = 0;
		*((int*)((long)target + 4L)) = 0;
		return target;
	}
	
	internal static unsafe std.StdStringEmptyA* ClearVectorA(std.StdStringEmptyA* target) {
		*((int*)target) = 0;
		*((int*)((long)target + 4L)) = 0;
		return target;
	}
	
	internal static unsafe std.StdStringEmptyB* ClearVectorB(std.StdStringEmptyB* target) {
		*((int*)target) = 0;
		*((int*)((long)target + 4L)) = 0;
		return target;
	}
	
	/// <summary>
	/// Returns target without writing to it or reading _Right; AssignFromPtrW, AssignFromRef and
	/// AssignFromRefW behave the same way.
	/// </summary>
	internal static unsafe std.MapEo* AssignFromPtr(std.MapEo* target, std.StdAllocatorA* _Right) {
		return target;
	}
	
	internal static unsafe std.MapEq* AssignFromPtrW(std.MapEq* target, std.StdAllocatorB* _Right) {
		return target;
	}
	
	internal static unsafe StdAllocatorRefA* AssignFromRef(StdAllocatorRefA* target, std.StdAllocatorA* allocator) {
		return target;
	}
	
	internal static unsafe StdAllocatorRefB* AssignFromRefW(StdAllocatorRefB* target, std.StdAllocatorB* allocator) {
		return target;
	}

	/// <summary>
	/// Always throws, carrying both the exception that stopped the load and the one raised while
	/// undoing it, so neither is lost. nestedException is null when the second failure was not an
	/// Exception object.
	/// </summary>
	internal static void ThrowNestedException(Exception innerException, Exception nestedException) {
		throw new NestedExceptionError("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	/// <summary>
	/// Both overloads always throw NativeModuleNestedException; the second keeps the given
	/// exception, which may be null, as the inner exception.
	/// </summary>
	internal static void ThrowModuleLoadException(string errorMessage) {
		throw new NativeModuleNestedException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException) {
		throw new NativeModuleNestedException(errorMessage, innerException);
	}

	internal static void RegisterUnloadHandler(EventHandler handler) {
		UnloadEventSource.Z.axm(handler);
	}
	
	[SecuritySafeCritical]
	internal static unsafe Guid ToGuid(NativeGuid* guid) {
		// Reads the 16-byte record as one 32-bit field, two 16-bit fields at offsets 4 and 6, and
		// eight single bytes at offsets 8 to 15, the same split the Guid constructor takes. The
		// wider fields are read in the machine's byte order.
		return new Guid((uint)(*(int*)guid), *(ushort*)((long)guid + 4L), *(ushort*)((long)guid + 6L), *((byte*)((long)guid + 8)), *((byte*)((long)guid + 9)), *((byte*)((long)guid + 10)), *((byte*)((long)guid + 11)), *((byte*)((long)guid + 12)), *((byte*)((long)guid + 13)), *((byte*)((long)guid + 14)), *((byte*)((long)guid + 15)));
	}

	internal static bool __scrt_is_safe_for_managed_code() {
		int num;
		// Returns true only when __scrt_native_dllmain_reason is 2 or more; the comparison is
		// unsigned, so 0 and 1 give false.
		if (__scrt_native_dllmain_reason > 1u) {
			num = 1;
		} else {
			num = 0;
		}
		return num != 0;
	}
	
	[SecuritySafeCritical]
	internal static unsafe int KeepAliveCookie(void* cookie) {
		// The cookie argument is not read; the method keeps a boxed int.MaxValue alive and always
		// returns 0.
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[SecuritySafeCritical]
	internal static bool ShouldRunNativeExit() {
		int num;
		// && binds tighter than ||. The result is true when aqe() holds and ok is false, or when
		// aqf() holds, ot is false and the startup state is _uninitialized; otherwise it is false.
		if (aqe() && !ok || aqf() && !ot && __scrt_current_native_startup_state == StartupState._uninitialized) {
			num = 1;
		} else {
			num = 0;
		}
		return (byte)num != 0;
	}

	internal static bool GetInitState() {
		return oi;
	}
	
	/// <summary>
	/// These reset methods and the ClearPendingHandle methods each restore one static field to
	/// zero, false or default, with no locking.
	/// </summary>
	internal static void ResetInitializedFlag() {
		initialized = 0;
	}
	
	internal static void ResetExitFlag() {
		exitFlag = 0;
	}
	
	internal static void ResetShutdownFlag() {
		isShutdown = false;
	}
	
	internal static void ClearPendingHandleD() {
		pendingHandleD = default(NativeHandle);
	}
	
	internal static void ClearPendingHandleC() {
		pendingHandleC = default(NativeHandle);
	}
	
	internal static void ClearPendingHandleA() {
		pendingHandleA = default(NativeHandle);
	}
	
	internal static void ClearPendingHandleB() {
		pendingHandleB = default(NativeHandle);
	}
	
	[SecuritySafeCritical]
	internal static unsafe void ReportAppDomainLoadFailure(ModuleContext* context) {
		// The message is stored in the context's GCHandle slot before aqi runs, so the slot must
		// already hold a handle from InitNativeHandle. A later GetNativeErrorMessage on the same
		// context returns this text.
		SetNativeErrorMessage((NativeGcHandleSlot*)context, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		aqi();
	}
	
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void ReportUnloadRegistrationFailure(ModuleContext* context) {
		// Stores the message first, then subscribes OnDomainUnload through RegisterUnloadHandler;
		// if subscribing throws, the slot already holds text matching this step.
		SetNativeErrorMessage((NativeGcHandleSlot*)context, "The C++ module failed to load during registration for the unload events.\n");
		RegisterUnloadHandler(new EventHandler(OnDomainUnload));
	}
	
	[SecurityCritical]
	internal static void RunAppExitCallback() {
		_app_exit_callback();
	}
	
	[SecurityCritical]
	internal static unsafe int OnProcessExit(void* cookie) {
		// Runs _exit_callback and sets ok and ot to false. _cexit runs only while op is true; op
		// is then cleared and the startup state reset to _uninitialized, so a repeat call skips
		// _cexit. The cookie is not read and the result is always 0.
		_exit_callback();
		ok = false;
		if (op) {
			_cexit();
			__scrt_current_native_startup_state = StartupState._uninitialized;
			op = false;
		}
		ot = false;
		return 0;
	}
	
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	[SecurityCritical]
	internal unsafe static void OnDomainUnload(object sender, EventArgs e) {
		// Runs only when initialized is nonzero, and Interlocked.Exchange lets through only a
		// caller that finds exitFlag at 0, so later unload events do nothing until ResetExitFlag.
		// The decrement of ol is taken before RunAppExitCallback, and aqz runs after the callback
		// only if that decrement gave exactly 0; for example, ol at 1 becomes 0 and aqz runs.
		if (initialized != 0 && Interlocked.Exchange(ref exitFlag, 1) == 0) {
			bool flag = Interlocked.Decrement(ref ol) == 0;
			RunAppExitCallback();
			if (flag) {
				aqz();
			}
		}
	}
	
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void HandleRegistrationFailure(ModuleContext* context, Exception innerException) {
		try {
			// Undoes the increment of ol made in RegisterUnloadEvents, using the same steps as
			// OnDomainUnload but without the exitFlag check. Any exception here is rethrown as
			// NestedExceptionError holding both the original and the new exception, which then
			// replaces the caller's own throw.
			bool flag = Interlocked.Decrement(ref ol) == 0;
			RunAppExitCallback();
			if (flag) {
				aqz();
			}
		} catch (Exception nestedException) {
			ThrowNestedException(innerException, nestedException);
		} catch {
			ThrowNestedException(innerException, null);
		}
	}
	
	[SecurityCritical]
	internal static unsafe ModuleContext* InitNativeHandle(ModuleContext* context) {
		AllocNativeHandle((NativeGcHandleSlot*)context);
		return context;
	}
	
	[SecurityCritical]
	internal static unsafe void ReleaseNativeHandle(ModuleContext* context) {
		FreeNativeHandle((NativeGcHandleSlot*)context);
	}
	
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void RegisterUnloadEvents(ModuleContext* context) {
		// flag records whether the Interlocked increment of ol has run, so the catch blocks undo
		// it only in that case.
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try {
			// Setting the text before aqw means the catch blocks read whatever the slot holds at
			// failure time, starting with this message.
			SetNativeErrorMessage((NativeGcHandleSlot*)context, "The C++ module failed to load.\n");
			// The increment sits in the finally of an empty try inside a constrained region,
			// because a thread abort does not interrupt a finally block; ol and flag are therefore
			// updated together or not at all.
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
			} finally {
				Interlocked.Increment(ref ol);
				flag = true;
			}
			aqw(context);
		} catch (Exception ex) {
			// On failure the increment is undone first, then the load is rethrown as
			// NativeModuleNestedException with the slot's current message and the caught
			// exception. The second catch handles thrown objects that are not Exception and passes
			// null as the inner exception.
			if (flag) {
				HandleRegistrationFailure(context, ex);
			}
			ThrowModuleLoadException(GetNativeErrorMessage((NativeGcHandleSlot*)context), ex);
		} catch {
			if (flag) {
				HandleRegistrationFailure(context, null);
			}
			ThrowModuleLoadException(GetNativeErrorMessage((NativeGcHandleSlot*)context), null);
		}
	}
	
	[SecuritySafeCritical]
	internal static unsafe string GetNativeErrorMessage(NativeGcHandleSlot* slot) {
		// The first 4 bytes of the slot hold a GCHandle value. Converting it back and reading
		// Target returns the stored string, or null if no message was set. A slot holding 0 makes
		// the conversion throw InvalidOperationException.
		IntPtr intPtr = new IntPtr(*((int*)slot));
		GCHandle gcHandle = (GCHandle)intPtr;
		return (string)gcHandle.Target;
	}
	
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe NativeGcHandleSlot* SetNativeErrorMessage(NativeGcHandleSlot* slot, string t) {
		IntPtr intPtr = new IntPtr(*((int*)slot));
		GCHandle gcHandle = (GCHandle)intPtr;
		// Replaces the handle's target, so the string stays reachable through the slot until the
		// next set or FreeNativeHandle.
		gcHandle.Target = t;
		return slot;
	}
	
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeNativeHandle(NativeGcHandleSlot* slot) {
		IntPtr intPtr = new IntPtr(*((int*)slot));
		GCHandle gcHandle = (GCHandle)intPtr;
		// After Free the slot is set to 0, so a later read through this slot throws instead of
		// using the freed handle.
		gcHandle.Free();
		*((int*)slot) = 0;
	}
	
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe NativeGcHandleSlot* AllocNativeHandle(NativeGcHandleSlot* slot) {
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*((int*)slot) = (int)intPtr.ToPointer();
		return slot;
	}
	
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal static unsafe void __ehvec_dtor(void* ptr, uint size, int count, delegate*<void*, void> destructor) {
		// Converts count to uint and calls the overload that takes an unsigned count, passing the
		// other arguments unchanged.
		__ehvec_dtor(ptr, size, (uint)count, destructor);
	}
	
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe ValueType GetTlsValue() {
		// When tlsValue is non-null, it is converted back and returned boxed as a GCHandle, not as
		// the handle's target; otherwise null is returned.
		if (tlsValue != null) {
			IntPtr intPtr = new IntPtr(tlsValue);
			return (ValueType)GCHandle.FromIntPtr(intPtr);
		}
		return null;
	}
	
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void SetTlsValue(object value) {
		// tlsValue is cleared before arm receives the new value.
		tlsValue = null;
		arm(value);
	}
	
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static bool HasTlsValue() {
		int num;
		// True when arn() gives a non-null object, which is also the object that EnterTlsLock and
		// ExitTlsLock lock on.
		if (arn() == null) {
			num = 0;
		} else {
			num = 1;
		}
		return (byte)num != 0;
	}
	
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void IncrementRefCount() {
		// With no lock object present, a fresh one is installed and refCount restarts at 0, so the
		// increment below leaves it at 1; later calls only add 1.
		if (!HasTlsValue()) {
			SetTlsValue(new object());
			refCount = 0;
		}
		refCount++;
	}
	
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void DecrementRefCount() {
		// aro runs only when the decrement gives exactly 0, for example going from 1 to 0.
		refCount--;
		if (refCount == 0) {
			aro();
		}
	}
	
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void EnterTlsLock() {
		// Monitor.Enter throws ArgumentNullException if arn() returns null, which is why the Try
		// methods below check HasTlsValue first.
		Monitor.Enter(arn());
	}
	
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ExitTlsLock() {
		Monitor.Exit(arn());
	}
	
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static bool TryEnterTlsLock() {
		bool flag = false;
		// Returns false without locking when no lock object exists; a true result must be paired
		// with TryExitTlsLock.
		if (HasTlsValue()) {
			EnterTlsLock();
			flag = true;
		}
		return flag;
	}
	
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static bool TryExitTlsLock() {
		bool flag = false;
		if (HasTlsValue()) {
			ExitTlsLock();
			flag = true;
		}
		return flag;
	}
	
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static bool TryIncrementRefCount() {
		// Increments first, then reports whether arn() now returns a lock object. _initatexit_m
		// and _initatexit_app_domain allocate their tables only when this is true.
		IncrementRefCount();
		return HasTlsValue();
	}
	
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ReleaseRefCount() {
		DecrementRefCount();
	}
	
	[SecurityCritical]
	internal unsafe static int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e) {
		// Returns 0 after storing func, and -1 when func is null, when no lock object exists, or
		// when memory runs out. The begin and end pointers are decoded only while the lock is
		// held.
		bool lockTaken = true;
		int result = -1;
		if (func != null) {
			if (TryEnterTlsLock() == lockTaken) {
				try {
					delegate*<void>* ptr = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
					delegate*<void>* ptr2 = (delegate*<void>*)DecodePointer(*__ponexitend_e);
					// offset is the used size in bytes, and offset >> 2 is the number of 4-byte
					// entries; the table grows when that count exceeds capacity minus one. With
					// capacity 32 and 31 entries, 31 < 31 fails and the entry fits; with 32
					// entries, 31 < 32 holds and the table grows.
					int offset = (int)((long)ptr2 - (long)ptr);
					if (*__pexit_list_size - 1u < ((uint)offset >> 2)) {
						try {
							// Doubles the byte size but adds at most 2048 bytes: 128 bytes become
							// 256, while 4096 become 6144. The realloc may move the block, so end
							// is rebuilt as the new base plus offset.
							uint num2 = *__pexit_list_size << 2;
							uint num3;
							if (num2 < 2048U) {
								num3 = num2;
							} else {
								num3 = 2048U;
							}
							IntPtr intPtr = new IntPtr((int)(num2 + num3));
							IntPtr hglobal = new IntPtr((void*)ptr);
							IntPtr intPtr2 = Marshal.ReAllocHGlobal(hglobal, intPtr);
							IntPtr opaque = intPtr2;
							ptr2 = (delegate*<void>*)((long)opaque.ToPointer() + (long)offset);
							ptr = (delegate*<void>*)opaque.ToPointer();
							// The capacity in entries grows by the same rule, by at most 512
							// entries of 4 bytes, matching the 2048-byte cap: 32 becomes 64, and
							// 1024 becomes 1536.
							uint num4 = *__pexit_list_size;
							uint num5;
							if (512U < num4) {
								num5 = 512U;
							} else {
								num5 = num4;
							}
							*__pexit_list_size = num4 + num5;
						} catch (OutOfMemoryException) {
							// If the larger request runs out of memory, a second attempt grows by
							// only 16 bytes, four entries. If that also fails, the outer catch
							// leaves the stored pointers unchanged and -1 is returned.
							IntPtr intPtr2 = new IntPtr((int)(*__pexit_list_size * 4U + 16U));
							IntPtr hglobal = new IntPtr((void*)ptr);
							IntPtr value = Marshal.ReAllocHGlobal(hglobal, intPtr2);
							IntPtr intPtr3 = value;
							ptr2 = (delegate*<void>*)((long)intPtr3.ToPointer() - (long)ptr + (long)ptr2);
							ptr = (delegate*<void>*)intPtr3.ToPointer();
							*__pexit_list_size += 4U;
						}
					}
					*(int*)ptr2 = (int)func;
					// func has just been written at the old end; end moves forward 4 bytes, and
					// both pointers are encoded again before being stored, so they refer to the
					// possibly moved block.
					ptr2 = (delegate*<void>*)((long)ptr2 + 4L);
					result = 0;
					*__ponexitbegin_e = (delegate*<void>*)EncodePointer(ptr);
					*__ponexitend_e = (delegate*<void>*)EncodePointer(ptr2);
				} catch (OutOfMemoryException) {
				} finally {
					// The lock is released in finally on every path, including out-of-memory.
					TryExitTlsLock();
				}
			}
		}
		return result;
	}
	
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m() {
		bool lockTaken = true;
		int result = 0;
		// Allocates 128 bytes, room for 32 entries of 4 bytes, and sets begin and end to the same
		// encoded pointer so the list starts empty. Returns 1 on success and 0 when no lock object
		// is available.
		if (TryIncrementRefCount() == lockTaken) {
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			pg = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			pm = pg;
			pi = 32U;
			result = 1;
		}
		return result;
	}
	
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain() {
		bool lockTaken = true;
		// Same setup for the app-domain list, but the result is 1 even when nothing is allocated.
		if (TryIncrementRefCount() == lockTaken) {
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32U;
		}
		return 1;
	}
	
	[DebuggerStepThrough]
	internal static ModuleHandle GetCurrentModuleHandle() {
		// The handle is for the module that defines CrtModuleMarker, so tokens given to
		// ResolveFunctionPointer are resolved against that module's metadata.
		return typeof(CrtModuleMarker).Module.ModuleHandle;
	}
	
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken) {
		ModuleHandle moduleHandle = GetCurrentModuleHandle();
		// The pointer value is cast to an int and used as a method metadata token, and the
		// resolved method's native entry point is returned as a function pointer. A value that is
		// not a valid method token in this module makes ResolveMethodHandle throw.
		RuntimeMethodHandle other = moduleHandle.ResolveMethodHandle((int)methodToken);
		IntPtr intPtr = other.GetFunctionPointer();
		return (delegate*<void*>)intPtr.ToPointer();
	}
}
