/*
 * Defines Rsp8020008, a flat record that implements IApiRsp and is filled from one T2 reply
 * message. Its Parser method reads each data property from an IT2UnPacker by name. Each name is
 * obtained by passing a fixed integer to Tools.T2Res.Decode, and the getter used (GetInt, GetStr,
 * GetChar or GetDouble) matches the property's type. RequestID, ErrorNo and ErrorInfo are not read
 * by Parser, so they hold only what outside code assigns, or their type defaults. Every accessor
 * carries MethodImplOptions.NoInlining, which keeps the JIT from inlining it into callers.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// Plain data holder whose only logic is Parser. Every property is an auto-property with a
    /// public setter, so any code holding an instance can overwrite fields after parsing.
    /// </summary>
    public class Rsp8020008 : IApiRsp
    {
        /// <summary>
        /// Not assigned by Parser: it keeps the int default 0 unless code outside this class sets
        /// it.
        /// </summary>
        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// Also left untouched by Parser, so it reads 0 until set elsewhere.
        /// </summary>
        public int ErrorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// Untouched by Parser, so it stays null unless set elsewhere. This differs from the parsed
        /// string properties, which are given "" as their fallback argument.
        /// </summary>
        public string ErrorInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// From here to PositionStr, every property is assigned by Parser with one unpacker call
        /// each, in the same order as declared here. A new field needs both a property and a
        /// matching line in Parser, or it will never be filled.
        /// </summary>
        public int BatchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public int BranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public int EntrustNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public int DirectNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// The string properties are read with GetStr and an empty string as the second argument.
        /// </summary>
        public string TraderAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public string TraderId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public string ProdAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public string ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public string FutuCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public string MoneyType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// Held as a single char and read with GetChar with a space as the second argument. The
        /// other char properties below (EntrustBs, HedgeType, EntrustStatus and so on) follow the
        /// same pattern.
        /// </summary>
        public char FuturesDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// Held as a double and read with GetDouble with 0 as the second argument. Being binary
        /// floating point, a price such as 0.1 is not stored exactly, so comparisons against other
        /// prices should allow for rounding.
        /// </summary>
        public double FutuEntrustPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public char EntrustBs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public char HedgeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public char EntrustStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// EntrustTime and ReportTime are plain ints copied as received; this class does no
        /// conversion to DateTime or TimeSpan.
        /// </summary>
        public int EntrustTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public int ReportTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// BusinessAmount, EntrustAmount and WithdrawAmount are three independent ints; Parser
        /// copies each as received and no relation among them is checked here.
        /// </summary>
        public int BusinessAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public int EntrustAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public int WithdrawAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// CurrEntrustMargin, CurrEntrustFare and BusinessBalance are doubles like FutuEntrustPrice
        /// and carry the same rounding caveat.
        /// </summary>
        public double CurrEntrustMargin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public char EntrustType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public double CurrEntrustFare
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public char ForcedropReason
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public string PtErrorMsg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public double BusinessBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public string PtEntrustProp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public char TimeCondition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// A date kept as an int, like InitDate and ClearDate further down, with no parsing into a
        /// date type.
        /// </summary>
        public int ValidDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public char VolumeCondition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public int FexMinVolume
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public string ArbitCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public string SecondCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public char WeaveType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public double SpringPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// A count held as an int; this class keeps no collection of legs, so the value is not tied
        /// to anything else in the record.
        /// </summary>
        public int ArbitlegCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public string PtEntrustReference
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public int PtSessionNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public int EntrustSerialNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public string PtcombiNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public int InitDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public int ClearDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// The last property Parser assigns; it is read with GetStr and "" like the other strings.
        /// </summary>
        public string PositionStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Assigns the 43 properties from BatchNo to PositionStr in declaration order, one getter
        /// call each, overwriting earlier values. Calling it again on the same instance with
        /// another unpacker replaces all of them, while RequestID, ErrorNo and ErrorInfo stay as
        /// they were. Each field name comes from Tools.T2Res.Decode with a fixed int key, so a key
        /// and its property must be changed together.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Int fields pass 0 as the second argument; BranchNo, EntrustNo and the other int
            // properties below use the same call shape.
            BatchNo = unPacker.GetInt(Tools.T2Res.Decode(1492), 0);
            BranchNo = unPacker.GetInt(Tools.T2Res.Decode(906), 0);
            EntrustNo = unPacker.GetInt(Tools.T2Res.Decode(1262), 0);
            DirectNo = unPacker.GetInt(Tools.T2Res.Decode(2186), 0);
            // String fields pass "" rather than null as the second argument.
            TraderAccount = unPacker.GetStr(Tools.T2Res.Decode(22970), "");
            TraderId = unPacker.GetStr(Tools.T2Res.Decode(2436), "");
            ProdAccount = unPacker.GetStr(Tools.T2Res.Decode(2458), "");
            ExchangeType = unPacker.GetStr(Tools.T2Res.Decode(1004), "");
            FutuCode = unPacker.GetStr(Tools.T2Res.Decode(3234), "");
            MoneyType = unPacker.GetStr(Tools.T2Res.Decode(2544), "");
            // Char fields pass a space, ' ', as the second argument, which differs from the '\0' a
            // char auto-property holds before Parser runs.
            FuturesDirection = unPacker.GetChar(Tools.T2Res.Decode(2568), ' ');
            // Double fields pass the int literal 0, which C# widens to 0.0 for the double
            // parameter.
            FutuEntrustPrice = unPacker.GetDouble(Tools.T2Res.Decode(3060), 0);
            EntrustBs = unPacker.GetChar(Tools.T2Res.Decode(1206), ' ');
            HedgeType = unPacker.GetChar(Tools.T2Res.Decode(2606), ' ');
            // Read the same way as EntrustBs and HedgeType: a single char with a space as the
            // second argument.
            EntrustStatus = unPacker.GetChar(Tools.T2Res.Decode(1230), ' ');
            EntrustTime = unPacker.GetInt(Tools.T2Res.Decode(2768), 0);
            ReportTime = unPacker.GetInt(Tools.T2Res.Decode(1434), 0);
            BusinessAmount = unPacker.GetInt(Tools.T2Res.Decode(1312), 0);
            EntrustAmount = unPacker.GetInt(Tools.T2Res.Decode(1460), 0);
            WithdrawAmount = unPacker.GetInt(Tools.T2Res.Decode(3132), 0);
            CurrEntrustMargin = unPacker.GetDouble(Tools.T2Res.Decode(2928), 0);
            EntrustType = unPacker.GetChar(Tools.T2Res.Decode(1542), ' ');
            CurrEntrustFare = unPacker.GetDouble(Tools.T2Res.Decode(2970), 0);
            ForcedropReason = unPacker.GetChar(Tools.T2Res.Decode(2630), ' ');
            PtErrorMsg = unPacker.GetStr(Tools.T2Res.Decode(3280), "");
            BusinessBalance = unPacker.GetDouble(Tools.T2Res.Decode(1646), 0);
            PtEntrustProp = unPacker.GetStr(Tools.T2Res.Decode(2362), "");
            TimeCondition = unPacker.GetChar(Tools.T2Res.Decode(2702), ' ');
            // Read with GetInt and 0 like the other date and count fields.
            ValidDate = unPacker.GetInt(Tools.T2Res.Decode(15078), 0);
            VolumeCondition = unPacker.GetChar(Tools.T2Res.Decode(2666), ' ');
            FexMinVolume = unPacker.GetInt(Tools.T2Res.Decode(3166), 0);
            ArbitCode = unPacker.GetStr(Tools.T2Res.Decode(3356), "");
            SecondCode = unPacker.GetStr(Tools.T2Res.Decode(3386), "");
            WeaveType = unPacker.GetChar(Tools.T2Res.Decode(3332), ' ');
            SpringPrice = unPacker.GetDouble(Tools.T2Res.Decode(3412), 0);
            ArbitlegCount = unPacker.GetInt(Tools.T2Res.Decode(20982), 0);
            PtEntrustReference = unPacker.GetStr(Tools.T2Res.Decode(2208), "");
            PtSessionNo = unPacker.GetInt(Tools.T2Res.Decode(2252), 0);
            EntrustSerialNo = unPacker.GetInt(Tools.T2Res.Decode(2282), 0);
            PtcombiNo = unPacker.GetStr(Tools.T2Res.Decode(2320), "");
            InitDate = unPacker.GetInt(Tools.T2Res.Decode(884), 0);
            ClearDate = unPacker.GetInt(Tools.T2Res.Decode(21014), 0);
            // Last assignment: Parser returns right after it, without validating or cross-checking
            // any field it has read.
            PositionStr = unPacker.GetStr(Tools.T2Res.Decode(5758), "");
        }
    }
}
