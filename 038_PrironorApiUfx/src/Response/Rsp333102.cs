/*
 * Holds one response record as typed properties and fills them from a T2 unpacker. A caller
 * creates an instance and calls Parser; Parser reads each field by a key string obtained from
 * StringDecryptor.Decrypt and assigns the matching property, passing zero, an empty string or a
 * space as the fallback argument. Properties that Parser does not read keep whatever value they
 * held before the call.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// All members are auto-properties with public setters, so callers can also assign them
    /// directly; within this class only Parser writes them.
    /// </summary>
    public class Rsp333102 : IApiRsp
    {
        /// <summary>
        /// Parser does not read RequestID, so it stays 0 on a new instance unless a caller sets it.
        /// </summary>
        public int RequestID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int ErrorNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string ErrorInfo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int InitDate { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int SerialNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// BranchNo is not assigned by Parser and keeps its prior value.
        /// </summary>
        public int BranchNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string PtinvestAccount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string TradeUnit { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string ExchangeType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string StockCode { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public char EntrustBs { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public double BusinessPrice { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int BusinessAmount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int BusinessTime { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public char RealType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public char RealStatus { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int BusinessTimes { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int EntrustNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public double BusinessBalance { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string StockName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// PtEntrustProp is not assigned by Parser, unlike EntrustProp on the next line.
        /// </summary>
        public string PtEntrustProp { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string EntrustProp { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int BusinessNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string BusinessId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// DirectNo, SchemeNo and SchemedetailNo are not assigned by Parser; on a new instance they
        /// remain 0, null and null.
        /// </summary>
        public int DirectNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string SchemeNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string SchemedetailNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string PositionStr { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string EntrustReference { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// SessionNo and BusinessSerialNo, together with EntrustReference and CombiNo around them,
        /// are not read by Parser.
        /// </summary>
        public int SessionNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int BusinessSerialNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string CombiNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int ReportNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string OrderId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string OrigOrderId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int CurrTime { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public int CurrDate { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Runs straight through with no branches, assigning every property it reads in a fixed
        /// order. Each assignment replaces the old value even when the unpacker returns the
        /// fallback, so calling Parser twice on one instance overwrites the fields it reads from
        /// the first call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The error code and text are read first, but Parser does not stop on a nonzero
            // ErrorNo; the trade fields below are filled whatever it holds, so any check of
            // ErrorNo is up to the caller.
            ErrorNo = unPacker.GetInt(StringDecryptor.Decrypt(0x340), 0);
            ErrorInfo = unPacker.GetStr(StringDecryptor.Decrypt(0x354), "");
            // The read order differs from the property order: InitDate is read after SerialNo, and
            // TradeUnit after ExchangeType. Each value is fetched with its own key, so this order
            // is not tied to the declarations.
            SerialNo = unPacker.GetInt(StringDecryptor.Decrypt(0xEA8), 0);
            InitDate = unPacker.GetInt(StringDecryptor.Decrypt(0x2FCA), 0);
            ExchangeType = unPacker.GetStr(StringDecryptor.Decrypt(0x3EC), "");
            TradeUnit = unPacker.GetStr(StringDecryptor.Decrypt(0x3A0), "");
            PtinvestAccount = unPacker.GetStr(StringDecryptor.Decrypt(0x2BF0), "");
            StockCode = unPacker.GetStr(StringDecryptor.Decrypt(0x45A), "");
            // Char fields pass a space as their fallback, not '\0'. EntrustBs, RealType and
            // RealStatus all follow this.
            EntrustBs = unPacker.GetChar(StringDecryptor.Decrypt(0x4B6), ' ');
            // Doubles pass 0 as their fallback. Both numbers are stored exactly as the unpacker
            // returns them.
            BusinessPrice = unPacker.GetDouble(StringDecryptor.Decrypt(0x542), 0);
            BusinessAmount = unPacker.GetInt(StringDecryptor.Decrypt(0x520), 0);
            BusinessTime = unPacker.GetInt(StringDecryptor.Decrypt(0x562), 0);
            RealType = unPacker.GetChar(StringDecryptor.Decrypt(0x3BC), ' ');
            RealStatus = unPacker.GetChar(StringDecryptor.Decrypt(0x3D2), ' ');
            BusinessTimes = unPacker.GetInt(StringDecryptor.Decrypt(0x2FD6), 0);
            EntrustNo = unPacker.GetInt(StringDecryptor.Decrypt(0x4EE), 0);
            // BusinessBalance is read as its own field and is not computed here from BusinessPrice
            // and BusinessAmount. With a price of 10.5 and an amount of 200, Parser stores
            // whatever balance the unpacker returns and never derives 2100 itself.
            BusinessBalance = unPacker.GetDouble(StringDecryptor.Decrypt(0x66E), 0);
            StockName = unPacker.GetStr(StringDecryptor.Decrypt(0x692), "");
            // ReportNo is read between StockName and EntrustProp, although it is declared much
            // later.
            ReportNo = unPacker.GetInt(StringDecryptor.Decrypt(0x424), 0);
            EntrustProp = unPacker.GetStr(StringDecryptor.Decrypt(0x6AA), "");
            BusinessNo = unPacker.GetInt(StringDecryptor.Decrypt(0x506), 0);
            // PositionStr is read as a plain string with an empty fallback and kept unchanged.
            PositionStr = unPacker.GetStr(StringDecryptor.Decrypt(0x167E), "");
            OrderId = unPacker.GetStr(StringDecryptor.Decrypt(0x63C), "");
            OrigOrderId = unPacker.GetStr(StringDecryptor.Decrypt(0x650), "");
            BusinessId = unPacker.GetStr(StringDecryptor.Decrypt(0x622), "");
            // CurrTime and CurrDate are the last two reads, both integers with a 0 fallback.
            CurrTime = unPacker.GetInt(StringDecryptor.Decrypt(0xE0A), 0);
            CurrDate = unPacker.GetInt(StringDecryptor.Decrypt(0xDB4), 0);
        }
    }
}
