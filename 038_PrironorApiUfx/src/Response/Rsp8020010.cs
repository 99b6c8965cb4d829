/*
 * Holds one reply record of a keyed-field protocol. Parser pulls eighteen named values out of an
 * IT2UnPacker and stores each through its property setter, while RequestID, ErrorNo and ErrorInfo
 * sit beside them and are never touched by Parser. Every field starts with a non-null default, so
 * an instance read before or without Parser yields empty strings, zeros and space characters
 * rather than nulls. Field keys are not written inline: each read looks its key up in StringTable
 * by a numeric index, so the key text and the property it feeds are linked only by the index in
 * each call.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8020010 : IApiRsp
    {
        /// <summary>
        /// Starts at 9999 rather than 0, so an unassigned RequestID reads as 9999. Parser never
        /// sets it, so it keeps that value unless a caller assigns it through the setter.
        /// </summary>
        private int requestId = 9999;
        /// <summary>
        /// Zero until a caller assigns it. Parser reads no error fields, so ErrorNo and ErrorInfo
        /// change only through their setters.
        /// </summary>
        private int errorNo;
        private string errorInfo = "";
        private string operatorNo = "";
        private string traderId = "";
        private string traderName = "";
        private int branchNo;
        private string prodAccount = "";
        private string productName = "";
        private string tradeUnit = "";
        private string accountName = "";
        /// <summary>
        /// The three char fields start as a space, which matches the fallback Parser passes to
        /// GetChar for each of them.
        /// </summary>
        private char assetProp = ' ';
        private char ptunitStatus = ' ';
        private string ptcombiNo = "";
        private string combiName = "";
        private string brokerId = "";
        private char accessPlatType = ' ';
        private string fundAccount = "";
        private string clientName = "";
        private string companyName = "";
        private string positionStr = "";

        /// <summary>
        /// 请求序列号
        /// </summary>
        public int RequestID
        {
            // NoInlining on every accessor here and on Parser stops the JIT from inlining them, so
            // each property read or write is a real method call. Removing the attribute changes
            // only call cost and stack traces, not results.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return requestId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                requestId = value;
            }
        }
        /// <summary>
        /// 错误代号
        /// </summary>
        public int ErrorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return errorNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                errorNo = value;
            }
        }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return errorInfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                errorInfo = value;
            }
        }
        /// <summary>
        /// 操作员代码
        /// </summary>
        public string OperatorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return operatorNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                operatorNo = value;
            }
        }
        /// <summary>
        /// 派遣席位号
        /// </summary>
        public string TraderId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return traderId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                traderId = value;
            }
        }
        /// <summary>
        /// 派遣席位名称
        /// </summary>
        public string TraderName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return traderName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                traderName = value;
            }
        }
        /// <summary>
        /// 营业部代码
        /// </summary>
        public int BranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return branchNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                branchNo = value;
            }
        }
        /// <summary>
        /// 产品席位代码
        /// </summary>
        public string ProdAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return prodAccount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                prodAccount = value;
            }
        }
        /// <summary>
        /// 产品名称
        /// </summary>
        public string ProductName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return productName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                productName = value;
            }
        }
        /// <summary>
        /// 交易单元代码
        /// </summary>
        public string TradeUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return tradeUnit;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                tradeUnit = value;
            }
        }
        /// <summary>
        /// 户名
        /// </summary>
        public string AccountName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return accountName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                accountName = value;
            }
        }
        /// <summary>
        /// 资产属性
        /// </summary>
        public char AssetProp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return assetProp;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                assetProp = value;
            }
        }
        /// <summary>
        /// 交易单元状态
        /// </summary>
        public char PtunitStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ptunitStatus;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ptunitStatus = value;
            }
        }
        /// <summary>
        /// 组合代码
        /// </summary>
        public string PtcombiNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ptcombiNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ptcombiNo = value;
            }
        }
        /// <summary>
        /// 组合名称
        /// </summary>
        public string CombiName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return combiName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                combiName = value;
            }
        }
        /// <summary>
        /// 经纪公司代码
        /// </summary>
        public string BrokerId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return brokerId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                brokerId = value;
            }
        }
        /// <summary>
        /// 接入平台类型
        /// </summary>
        public char AccessPlatType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return accessPlatType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                accessPlatType = value;
            }
        }
        /// <summary>
        /// 资金账户
        /// </summary>
        public string FundAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return fundAccount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                fundAccount = value;
            }
        }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string ClientName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return clientName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                clientName = value;
            }
        }
        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return companyName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                companyName = value;
            }
        }
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return positionStr;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                positionStr = value;
            }
        }

        /// <summary>
        /// Fills the record from one unpacked reply. Each line looks up a field key in StringTable
        /// by index, asks unPacker for that key with a typed getter, and assigns the result through
        /// the property. The fallbacks passed to the getters (empty string, 0 or a space) match the
        /// fields' initial values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Unlike every other read here, OperatorNo uses the GetStr overload with no fallback
            // argument. Whatever that overload returns is stored as is and replaces the ""
            // default.
            OperatorNo = unPacker.GetStr(StringTable.Get(2080));
            // From here on each GetStr call passes "" as its fallback, the same value the string
            // fields start with.
            TraderId = unPacker.GetStr(StringTable.Get(2436), "");
            TraderName = unPacker.GetStr(StringTable.Get(21070), "");
            // BranchNo is the only int read, and its fallback of 0 equals branchNo's initial
            // value.
            BranchNo = unPacker.GetInt(StringTable.Get(906), 0);
            ProdAccount = unPacker.GetStr(StringTable.Get(2458), "");
            ProductName = unPacker.GetStr(StringTable.Get(19018), "");
            TradeUnit = unPacker.GetStr(StringTable.Get(2106), "");
            AccountName = unPacker.GetStr(StringTable.Get(19070), "");
            // AssetProp, PtunitStatus and AccessPlatType are the char reads. Each passes ' ' as
            // its fallback, so code checking these properties can see a space both before Parser
            // runs and when the fallback is taken.
            AssetProp = unPacker.GetChar(StringTable.Get(8526), ' ');
            PtunitStatus = unPacker.GetChar(StringTable.Get(19260), ' ');
            PtcombiNo = unPacker.GetStr(StringTable.Get(2320), "");
            CombiName = unPacker.GetStr(StringTable.Get(19910), "");
            BrokerId = unPacker.GetStr(StringTable.Get(2486), "");
            AccessPlatType = unPacker.GetChar(StringTable.Get(2508), ' ');
            FundAccount = unPacker.GetStr(StringTable.Get(928), "");
            ClientName = unPacker.GetStr(StringTable.Get(8182), "");
            CompanyName = unPacker.GetStr(StringTable.Get(8092), "");
            // Parser does no conversion, trimming or validation on any value, so PositionStr and
            // every other property hold exactly what the unpacker returns.
            PositionStr = unPacker.GetStr(StringTable.Get(5758), "");
        }
    }
}
