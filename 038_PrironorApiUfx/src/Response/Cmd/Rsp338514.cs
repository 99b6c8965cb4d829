/*
 * Holds one reply to a command request and fills it from a T2 unpacker. A caller creates Rsp338514
 * and calls Parser, which reads each field by a name obtained from
 * A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2 and stores it in the matching property. The
 * properties are plain state, and no checks link one to another.
 */
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response.Cmd
{
    public class Rsp338514 : IApiRsp
    {
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        /// <summary>
        /// Parser does not assign RequestID or UserID, so their values come only from the caller.
        /// </summary>
        public int RequestID { get; set; }
        public string CmdID { get; set; }
        public string UserID { get; set; }
        public string StrategyID { get; set; }
        public string ProdAccount { get; set; }
        public string CombiNo { get; set; }
        public string TraderId { get; set; }
        public string ExchangeID { get; set; }
        public string InstrumentID { get; set; }
        public char Direction { get; set; }
        public int OrderVolume { get; set; }
        public double OrderPrice { get; set; }
        /// <summary>
        /// ExtraParamLen and ExtraParam are read as separate fields, and nothing here relates the
        /// count to the array length. ExtraParam is null when GetRaw returns its null fallback.
        /// </summary>
        public int ExtraParamLen { get; set; }
        public byte[] ExtraParam { get; set; }
        public string PositionStr { get; set; }
        public char CmdRunStatus { get; set; }
        public int OrderDate { get; set; }
        public int OrderTime { get; set; }
        public int TradeAmount { get; set; }
        public double TradePrice { get; set; }
        public int CancelAmount { get; set; }

        /// <summary>
        /// Overwrites every other property in one pass. Each read passes a fallback that matches
        /// its type: 0 for numbers, an empty string for text, a space for characters and null for
        /// raw bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
            ErrorInfo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
            CmdID = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22380), "");
            StrategyID = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22394), "");
            ProdAccount = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22418), "");
            CombiNo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22444), "");
            TraderId = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22462), "");
            ExchangeID = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22482), "");
            InstrumentID = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22506), "");
            Direction = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22534), ' ');
            OrderVolume = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22556), 0);
            OrderPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22582), 0);
            ExtraParamLen = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22792), 0);
            ExtraParam = unPacker.GetRaw(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22822), null);
            PositionStr = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22944), "");
            CmdRunStatus = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22606), ' ');
            // OrderDate and OrderTime are kept as raw integers, and no date or time conversion
            // happens here.
            OrderDate = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22634), 0);
            OrderTime = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22656), 0);
            TradeAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22678), 0);
            // TradePrice, like OrderPrice, is a double with a fallback of 0, so a price that falls
            // back cannot be told apart from a real zero price here.
            TradePrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22704), 0);
            CancelAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22728), 0);
        }
    }
}
