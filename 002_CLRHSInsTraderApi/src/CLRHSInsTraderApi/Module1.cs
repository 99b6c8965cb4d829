/*
 * Turns native trader-response callbacks into managed objects and passes them on. Each static
 * method receives raw pointers from native code: the native callback object c, a response record,
 * an error record, a request ID and a one-byte last-response flag. It first builds a
 * TALBERIAInsRspInfoField from the error record. It then builds a typed managed record from the
 * payload by reading values at fixed byte offsets. Either object stays null when its pointer is
 * null. Finally it takes the pointer-sized slot just past the start of c, passes it to yj, and
 * calls the matching On... method with the request ID and flag unchanged. No managed state is
 * shared between the methods, and none of them keeps a pointer after it returns.
 */
using System;
using System.Runtime.InteropServices;

namespace CLRHSInsTraderApi
{
    internal partial class Module1
    {
        // 查询行情应答
        /// <summary>
        /// 当客户端接收到查询行情应答时
        /// 准备将参数往C#的API类型转换
        /// </summary>
        /// <param name="pRspQrySecuDepthMarket">经过Api转化的行情信息</param>
        /// <param name="pRspInfo">错误信息</param>
        /// <param name="nRequestID">请求ID</param>
        /// <param name="bIsLast">是否最后应答</param>
        internal unsafe static void NativeOnRspQrySecuDepthMarket(CCLRHSInsTraderSpi_impl* c,CHSInsRspQrySecuDepthMarketField* pRspQrySecuDepthMarket, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            //错误信息
            TALBERIAInsRspInfoField RspInfo = null;
            // A null error pointer leaves RspInfo null, and the handler receives null. Handlers
            // must therefore null-check before reading ErrorID or ErrorMsg.
            if (pRspInfo != null)
            {
                RspInfo = new TALBERIAInsRspInfoField();
                // ErrorID is the first 4 bytes of the native error record, read as a plain int.
                RspInfo.ErrorID = *(int*)(pRspInfo); ;
                // Adding 1 to an int* moves forward by sizeof(int), which is 4 bytes. The message
                // is therefore read from byte offset 4, right after ErrorID. If the native ID
                // width or padding changed, both this line and the ErrorID read would have to
                // change together.
                RspInfo.ErrorMsg = CCLRTools.PtrCharToString((System.SByte*)((int*)pRspInfo + 1));
            }
            //行情
            TALBERIAInsRspQrySecuDepthMarketField RspQrySecuDepthMarket = null;
            // The payload pointer can be null even when there is no error, for example when a
            // query matches nothing. The callback is still made, with a null record.
            if (pRspQrySecuDepthMarket != null)
            {
                RspQrySecuDepthMarket = new TALBERIAInsRspQrySecuDepthMarketField();

                // Every field is read the same way. The struct pointer is cast to a byte pointer,
                // a fixed byte offset is added, and the bytes there are either decoded as a string
                // or dereferenced as double, int or sbyte. These offsets must match the native
                // struct byte for byte, because one shifted field moves every field after it.
                // UnderlyingInstrID starts at 5, so ExchangeID owns bytes 0 to 4.
                RspQrySecuDepthMarket.ExchangeID = CCLRTools.PtrCharToString(((SByte*)pRspQrySecuDepthMarket + 0));//交易所代码
                // UnderlyingName starts at 86, so this string owns bytes 5 to 85, which is 81
                // bytes.
                RspQrySecuDepthMarket.UnderlyingInstrID = CCLRTools.PtrCharToString(((SByte*)pRspQrySecuDepthMarket + 5));//合约在交易所的代码
                // The next read is at 216, so the name can span up to 130 bytes. 216 is 27 × 8, so
                // the double block that follows starts on an 8-byte boundary; any bytes in between
                // are simply not read.
                RspQrySecuDepthMarket.UnderlyingName = CCLRTools.PtrCharToString(((SByte*)pRspQrySecuDepthMarket + 86));//合约名称
                // From here to the end the record is a run of doubles, each 8 bytes after the
                // previous one: 216, 224, 232 and so on up to 424.
                RspQrySecuDepthMarket.LastPrice = *((double*)((SByte*)pRspQrySecuDepthMarket + 216));//最新价
                RspQrySecuDepthMarket.UnderlyingPreClosePrice = *((double*)((SByte*)pRspQrySecuDepthMarket + 224));//昨收盘价
                RspQrySecuDepthMarket.OpenPrice = *((double*)((SByte*)pRspQrySecuDepthMarket + 232));//今开盘
                RspQrySecuDepthMarket.HighestPrice = *((double*)((SByte*)pRspQrySecuDepthMarket + 240));//最高价
                RspQrySecuDepthMarket.LowestPrice = *((double*)((SByte*)pRspQrySecuDepthMarket + 248));//最低价
                // Volumes in this record are read as doubles, not integers, so the managed fields
                // receive the raw floating value.
                RspQrySecuDepthMarket.TradeVolume = *((double*)((SByte*)pRspQrySecuDepthMarket + 256));//成交数量
                RspQrySecuDepthMarket.TradeBalance = *((double*)((SByte*)pRspQrySecuDepthMarket + 264));//成交金额
                // The five book levels each take 32 bytes, laid out as bid price, bid volume, ask
                // price and ask volume. Level n starts at 272 + 32 × (n − 1), so level 1 starts at
                // 272.
                RspQrySecuDepthMarket.BidPrice1 = *((double*)((SByte*)pRspQrySecuDepthMarket + 272));//申买价1
                RspQrySecuDepthMarket.BidVolume1 = *((double*)((SByte*)pRspQrySecuDepthMarket + 280));//申买量1
                RspQrySecuDepthMarket.AskPrice1 = *((double*)((SByte*)pRspQrySecuDepthMarket + 288));//申卖价1
                RspQrySecuDepthMarket.AskVolume1 = *((double*)((SByte*)pRspQrySecuDepthMarket + 296));//申卖量1
                RspQrySecuDepthMarket.BidPrice2 = *((double*)((SByte*)pRspQrySecuDepthMarket + 304));//申买价2
                RspQrySecuDepthMarket.BidVolume2 = *((double*)((SByte*)pRspQrySecuDepthMarket + 312));//申买量2
                RspQrySecuDepthMarket.AskPrice2 = *((double*)((SByte*)pRspQrySecuDepthMarket + 320));//申卖价2
                RspQrySecuDepthMarket.AskVolume2 = *((double*)((SByte*)pRspQrySecuDepthMarket + 328));//申卖量2
                // Level 3 starts at 272 + 32 × 2 = 336, which matches this offset.
                RspQrySecuDepthMarket.BidPrice3 = *((double*)((SByte*)pRspQrySecuDepthMarket + 336));//申买价3
                RspQrySecuDepthMarket.BidVolume3 = *((double*)((SByte*)pRspQrySecuDepthMarket + 344));//申买量3
                RspQrySecuDepthMarket.AskPrice3 = *((double*)((SByte*)pRspQrySecuDepthMarket + 352));//申卖价3
                RspQrySecuDepthMarket.AskVolume3 = *((double*)((SByte*)pRspQrySecuDepthMarket + 360));//申卖量3
                RspQrySecuDepthMarket.BidPrice4 = *((double*)((SByte*)pRspQrySecuDepthMarket + 368));//申买价4
                RspQrySecuDepthMarket.BidVolume4 = *((double*)((SByte*)pRspQrySecuDepthMarket + 376));//申买量4
                RspQrySecuDepthMarket.AskPrice4 = *((double*)((SByte*)pRspQrySecuDepthMarket + 384));//申卖价4
                RspQrySecuDepthMarket.AskVolume4 = *((double*)((SByte*)pRspQrySecuDepthMarket + 392));//申卖量4
                // Level 5 starts at 272 + 32 × 4 = 400, which matches this offset.
                RspQrySecuDepthMarket.BidPrice5 = *((double*)((SByte*)pRspQrySecuDepthMarket + 400));//申买价5
                RspQrySecuDepthMarket.BidVolume5 = *((double*)((SByte*)pRspQrySecuDepthMarket + 408));//申买量5
                RspQrySecuDepthMarket.AskPrice5 = *((double*)((SByte*)pRspQrySecuDepthMarket + 416));//申卖价5
                // The last value read covers bytes 424 to 431. Nothing beyond that is read from
                // the native record.
                RspQrySecuDepthMarket.AskVolume5 = *((double*)((SByte*)pRspQrySecuDepthMarket + 424));//申卖量5
            }
            // IntPtr* + 1 moves forward by IntPtr.Size, which is 4 or 8 bytes depending on process
            // bitness. The slot there is cast to hd* and given to yj. The handler method is called
            // once, after both conversions, and receives nRequestID and bIsLast as passed in.
            yj((hd*)((System.IntPtr*)c + 1))
                .OnRspQrySecuDepthMarket(RspQrySecuDepthMarket, RspInfo, nRequestID, bIsLast);
        }

        //组合持仓操作查询应答
        /// <summary>
        /// 当客户端接收到组合持仓操作查询应答时
        /// 准备将参数往C#的API类型转换
        /// </summary>
        /// <param name="pRspQryCombActionInstrument">组合持仓操作查询</param>
        /// <param name="pRspInfo">错误信息</param>
        /// <param name="nRequestID">请求ID</param>
        /// <param name="bIsLast">是否最后应答</param>
        internal unsafe static void NativeOnRspQryCombActionInstrument(CCLRHSInsTraderSpi_impl* c, CHSInsRspQryCombActionInstrumentField* pRspQryCombActionInstrument, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            //错误信息
            TALBERIAInsRspInfoField RspInfo = null;
            // This uses the same error-record layout as every other method here: an int at offset
            // 0 and the message from offset 4.
            if (pRspInfo != null)
            {
                RspInfo = new TALBERIAInsRspInfoField();
                RspInfo.ErrorID = *(int*)(pRspInfo); ;
                RspInfo.ErrorMsg = CCLRTools.PtrCharToString((System.SByte*)((int*)pRspInfo + 1));
            }
            //组合持仓操作查询
            TALBERIAInsRspQryCombActionInstrumentField RspQryCombActionInstrument = null;
            // A null payload still reaches the handler, alongside whatever RspInfo was built.
            if (pRspQryCombActionInstrument != null)
            {
                RspQryCombActionInstrument = new TALBERIAInsRspQryCombActionInstrumentField();

                // ExchangeID starts at 19, so AccountID owns bytes 0 to 18, which is 19 bytes.
                RspQryCombActionInstrument.AccountID = CCLRTools.PtrCharToString(((SByte*)pRspQryCombActionInstrument + 0));//资金账号
                // ExchangeID is 5 bytes here (19 to 23), the same width as in the market-data
                // record. InstrumentID follows at 24.
                RspQryCombActionInstrument.ExchangeID = CCLRTools.PtrCharToString(((SByte*)pRspQryCombActionInstrument + 19));//交易所代码
                RspQryCombActionInstrument.InstrumentID = CCLRTools.PtrCharToString(((SByte*)pRspQryCombActionInstrument + 24));//代码
                // InstrumentID spans 24 to 104. Direction is the single signed byte at 105, and
                // its raw code is stored with no mapping to an enum.
                RspQryCombActionInstrument.Direction = *((System.SByte*)((SByte*)pRspQryCombActionInstrument + 105));//成交方向
                // SecondDirection sits in the byte right after Direction, at 106, and is also
                // stored as a raw code.
                RspQryCombActionInstrument.SecondDirection = *((System.SByte*)((SByte*)pRspQryCombActionInstrument + 106));//期权方向
                // The string starts at 107. The first double is at 120 (15 × 8), so the strategy
                // ID can occupy at most bytes 107 to 119.
                RspQryCombActionInstrument.CombStrategyID = CCLRTools.PtrCharToString(((SByte*)pRspQryCombActionInstrument + 107));//组合策略ID
                RspQryCombActionInstrument.CombMarginCoeff = *((double*)((SByte*)pRspQryCombActionInstrument + 120));//组合保证金系数
                // PriorityLevel is read as a double at 128, 8 bytes after CombMarginCoeff.
                RspQryCombActionInstrument.PriorityLevel = *((double*)((SByte*)pRspQryCombActionInstrument + 128));//优先级
            }
            // The handler gets both the converted record and RspInfo, so it can tell an error with
            // no data from data with no error.
            yj((hd*)((System.IntPtr*)c + 1))
                .OnRspQryCombActionInstrument(RspQryCombActionInstrument, RspInfo, nRequestID, bIsLast);
        }

        //资金转账应答
        /// <summary>
        /// 当客户端接收到资金转账应答时
        /// 准备将参数往C#的API类型转换
        /// </summary>
        /// <param name="pRspTransfer">资金内转</param>
        /// <param name="pRspInfo">错误信息</param>
        /// <param name="nRequestID">请求ID</param>
        /// <param name="bIsLast">是否最后应答</param>
        internal unsafe static void NativeOnRspTransfer(CCLRHSInsTraderSpi_impl* c, CHSInsRspTransferField* pRspTransfer, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            //错误信息
            TALBERIAInsRspInfoField RspInfo = null;
            // If the error pointer is null, RspInfo stays null for the handler call below.
            if (pRspInfo != null)
            {
                RspInfo = new TALBERIAInsRspInfoField();
                RspInfo.ErrorID = *(int*)(pRspInfo); ;
                RspInfo.ErrorMsg = CCLRTools.PtrCharToString((System.SByte*)((int*)pRspInfo + 1));
            }
            //资金内转
            TALBERIAInsRspTransferField RspTransfer = null;
            // A null transfer pointer leaves RspTransfer null, and the handler must accept that.
            if (pRspTransfer != null)
            {
                RspTransfer = new TALBERIAInsRspTransferField();

                RspTransfer.AccountID = CCLRTools.PtrCharToString(((SByte*)pRspTransfer + 0));//资金账户
                // The serial number is an Int32 at offset 20, a multiple of 4. Byte 19, just past
                // the AccountID range seen in the other records, is not read.
                RspTransfer.TransferSerialID = *((System.Int32*)((SByte*)pRspTransfer + 20));//内转业务流水
                // BankID runs from 24 up to 31, since TransferType follows at 32.
                RspTransfer.BankID = CCLRTools.PtrCharToString(((SByte*)pRspTransfer + 24));//银行代码
                // TransferType is one signed byte at 32. Bytes 33 to 39 are skipped so that
                // OccurBalance starts on the 8-byte boundary at 40.
                RspTransfer.TransferType = *((System.SByte*)((SByte*)pRspTransfer + 32));//转账类型
                RspTransfer.OccurBalance = *((double*)((SByte*)pRspTransfer + 40));//发生额
                // CurrencyID is the byte right after the 8-byte amount (40 + 8 = 48).
                // TransferOccasion follows at 49 and is the last field read.
                RspTransfer.CurrencyID = *((System.SByte*)((SByte*)pRspTransfer + 48));//币种
                RspTransfer.TransferOccasion = CCLRTools.PtrCharToString(((SByte*)pRspTransfer + 49));//转账场合
            }
            // This is the only point where the converted transfer reaches managed code. No copy of
            // it is kept in this class.
            yj((hd*)((System.IntPtr*)c + 1))
                .OnRspTransfer(RspTransfer, RspInfo, nRequestID, bIsLast);
        }

        //查询转账应答
        /// <summary>
        /// 当客户端接收到查询转账应答时
        /// 准备将参数往C#的API类型转换
        /// </summary>
        /// <param name="pRspQryTransfer">查询转账</param>
        /// <param name="pRspInfo">错误信息</param>
        /// <param name="nRequestID">请求ID</param>
        /// <param name="bIsLast">是否最后应答</param>
        internal unsafe static void NativeOnRspQryTransfer(CCLRHSInsTraderSpi_impl* c, CHSInsTransferField* pRspQryTransfer, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            //错误信息
            TALBERIAInsRspInfoField RspInfo = null;
            // The error block is converted the same way as for the transfer response above it.
            if (pRspInfo != null)
            {
                RspInfo = new TALBERIAInsRspInfoField();
                RspInfo.ErrorID = *(int*)(pRspInfo); ;
                RspInfo.ErrorMsg = CCLRTools.PtrCharToString((System.SByte*)((int*)pRspInfo + 1));
            }
            //查询转账
            TALBERIAInsTransferField RspQryTransfer = null;
            // This record shares its first three fields and their offsets (0, 20, 24) with the
            // transfer response, but the layout differs after BankID.
            if (pRspQryTransfer != null)
            {
                RspQryTransfer = new TALBERIAInsTransferField();

                RspQryTransfer.AccountID = CCLRTools.PtrCharToString(((SByte*)pRspQryTransfer + 0));//资金账户
                RspQryTransfer.TransferSerialID = *((System.Int32*)((SByte*)pRspQryTransfer + 20));//内转业务流水
                RspQryTransfer.BankID = CCLRTools.PtrCharToString(((SByte*)pRspQryTransfer + 24));//银行代码
                // BankName starts at 32 and BusinessName at 96, so BankName owns 64 bytes.
                RspQryTransfer.BankName = CCLRTools.PtrCharToString(((SByte*)pRspQryTransfer + 32));//银行名称
                RspQryTransfer.BusinessName = CCLRTools.PtrCharToString(((SByte*)pRspQryTransfer + 96));//业务名称
                // BusinessName spans 96 to 167. OccurBalance starts at 168 (21 × 8) and
                // PostBalance at 176.
                RspQryTransfer.OccurBalance = *((double*)((SByte*)pRspQryTransfer + 168));//发生金额
                RspQryTransfer.PostBalance = *((double*)((SByte*)pRspQryTransfer + 176));//资金余额
                // TransferTime is an Int32 at 184, right after the 8-byte PostBalance (176 + 8).
                // Its value is passed through unconverted.
                RspQryTransfer.TransferTime = *((System.Int32*)((SByte*)pRspQryTransfer + 184));//发生时间
                // TransferStatus and TransferSource are consecutive single bytes at 188 and 189.
                RspQryTransfer.TransferStatus = *((System.SByte*)((SByte*)pRspQryTransfer + 188));//转账状态
                RspQryTransfer.TransferSource = *((System.SByte*)((SByte*)pRspQryTransfer + 189));//转账来源
                // Remarks run from 190 up to 445, which is 256 bytes, because CurrencyID sits at
                // 446.
                RspQryTransfer.Remarks = CCLRTools.PtrCharToString(((SByte*)pRspQryTransfer + 190));//备注
                // CurrencyID is at 446. Byte 447 is skipped so the next Int32 starts on the 4-byte
                // boundary at 448.
                RspQryTransfer.CurrencyID = *((System.SByte*)((SByte*)pRspQryTransfer + 446));//币种
                // Both this value and TradingDay at 452 are raw Int32 values. No date or time
                // parsing happens here.
                RspQryTransfer.OrderSourceDate = *((System.Int32*)((SByte*)pRspQryTransfer + 448));//委托时间
                RspQryTransfer.TradingDay = *((System.Int32*)((SByte*)pRspQryTransfer + 452));//委托交易日
                // TransferOccasion at 456 is the last field read from this record.
                RspQryTransfer.TransferOccasion = CCLRTools.PtrCharToString(((SByte*)pRspQryTransfer + 456));//转账场合
            }
            // The handler receives the record, RspInfo, the request ID and the last flag
            // unchanged.
            yj((hd*)((System.IntPtr*)c + 1))
                .OnRspQryTransfer(RspQryTransfer, RspInfo, nRequestID, bIsLast);
        }

        //交易所资金查询应答
        /// <summary>
        /// 当客户端接收到交易所资金查询应答时
        /// 准备将参数往C#的API类型转换
        /// </summary>
        /// <param name="pRspQueryBankBalance">交易所资金查询</param>
        /// <param name="pRspInfo">错误信息</param>
        /// <param name="nRequestID">请求ID</param>
        /// <param name="bIsLast">是否最后应答</param>
        internal unsafe static void NativeOnRspQueryBankBalance(CCLRHSInsTraderSpi_impl* c, CHSInsRspQueryBankBalanceField* pRspQueryBankBalance, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            //错误信息
            TALBERIAInsRspInfoField RspInfo = null;
            // A missing error record leaves RspInfo null, exactly as in the other handlers.
            if (pRspInfo != null)
            {
                RspInfo = new TALBERIAInsRspInfoField();
                RspInfo.ErrorID = *(int*)(pRspInfo); ;
                RspInfo.ErrorMsg = CCLRTools.PtrCharToString((System.SByte*)((int*)pRspInfo + 1));
            }
            //交易所资金查询
            TALBERIAInsRspQueryBankBalanceField RspQueryBankBalance = null;
            // Only two values are read from this record, even though it is passed in full.
            if (pRspQueryBankBalance != null)
            {
                RspQueryBankBalance = new TALBERIAInsRspQueryBankBalanceField();

                // AccountID is read from offset 0 as a string.
                RspQueryBankBalance.AccountID = CCLRTools.PtrCharToString(((SByte*)pRspQueryBankBalance + 0));//资金账户
                // The Int32 at offset 20 follows the same convention as the transfer records.
                RspQueryBankBalance.TransferSerialID = *((System.Int32*)((SByte*)pRspQueryBankBalance + 20));//内转业务流水
            }
            // The handler gets only AccountID and TransferSerialID from this record; nothing else
            // is converted.
            yj((hd*)((System.IntPtr*)c + 1))
                .OnRspQueryBankBalance(RspQueryBankBalance, RspInfo, nRequestID, bIsLast);
        }

        //查询资金账户绑定的银行账户应答
        /// <summary>
        /// 当客户端接收到查询资金账户绑定的银行账户应答时
        /// 准备将参数往C#的API类型转换
        /// </summary>
        /// <param name="pRspQueryBankAccount">查询资金账户绑定的银行账户</param>
        /// <param name="pRspInfo">错误信息</param>
        /// <param name="nRequestID">请求ID</param>
        /// <param name="bIsLast">是否最后应答</param>
        internal unsafe static void NativeOnRspQueryBankAccount(CCLRHSInsTraderSpi_impl* c, CHSInsRspQueryBankAccountField* pRspQueryBankAccount, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            //错误信息
            TALBERIAInsRspInfoField RspInfo = null;
            // The error conversion does not depend on the payload, so either object can be null
            // independently.
            if (pRspInfo != null)
            {
                RspInfo = new TALBERIAInsRspInfoField();
                RspInfo.ErrorID = *(int*)(pRspInfo); ;
                RspInfo.ErrorMsg = CCLRTools.PtrCharToString((System.SByte*)((int*)pRspInfo + 1));
            }
            //查询资金账户绑定的银行账户
            TALBERIAInsRspQueryBankAccountField RspQueryBankAccount = null;
            // A null pointer skips every offset read and gives the handler null.
            if (pRspQueryBankAccount != null)
            {
                RspQueryBankAccount = new TALBERIAInsRspQueryBankAccountField();

                RspQueryBankAccount.AccountID = CCLRTools.PtrCharToString(((SByte*)pRspQueryBankAccount + 0));//资金账户
                // BankAccountID starts at 19 and BankID at 51, so the account string owns 32
                // bytes.
                RspQueryBankAccount.BankAccountID = CCLRTools.PtrCharToString(((SByte*)pRspQueryBankAccount + 19));//银行帐号
                // BankID spans 51 to 58, which is 8 bytes, and BankName starts at 59.
                RspQueryBankAccount.BankID = CCLRTools.PtrCharToString(((SByte*)pRspQueryBankAccount + 51));//银行代码
                // BankName spans 59 to 122, which is 64 bytes. CurrencyID is the byte right after
                // it, at 123.
                RspQueryBankAccount.BankName = CCLRTools.PtrCharToString(((SByte*)pRspQueryBankAccount + 59));//银行名称
                RspQueryBankAccount.CurrencyID = *((System.SByte*)((SByte*)pRspQueryBankAccount + 123));//币种
            }
            // The bank-account record is forwarded as converted, with no checks on its content.
            yj((hd*)((System.IntPtr*)c + 1))
                .OnRspQueryBankAccount(RspQueryBankAccount, RspInfo, nRequestID, bIsLast);
        }

        //资金调拨应答
        /// <summary>
        /// 当客户端接收到资金调拨应答时
        /// 准备将参数往C#的API类型转换
        /// </summary>
        /// <param name="pRspFundTrans">资金调拨</param>
        /// <param name="pRspInfo">错误信息</param>
        /// <param name="nRequestID">请求ID</param>
        /// <param name="bIsLast">是否最后应答</param>
        internal unsafe static void NativeOnRspFundTrans(CCLRHSInsTraderSpi_impl* c, CHSInsRspFundTransField* pRspFundTrans, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            //错误信息
            TALBERIAInsRspInfoField RspInfo = null;
            // The error record is decoded the same way even when the payload is null.
            if (pRspInfo != null)
            {
                RspInfo = new TALBERIAInsRspInfoField();
                RspInfo.ErrorID = *(int*)(pRspInfo); ;
                RspInfo.ErrorMsg = CCLRTools.PtrCharToString((System.SByte*)((int*)pRspInfo + 1));
            }
            //资金调拨
            TALBERIAInsRspFundTransField RspFundTrans = null;

            // A null fund-transfer pointer leaves RspFundTrans null.
            if (pRspFundTrans != null)
            {
                RspFundTrans = new TALBERIAInsRspFundTransField();

                // This record has a single value. The int is read directly from offset 0, with no
                // offset added.
                RspFundTrans.FundTransSerialID = *((int*)((SByte*)pRspFundTrans)); ;//资金调拨流水
            }
            // The handler gets the serial number wrapped in the managed record, or null.
            yj((hd*)((System.IntPtr*)c + 1))
                .OnRspFundTrans(RspFundTrans, RspInfo, nRequestID, bIsLast);
        }

        //资金流水查询应答
        /// <summary>
        /// 当客户端接收到资金流水查询应答时
        /// 准备将参数往C#的API类型转换
        /// </summary>
        /// <param name="pRspQryFundFlow">资金流水查询</param>
        /// <param name="pRspInfo">错误信息</param>
        /// <param name="nRequestID">请求ID</param>
        /// <param name="bIsLast">是否最后应答</param>
        internal unsafe static void NativeOnRspQryFundFlow(CCLRHSInsTraderSpi_impl* c, CHSInsRspQryFundFlowField* pRspQryFundFlow, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            //错误信息
            TALBERIAInsRspInfoField RspInfo = null;
            // A null pRspInfo leaves RspInfo null for the handler.
            if (pRspInfo != null)
            {
                RspInfo = new TALBERIAInsRspInfoField();
                RspInfo.ErrorID = *(int*)(pRspInfo); ;
                RspInfo.ErrorMsg = CCLRTools.PtrCharToString((System.SByte*)((int*)pRspInfo + 1));
            }
            //资金流水查询
            TALBERIAInsRspQryFundFlowField RspQryFundFlow = null;
            // The payload is only read when its pointer is non-null.
            if (pRspQryFundFlow != null)
            {
                RspQryFundFlow = new TALBERIAInsRspQryFundFlowField();

                RspQryFundFlow.AccountID = CCLRTools.PtrCharToString(((SByte*)pRspQryFundFlow + 0));//资金账户
                // Four Int32 fields follow AccountID back to back, at 20, 24, 28 and 32. CurrDate
                // and CurrTime are copied as raw integers.
                RspQryFundFlow.FundSerialID = *((System.Int32*)((SByte*)pRspQryFundFlow + 20));//资金流水
                RspQryFundFlow.TradingDay = *((System.Int32*)((SByte*)pRspQryFundFlow + 24));//交易日
                RspQryFundFlow.CurrDate = *((System.Int32*)((SByte*)pRspQryFundFlow + 28));//实际日期
                RspQryFundFlow.CurrTime = *((System.Int32*)((SByte*)pRspQryFundFlow + 32));//实际时间
                // BusinessName spans 36 to 103, which is 68 bytes. OccurBalance starts at the
                // 8-aligned offset 104.
                RspQryFundFlow.BusinessName = CCLRTools.PtrCharToString(((SByte*)pRspQryFundFlow + 36));//业务名称
                RspQryFundFlow.OccurBalance = *((double*)((SByte*)pRspQryFundFlow + 104));//发生额
                // PostBalance is at 112, 8 bytes after OccurBalance. CurrencyID follows as one
                // byte at 120.
                RspQryFundFlow.PostBalance = *((double*)((SByte*)pRspQryFundFlow + 112));//余额
                RspQryFundFlow.CurrencyID = *((System.SByte*)((SByte*)pRspQryFundFlow + 120));//币种
                // Remarks start at 121, right after CurrencyID, and are the last field read.
                RspQryFundFlow.Remarks = CCLRTools.PtrCharToString(((SByte*)pRspQryFundFlow + 121));//备注
            }
            // The flow record and the error info reach the handler together in a single call.
            yj((hd*)((System.IntPtr*)c + 1))
                .OnRspQryFundFlow(RspQryFundFlow, RspInfo, nRequestID, bIsLast);
        }

        //客户通知查询应答
        /// <summary>
        /// 当客户端接收到客户通知查询应答时
        /// 准备将参数往C#的API类型转换
        /// </summary>
        /// <param name="pRspQryClientNotice">客户通知查询</param>
        /// <param name="pRspInfo">错误信息</param>
        /// <param name="nRequestID">请求ID</param>
        /// <param name="bIsLast">是否最后应答</param>
        internal unsafe static void NativeOnRspQryClientNotice(CCLRHSInsTraderSpi_impl* c, CHSInsClientNoticeField* pRspQryClientNotice, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            //错误信息
            TALBERIAInsRspInfoField RspInfo = null;
            // The error conversion here is identical to that in every other method.
            if (pRspInfo != null)
            {
                RspInfo = new TALBERIAInsRspInfoField();
                RspInfo.ErrorID = *(int*)(pRspInfo); ;
                RspInfo.ErrorMsg = CCLRTools.PtrCharToString((System.SByte*)((int*)pRspInfo + 1));
            }
            //客户通知查询
            TALBERIAInsClientNoticeField RspQryClientNotice = null;
            // A null notice pointer gives the handler a null record.
            if (pRspQryClientNotice != null)
            {
                RspQryClientNotice = new TALBERIAInsClientNoticeField();

                RspQryClientNotice.AccountID = CCLRTools.PtrCharToString(((SByte*)pRspQryClientNotice + 0));//资金账号
                // MsgBody starts at 19 and MsgTitle at 4019, so the body buffer is 4000 bytes. It
                // is by far the largest string in these records.
                RspQryClientNotice.MsgBody = CCLRTools.PtrCharToString(((SByte*)pRspQryClientNotice + 19));//客户通知内容
                // MsgTitle spans 4019 to 4274, which is 256 bytes. MsgType is the single byte at
                // 4275.
                RspQryClientNotice.MsgTitle = CCLRTools.PtrCharToString(((SByte*)pRspQryClientNotice + 4019));//客户通知主题
                RspQryClientNotice.MsgType = *((System.SByte*)((SByte*)pRspQryClientNotice + 4275));//消息类型
                // MsgDate is at 4276 (a multiple of 4) and MsgTime at 4280. Both are raw Int32
                // values.
                RspQryClientNotice.MsgDate = *((System.Int32*)((SByte*)pRspQryClientNotice + 4276));//消息日期
                RspQryClientNotice.MsgTime = *((System.Int32*)((SByte*)pRspQryClientNotice + 4280));//消息时间
            }
            // The converted notice is passed with the unchanged request ID and last flag.
            yj((hd*)((System.IntPtr*)c + 1))
                .OnRspQryClientNotice(RspQryClientNotice, RspInfo, nRequestID, bIsLast);
        }

        //账户交易风控查询应答
        /// <summary>
        /// 当客户端接收到账户交易风控查询应答时
        /// 准备将参数往C#的API类型转换
        /// </summary>
        /// <param name="pRspQryTradingAccountRisk">账户交易风控查询</param>
        /// <param name="pRspInfo">错误信息</param>
        /// <param name="nRequestID">请求ID</param>
        /// <param name="bIsLast">是否最后应答</param>
        internal unsafe static void NativeOnRspQryTradingAccountRisk(CCLRHSInsTraderSpi_impl* c, CHSInsTradingAccountRiskField* pRspQryTradingAccountRisk, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            //错误信息
            TALBERIAInsRspInfoField RspInfo = null;
            // RspInfo is built only from a non-null error pointer.
            if (pRspInfo != null)
            {
                RspInfo = new TALBERIAInsRspInfoField();
                RspInfo.ErrorID = *(int*)(pRspInfo); ;
                RspInfo.ErrorMsg = CCLRTools.PtrCharToString((System.SByte*)((int*)pRspInfo + 1));
            }
            //账户交易风控查询
            TALBERIAInsTradingAccountRiskField RspQryTradingAccountRisk = null;
            // Risk-record fields are read only when the pointer is non-null.
            if (pRspQryTradingAccountRisk != null)
            {
                RspQryTradingAccountRisk = new TALBERIAInsTradingAccountRiskField();

                RspQryTradingAccountRisk.AccountID = CCLRTools.PtrCharToString(((SByte*)pRspQryTradingAccountRisk + 0));//资金账号
                RspQryTradingAccountRisk.ExchangeID = CCLRTools.PtrCharToString(((SByte*)pRspQryTradingAccountRisk + 19));//交易所代码
                RspQryTradingAccountRisk.InstrumentID = CCLRTools.PtrCharToString(((SByte*)pRspQryTradingAccountRisk + 24));//合约代码
                // InstrumentID spans 24 to 104, so ProductID starts at 105. ProductID spans 105 to
                // 109 because TradingRiskID starts at 110.
                RspQryTradingAccountRisk.ProductID = CCLRTools.PtrCharToString(((SByte*)pRspQryTradingAccountRisk + 105));//品种代码
                RspQryTradingAccountRisk.TradingRiskID = CCLRTools.PtrCharToString(((SByte*)pRspQryTradingAccountRisk + 110));//策略ID
                // TradingRiskID spans 110 to 141. RiskFlag and TradingRiskType are single bytes at
                // 142 and 143.
                RspQryTradingAccountRisk.RiskFlag = *((System.SByte*)((SByte*)pRspQryTradingAccountRisk + 142));//风控标志
                RspQryTradingAccountRisk.TradingRiskType = *((System.SByte*)((SByte*)pRspQryTradingAccountRisk + 143));//风控类型
                // RiskContent starts at 144 and is the last field read.
                RspQryTradingAccountRisk.RiskContent = CCLRTools.PtrCharToString(((SByte*)pRspQryTradingAccountRisk + 144));//风控标志描述
            }
            // The handler gets the risk record, or null, plus RspInfo.
            yj((hd*)((System.IntPtr*)c + 1))
                .OnRspQryTradingAccountRisk(RspQryTradingAccountRisk, RspInfo, nRequestID, bIsLast);
        }

        //查询历史委托应答
        /// <summary>
        /// 当客户端接收到查询历史委托应答时
        /// 准备将参数往C#的API类型转换
        /// </summary>
        /// <param name="pRspQryHisOrder">查询历史委托</param>
        /// <param name="pRspInfo">错误信息</param>
        /// <param name="nRequestID">请求ID</param>
        /// <param name="bIsLast">是否最后应答</param>
        internal unsafe static void NativeOnRspQryHisOrder(CCLRHSInsTraderSpi_impl* c, CHSInsRspQryHisOrderField* pRspQryHisOrder, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            //错误信息
            TALBERIAInsRspInfoField RspInfo = null;
            // RspInfo is built here independently of the order record below.
            if (pRspInfo != null)
            {
                RspInfo = new TALBERIAInsRspInfoField();
                RspInfo.ErrorID = *(int*)(pRspInfo); ;
                RspInfo.ErrorMsg = CCLRTools.PtrCharToString((System.SByte*)((int*)pRspInfo + 1));
            }
            //查询历史委托
            TALBERIAInsRspQryHisOrderField RspQryHisOrder = null;
            // A null history-order pointer skips all the reads below.
            if (pRspQryHisOrder != null)
            {
                RspQryHisOrder = new TALBERIAInsRspQryHisOrderField();

                RspQryHisOrder.AccountID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisOrder + 0));//资金账户
                // OrderSysID starts at 19 and BrokerOrderID at 51, so OrderSysID owns 32 bytes.
                RspQryHisOrder.OrderSysID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisOrder + 19));//报单编号
                RspQryHisOrder.BrokerOrderID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisOrder + 51));//报单ID
                // BrokerOrderID spans 51 to 83. SessionID is the Int32 at 84, a multiple of 4.
                RspQryHisOrder.SessionID = *((System.Int32*)((SByte*)pRspQryHisOrder + 84));//委托SessionID
                // OrderRef starts right after SessionID (84 + 4 = 88) and runs to 120. ExchangeID
                // follows at 121.
                RspQryHisOrder.OrderRef = CCLRTools.PtrCharToString(((SByte*)pRspQryHisOrder + 88));//报单应用ID
                RspQryHisOrder.ExchangeID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisOrder + 121));//交易所代码
                RspQryHisOrder.InstrumentID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisOrder + 126));//代码
                // InstrumentID spans 126 to 206. Direction, OffsetFlag and HedgeType are three
                // consecutive bytes at 207, 208 and 209.
                RspQryHisOrder.Direction = *((System.SByte*)((SByte*)pRspQryHisOrder + 207));//买卖方向
                RspQryHisOrder.OffsetFlag = *((System.SByte*)((SByte*)pRspQryHisOrder + 208));//开平标志
                RspQryHisOrder.HedgeType = *((System.SByte*)((SByte*)pRspQryHisOrder + 209));//投机套保标志
                // Bytes 210 to 215 are skipped so OrderPrice starts on the 8-byte boundary at 216.
                RspQryHisOrder.OrderPrice = *((double*)((SByte*)pRspQryHisOrder + 216));//报单价格
                RspQryHisOrder.OrderVolume = *((double*)((SByte*)pRspQryHisOrder + 224));//委托数量
                // OrderStatus is a single byte at 232, placed between doubles. TradeVolume then
                // skips ahead to 240.
                RspQryHisOrder.OrderStatus = *((System.SByte*)((SByte*)pRspQryHisOrder + 232));//报单状态
                RspQryHisOrder.TradeVolume = *((double*)((SByte*)pRspQryHisOrder + 240));//成交数量
                RspQryHisOrder.CancelVolume = *((double*)((SByte*)pRspQryHisOrder + 248));//撤单数量
                RspQryHisOrder.TradePrice = *((double*)((SByte*)pRspQryHisOrder + 256));//成交均价
                // Five Int32 fields run from 264 to 283: TradingDay, InsertDate, InsertTime,
                // ReportTime and OrderCommand.
                RspQryHisOrder.TradingDay = *((System.Int32*)((SByte*)pRspQryHisOrder + 264));//交易日
                RspQryHisOrder.InsertDate = *((System.Int32*)((SByte*)pRspQryHisOrder + 268));//委托日期
                RspQryHisOrder.InsertTime = *((System.Int32*)((SByte*)pRspQryHisOrder + 272));//委托时间
                RspQryHisOrder.ReportTime = *((System.Int32*)((SByte*)pRspQryHisOrder + 276));//报盘时间
                RspQryHisOrder.OrderCommand = *((System.Int32*)((SByte*)pRspQryHisOrder + 280));//委托指令
                // OrderCommand ends at 283. Bytes 284 to 287 are skipped, and MinVolume starts at
                // 288.
                RspQryHisOrder.MinVolume = *((double*)((SByte*)pRspQryHisOrder + 288));//最小数量
                RspQryHisOrder.SpringPrice = *((double*)((SByte*)pRspQryHisOrder + 296));//触发价格
                // SwapOrderFlag and ForceCloseReason are bytes at 304 and 305, right after
                // SpringPrice (296 + 8).
                RspQryHisOrder.SwapOrderFlag = *((System.SByte*)((SByte*)pRspQryHisOrder + 304));//展期属性
                RspQryHisOrder.ForceCloseReason = *((System.SByte*)((SByte*)pRspQryHisOrder + 305));//强平原因
                // This ErrorMsg belongs to the order record and is separate from RspInfo.ErrorMsg.
                // It spans 306 to 561, which is 256 bytes.
                RspQryHisOrder.ErrorMsg = CCLRTools.PtrCharToString(((SByte*)pRspQryHisOrder + 306));//错误信息
                // UnderlyingInstrID spans 562 to 642, which is 81 bytes. OrderSource is the byte
                // at 643.
                RspQryHisOrder.UnderlyingInstrID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisOrder + 562));//合约标的物
                RspQryHisOrder.OrderSource = *((System.SByte*)((SByte*)pRspQryHisOrder + 643));//委托来源
                RspQryHisOrder.CombPositionID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisOrder + 644));//组合持仓ID
                // CombPositionID spans 644 to 676. ExchangeAccountID starts at 677 and runs to
                // 708.
                RspQryHisOrder.ExchangeAccountID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisOrder + 677));//交易编码
                RspQryHisOrder.ProxyOperatorID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisOrder + 709));//代理人代码
                RspQryHisOrder.ProjectID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisOrder + 728));//交易项目代码
                // StrategyID at 760 is the last field read. ProjectID before it spans 728 to 759.
                RspQryHisOrder.StrategyID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisOrder + 760));//策略ID
            }
            // The handler receives the whole converted order in a single call.
            yj((hd*)((System.IntPtr*)c + 1))
                .OnRspQryHisOrder(RspQryHisOrder, RspInfo, nRequestID, bIsLast);
        }

        //查询历史成交应答
        /// <summary>
        /// 当客户端接收到查询历史成交应答时
        /// 准备将参数往C#的API类型转换
        /// </summary>
        /// <param name="pRspQryHisTrade">查询历史成交</param>
        /// <param name="pRspInfo">错误信息</param>
        /// <param name="nRequestID">请求ID</param>
        /// <param name="bIsLast">是否最后应答</param>
        internal unsafe static void NativeOnRspQryHisTrade(CCLRHSInsTraderSpi_impl* c, CHSInsRspQryHisTradeField* pRspQryHisTrade, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            //错误信息
            TALBERIAInsRspInfoField RspInfo = null;
            // The error record is read as an int at offset 0 followed by the text from offset 4.
            if (pRspInfo != null)
            {
                RspInfo = new TALBERIAInsRspInfoField();
                RspInfo.ErrorID = *(int*)(pRspInfo); ;
                RspInfo.ErrorMsg = CCLRTools.PtrCharToString((System.SByte*)((int*)pRspInfo + 1));
            }
            //查询历史成交
            TALBERIAInsRspQryHisTradeField RspQryHisTrade = null;
            // A null trade pointer gives the handler null.
            if (pRspQryHisTrade != null)
            {
                RspQryHisTrade = new TALBERIAInsRspQryHisTradeField();

                RspQryHisTrade.AccountID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisTrade + 0));//资金账户
                RspQryHisTrade.TradeID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisTrade + 19));//成交编号
                RspQryHisTrade.OrderSysID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisTrade + 51));//报单编号
                // This record starts like the history order but adds TradeID at 19. As a result,
                // OrderSysID shifts to 51 and BrokerOrderID to 83.
                RspQryHisTrade.BrokerOrderID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisTrade + 83));//报单ID
                // BrokerOrderID spans 83 to 115, the same 33 bytes as in the order record.
                // SessionID follows at 116.
                RspQryHisTrade.SessionID = *((System.Int32*)((SByte*)pRspQryHisTrade + 116));//报单SessionID
                RspQryHisTrade.OrderRef = CCLRTools.PtrCharToString(((SByte*)pRspQryHisTrade + 120));//报单应用ID
                RspQryHisTrade.ExchangeID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisTrade + 153));//交易所代码
                RspQryHisTrade.InstrumentID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisTrade + 158));//代码
                // InstrumentID spans 158 to 238. Direction, OffsetFlag and HedgeType are
                // consecutive bytes at 239, 240 and 241.
                RspQryHisTrade.Direction = *((System.SByte*)((SByte*)pRspQryHisTrade + 239));//买卖方向
                RspQryHisTrade.OffsetFlag = *((System.SByte*)((SByte*)pRspQryHisTrade + 240));//开平标志
                RspQryHisTrade.HedgeType = *((System.SByte*)((SByte*)pRspQryHisTrade + 241));//投机套保标志
                // TradeVolume starts on the 8-byte boundary at 248. TradePrice follows at 256.
                RspQryHisTrade.TradeVolume = *((double*)((SByte*)pRspQryHisTrade + 248));//成交数量
                RspQryHisTrade.TradePrice = *((double*)((SByte*)pRspQryHisTrade + 256));//成交价
                RspQryHisTrade.TradingDay = *((System.Int32*)((SByte*)pRspQryHisTrade + 264));//交易日
                RspQryHisTrade.TotalTradeVolume = *((double*)((SByte*)pRspQryHisTrade + 272));//累计成交数量
                RspQryHisTrade.OrderPrice = *((double*)((SByte*)pRspQryHisTrade + 280));//委托价格
                RspQryHisTrade.OrderVolume = *((double*)((SByte*)pRspQryHisTrade + 288));//委托数量
                // OrderStatus is a byte at 296. Bytes 297 to 299 are skipped so TradeTime starts
                // at 300, a multiple of 4.
                RspQryHisTrade.OrderStatus = *((System.SByte*)((SByte*)pRspQryHisTrade + 296));//报单状态
                RspQryHisTrade.TradeTime = *((System.Int32*)((SByte*)pRspQryHisTrade + 300));//成交时间
                // Commission is the double at 304, right after the 4-byte TradeTime.
                RspQryHisTrade.Commission = *((double*)((SByte*)pRspQryHisTrade + 304));//手续费
                RspQryHisTrade.UnderlyingInstrID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisTrade + 312));//合约标的物
                RspQryHisTrade.CombPositionID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisTrade + 393));//组合持仓ID
                RspQryHisTrade.ExchangeAccountID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisTrade + 426));//交易编码
                RspQryHisTrade.ProxyOperatorID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisTrade + 458));//代理人代码
                RspQryHisTrade.ProjectID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisTrade + 477));//交易项目代码
                // StrategyID at 509 is the last field read from the trade record.
                RspQryHisTrade.StrategyID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisTrade + 509));//策略ID
            }
            // The trade record and the error info are forwarded together.
            yj((hd*)((System.IntPtr*)c + 1))
                .OnRspQryHisTrade(RspQryHisTrade, RspInfo, nRequestID, bIsLast);
        }

        //查询历史转账应答
        /// <summary>
        /// 当客户端接收到查询历史转账应答时
        /// 准备将参数往C#的API类型转换
        /// </summary>
        /// <param name="pRspQryHisTransfer">查询历史转账</param>
        /// <param name="pRspInfo">错误信息</param>
        /// <param name="nRequestID">请求ID</param>
        /// <param name="bIsLast">是否最后应答</param>
        internal unsafe static void NativeOnRspQryHisTransfer(CCLRHSInsTraderSpi_impl* c, CHSInsRspQryHisTransferField* pRspQryHisTransfer, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            //错误信息
            TALBERIAInsRspInfoField RspInfo = null;
            // RspInfo is built only when pRspInfo is non-null.
            if (pRspInfo != null)
            {
                RspInfo = new TALBERIAInsRspInfoField();
                RspInfo.ErrorID = *(int*)(pRspInfo); ;
                RspInfo.ErrorMsg = CCLRTools.PtrCharToString((System.SByte*)((int*)pRspInfo + 1));
            }
            //查询历史转账
            TALBERIAInsRspQryHisTransferField RspQryHisTransfer = null;
            // Reads from the history-transfer record happen only for a non-null pointer.
            if (pRspQryHisTransfer != null)
            {
                RspQryHisTransfer = new TALBERIAInsRspQryHisTransferField();

                RspQryHisTransfer.AccountID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisTransfer + 0));//资金账户
                RspQryHisTransfer.TransferSerialID = *((System.Int32*)((SByte*)pRspQryHisTransfer + 20));//内转业务流水
                RspQryHisTransfer.BankID = CCLRTools.PtrCharToString(((SByte*)pRspQryHisTransfer + 24));//银行代码
                RspQryHisTransfer.BankName = CCLRTools.PtrCharToString(((SByte*)pRspQryHisTransfer + 32));//银行名称
                RspQryHisTransfer.BusinessName = CCLRTools.PtrCharToString(((SByte*)pRspQryHisTransfer + 96));//业务名称
                // This layout matches the transfer-query record up to OccurBalance at 168, but it
                // has no PostBalance. Every later field therefore sits 8 bytes earlier:
                // TransferTime is at 176 instead of 184.
                RspQryHisTransfer.OccurBalance = *((double*)((SByte*)pRspQryHisTransfer + 168));//发生金额
                RspQryHisTransfer.TransferTime = *((System.Int32*)((SByte*)pRspQryHisTransfer + 176));//发生时间
                RspQryHisTransfer.TransferStatus = *((System.SByte*)((SByte*)pRspQryHisTransfer + 180));//转账状态
                RspQryHisTransfer.TransferSource = *((System.SByte*)((SByte*)pRspQryHisTransfer + 181));//转账来源
                // With that 8-byte shift, Remarks start at 182 instead of 190 and still span 256
                // bytes, up to 437.
                RspQryHisTransfer.Remarks = CCLRTools.PtrCharToString(((SByte*)pRspQryHisTransfer + 182));//备注
                // CurrencyID is at 438. Byte 439 is skipped so OrderSourceDate starts at 440, a
                // multiple of 4.
                RspQryHisTransfer.CurrencyID = *((System.SByte*)((SByte*)pRspQryHisTransfer + 438));//币种
                RspQryHisTransfer.OrderSourceDate = *((System.Int32*)((SByte*)pRspQryHisTransfer + 440));//委托时间
                RspQryHisTransfer.TradingDay = *((System.Int32*)((SByte*)pRspQryHisTransfer + 444));//委托交易日
                // TransferOccasion at 448 is the last field, 8 bytes earlier than its position
                // (456) in the transfer-query record.
                RspQryHisTransfer.TransferOccasion = CCLRTools.PtrCharToString(((SByte*)pRspQryHisTransfer + 448));//转账场合
            }
            // The converted history transfer is forwarded with the request ID and last flag
            // unchanged.
            yj((hd*)((System.IntPtr*)c + 1))
                .OnRspQryHisTransfer(RspQryHisTransfer, RspInfo, nRequestID, bIsLast);
        }
    }
}
