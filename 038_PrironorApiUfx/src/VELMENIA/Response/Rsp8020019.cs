/*
 * Holds one reply row of the [8020019] futures contract query and fills it from an unpacker. A
 * caller creates an Rsp8020019 and passes an IT2UnPacker to Parser. Parser reads each contract
 * field by a name returned from the shared lookup call and stores it in the matching property.
 * Parser does not touch the request ID or the error members. Every contract property is assigned
 * on each Parser call, so an instance reused for several rows holds only the last row's values.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
     /// <summary>
     /// [8020019]期货合约查询
     /// </summary>
     public class Rsp8020019 : IApiRsp
     {
        /// <summary>
        /// Parser never assigns RequestID, ErrorNo or ErrorInfo, so they keep their defaults (0, 0
        /// and null) unless code outside Parser sets them.
        /// </summary>
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string FutuCode { get; set; }

        public string ExchangeType { get; set; }

        public string MoneyType { get; set; }

        /// <summary>
        /// Char fields such as this one are read with GetChar and a space as the second argument,
        /// so a blank code here is a space rather than '\0'.
        /// </summary>
        public char FutuReportUnit { get; set; }

        public char PriceUnit { get; set; }

        public char StopFlag { get; set; }

        public double AmountPerHand { get; set; }

        public double OpenUnit { get; set; }

        public double DropUnit { get; set; }

        /// <summary>
        /// The four amount limits are ints, while the hand and unit sizes above are doubles;
        /// changing a property's type also means changing its Get call to match.
        /// </summary>
        public int MaxMarketAmount { get; set; }

        public int MaxLimitedAmount { get; set; }

        public int MinMarketAmount { get; set; }

        public int MinLimitedAmount { get; set; }

        public double FutuPriceStep { get; set; }

        public string FutucodeType { get; set; }

        public string FutuName { get; set; }

        /// <summary>
        /// Date fields are stored as plain int values exactly as the unpacker returns them; Parser
        /// does no conversion, so any formatting is up to the caller.
        /// </summary>
        public int ExpireDate { get; set; }

        public int StartDeliverDate { get; set; }

        public int EndDeliverDate { get; set; }

        public int MarketDate { get; set; }

        public char FutuProductType { get; set; }

        public int FinalTradeDate { get; set; }

        public char ReportFlag { get; set; }

        public string PositionStr { get; set; }

        public double FoptStrikePrice { get; set; }

        public string UnderlyingCode { get; set; }

        public char FoptType { get; set; }

        /// <summary>
        /// 函数
        /// 解压 [解压包]
        /// </summary>
        /// <param>unPacker [解压包]</param>
        /// <param>t2 [正交对象，快速函数功能需要]</param>
        /// <return>void</return>

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Each read pairs a field name from the lookup call with a second argument that
            // matches the property's type: "" for strings, ' ' for chars and 0 for ints and
            // doubles.
            FutuCode = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3234), "");
            ExchangeType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1004), "");
            MoneyType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2544), "");
            FutuReportUnit = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7026), ' ');
            PriceUnit = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7062), ' ');
            StopFlag = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7004), ' ');
            AmountPerHand = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(4482), 0);
            OpenUnit = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7120), 0);
            DropUnit = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7142), 0);
            MaxMarketAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7242), 0);
            MaxLimitedAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7280), 0);
            MinMarketAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7164), 0);
            MinLimitedAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7202), 0);
            FutuPriceStep = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7086), 0);
            FutucodeType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3722), "");
            FutuName = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3530), "");
            ExpireDate = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7512), 0);
            StartDeliverDate = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7694), 0);
            EndDeliverDate = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7734), 0);
            MarketDate = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(4938), 0);
            FutuProductType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5852), ' ');
            // The number passed to the lookup call is what selects the field, so each number must
            // stay paired with its property when lines are edited or moved.
            FinalTradeDate = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(21568), 0);
            ReportFlag = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7816), ' ');
            PositionStr = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), "");
            FoptStrikePrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7396), 0);
            UnderlyingCode = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7478), "");
            // FoptType is the last field read, so a new contract field needs both a property above
            // and a matching read added here.
            FoptType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7456), ' ');
        }
    }
}
