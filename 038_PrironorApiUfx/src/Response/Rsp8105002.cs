/*
 * Holds one response record and fills it from a T2 unpacker. Parser reads each business field by
 * its lowercase key into the matching property. When the risk flag is '1' and the raw risk buffer
 * has at least 20 bytes, it asks the supplied data handler for a second unpacker over that buffer.
 * It copies that unpacker's fields into a new RiskEntrust stored in mRiskEntrust, then hands the
 * unpacker back to the handler. Parser never sets RequestID, ErrorNo or ErrorInfo, so callers fill
 * those themselves, and every property is a plain wrapper over its private field.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Implements IApiRsp with one record per instance; calling Parser again on the same instance
    /// overwrites the plain fields but never clears mRiskEntrust, so an earlier risk record
    /// survives when the new record takes no risk branch.
    /// </summary>
    public class Rsp8105002 : IApiRsp
    {
        #region field
        // 1 请求序号
        private int requestId;
        // 2 错误码（ErrorNo<0失败; ErrorNo>=0成功或警告）
        private int errorNo;
        // 3 信息
        private string errorInfo;
        // 4 委托指令号
        private int directNo;
        // 5 委托号
        private int entrustNo;
        // 6 自编委托号
        private string ptEntrustReference;
        // 7 系统节点号
        private int ptSessionNo;
        // 8 交易所代码
        private string exchangeType;
        // 9 期货代码
        private string futuCode;
        // 10 委托买卖
        private char entrustBs;
        // 11 期货方向
        private char futuresDirection;
        // 12 投机套保
        private char hedgeType;
        // 13 委托数量
        private int entrustAmount;
        // 14 期货委托价格
        private double futuEntrustPrice;
        // 15 自编委托属性
        private string ptEntrustProp;
        // 16 委托状态
        private char entrustStatus;
        // 17 委托时间
        private int entrustTime;
        // 18 委托类型
        private char entrustType;
        // 19 交易类型
        private string tradeUnit;
        // 20 合约组合类型
        private char weaveType;
        // 21 套利代码
        private string arbitCode;
        // 22 第二合约代码
        private string secondCode;
        // 23 时间条件
        private char timeCondition;
        // 24 数量条件
        private char volumeCondition;
        // 25 期货最小成交数量
        private int fexMinVolume;
        // 26 组合持仓号
        private string ptcombiNo;
        // 27 委托日期
        private int initDate;
        // 28 风控标记
        private char fundRiskFlag;
        // 29 （风控标记为是的话）风控指标值
        public RiskEntrust mRiskEntrust;
        #endregion

        #region property
        // 请求序号
        public int RequestID
        {
            // Every accessor in this class carries NoInlining, so the JIT compiles each one as its
            // own method and never inlines it into callers.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return requestId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { requestId = value; }
        }
        // 错误码（ErrorNo<0失败; ErrorNo>=0成功或警告）
        public int ErrorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return errorNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { errorNo = value; }
        }
        // 信息
        public string ErrorInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return errorInfo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { errorInfo = value; }
        }
        // 委托指令号
        public int DirectNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return directNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { directNo = value; }
        }
        // 委托号
        public int EntrustNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return entrustNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { entrustNo = value; }
        }
        // 自编委托号
        public string PtEntrustReference
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ptEntrustReference; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { ptEntrustReference = value; }
        }
        // 系统节点号
        public int PtSessionNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ptSessionNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { ptSessionNo = value; }
        }
        // 交易所代码
        public string ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return exchangeType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { exchangeType = value; }
        }
        // 期货代码
        public string FutuCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return futuCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { futuCode = value; }
        }
        // 委托买卖
        public char EntrustBs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return entrustBs; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { entrustBs = value; }
        }
        // 期货方向
        public char FuturesDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return futuresDirection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { futuresDirection = value; }
        }
        // 投机套保
        public char HedgeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return hedgeType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { hedgeType = value; }
        }
        /// <summary>
        /// Entrust quantity, read from the entrustamount key as an int.
        /// </summary>
        public int EntrustAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return entrustAmount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { entrustAmount = value; }
        }
        // 期货委托价格
        public double FutuEntrustPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return futuEntrustPrice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { futuEntrustPrice = value; }
        }
        // 自编委托属性
        public string PtEntrustProp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ptEntrustProp; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { ptEntrustProp = value; }
        }
        // 委托状态
        public char EntrustStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return entrustStatus; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { entrustStatus = value; }
        }
        // 委托时间
        public int EntrustTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return entrustTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { entrustTime = value; }
        }
        // 委托类型
        public char EntrustType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return entrustType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { entrustType = value; }
        }
        // 交易类型
        public string TradeUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return tradeUnit; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { tradeUnit = value; }
        }
        // 合约组合类型
        public char WeaveType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return weaveType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { weaveType = value; }
        }
        // 套利代码
        public string ArbitCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return arbitCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { arbitCode = value; }
        }
        // 第二合约代码
        public string SecondCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return secondCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { secondCode = value; }
        }
        // 时间条件
        public char TimeCondition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return timeCondition; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { timeCondition = value; }
        }
        // 数量条件
        public char VolumeCondition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return volumeCondition; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { volumeCondition = value; }
        }
        // 期货最小成交数量
        public int FexMinVolume
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return fexMinVolume; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { fexMinVolume = value; }
        }
        // 组合持仓号
        public string PtcombiNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ptcombiNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { ptcombiNo = value; }
        }
        // 委托日期
        public int InitDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return initDate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { initDate = value; }
        }
        // 风控标记
        public char FundRiskFlag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return fundRiskFlag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { fundRiskFlag = value; }
        }
        #endregion

        #region method
        /// <summary>
        /// Reads the current record from unPacker. t2 is used only on the risk branch, where it
        /// both creates and releases the nested unpacker, so the null default fits only records
        /// whose risk flag is not '1' or whose risk buffer is shorter than 20 bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Each read passes a default that matches its type as the second argument: 0 for ints,
            // an empty string for strings, a space for chars and 0.0 for doubles. The top-level
            // reads run in this fixed order and all finish before the risk branch starts.
            DirectNo = unPacker.GetInt("directno", 0);
            EntrustNo = unPacker.GetInt("entrustno", 0);
            PtEntrustReference = unPacker.GetStr("ptentrustreference", "");
            PtSessionNo = unPacker.GetInt("ptsessionno", 0);
            ExchangeType = unPacker.GetStr("exchangetype", "");
            FutuCode = unPacker.GetStr("futucode", "");
            // Char fields pass ' ' as their default, which differs from the char zero value the
            // field holds before Parser runs.
            EntrustBs = unPacker.GetChar("entrustbs", ' ');
            FuturesDirection = unPacker.GetChar("futuresdirection", ' ');
            HedgeType = unPacker.GetChar("hedgetype", ' ');
            EntrustAmount = unPacker.GetInt("entrustamount", 0);
            FutuEntrustPrice = unPacker.GetDouble("futuentrustprice", 0.0);
            PtEntrustProp = unPacker.GetStr("ptentrustprop", "");
            EntrustStatus = unPacker.GetChar("entruststatus", ' ');
            EntrustTime = unPacker.GetInt("entrusttime", 0);
            EntrustType = unPacker.GetChar("entrusttype", ' ');
            TradeUnit = unPacker.GetStr("tradeunit", "");
            WeaveType = unPacker.GetChar("weavetype", ' ');
            ArbitCode = unPacker.GetStr("arbitcode", "");
            SecondCode = unPacker.GetStr("secondcode", "");
            TimeCondition = unPacker.GetChar("timecondition", ' ');
            VolumeCondition = unPacker.GetChar("volumecondition", ' ');
            FexMinVolume = unPacker.GetInt("fexminvolume", 0);
            PtcombiNo = unPacker.GetStr("ptcombino", "");
            // initdate and entrusttime stay as raw ints; no date or time conversion happens here.
            InitDate = unPacker.GetInt("initdate", 0);
            // The risk flag is read last because the nested block depends on it. Only the exact
            // char '1' takes the branch, so ' ', '0' or any other value leaves mRiskEntrust as it
            // was.
            FundRiskFlag = unPacker.GetChar("fundriskflag", ' ');
            if (FundRiskFlag == '1')
            {

                // The nested risk record arrives as one raw byte field, with an empty array passed
                // as the default.
                byte[] FundRiskValue = unPacker.GetRaw("fundriskvalue", new byte[0]);

                // A null or short buffer skips the nested parse. With the default byte[0], Length
                // 0 < 20, so the method returns. A 19-byte buffer also returns, while a buffer of
                // 20 bytes or more goes on to be unpacked.
                if (FundRiskValue == null || FundRiskValue.Length < 20)
                {
                    // All top-level fields are already assigned before this return, so it only
                    // skips building mRiskEntrust, which keeps any earlier value.
                    return;
                }
                // The handler builds a second unpacker over the raw bytes, and every nested key
                // below is read from it rather than from unPacker.
                IT2UnPacker unFundRiskValuePacker = t2.GetT2UnPacker(FundRiskValue);
                // A new RiskEntrust replaces any previous one only after the buffer has passed the
                // null and length check.
                mRiskEntrust = new RiskEntrust();
                // Nested keys mix styles: some have underscores, such as ptriskindex_kind,
                // threshold_id and organ_fundaccount, and others have none. Each key must match
                // exactly as written, and the defaults follow the same pattern as the top-level
                // reads.
                mRiskEntrust.PtriskindexKind = unFundRiskValuePacker.GetChar("ptriskindex_kind", ' ');
                mRiskEntrust.PtriskindexId = unFundRiskValuePacker.GetStr("ptriskindex_id", "");
                mRiskEntrust.PtRisktriggerValue = unFundRiskValuePacker.GetDouble("ptrisktrigger_value", 0.0);
                mRiskEntrust.ThresholdId = unFundRiskValuePacker.GetInt("threshold_id", 0);
                // Keys such as entrustno, initdate, entrusttype, exchangetype and futucode are
                // read again from the nested buffer into RiskEntrust. These values come from a
                // separate unpacker, so they can differ from the top-level fields of the same
                // name.
                mRiskEntrust.EntrustNo = unFundRiskValuePacker.GetInt("entrustno", 0);
                mRiskEntrust.InitDate = unFundRiskValuePacker.GetInt("initdate", 0);
                mRiskEntrust.AccountLevel = unFundRiskValuePacker.GetChar("accountlevel", ' ');
                mRiskEntrust.EntrustType = unFundRiskValuePacker.GetChar("entrusttype", ' ');
                mRiskEntrust.ExchangeType = unFundRiskValuePacker.GetStr("exchangetype", "");
                mRiskEntrust.FutuCode = unFundRiskValuePacker.GetStr("futucode", "");
                mRiskEntrust.HedgeType = unFundRiskValuePacker.GetChar("hedgetype", ' ');
                mRiskEntrust.AccountGroupCode = unFundRiskValuePacker.GetStr("accountgroupcode", "");
                mRiskEntrust.OperatorNo = unFundRiskValuePacker.GetStr("operatorno", "");
                mRiskEntrust.OrganFundaccount = unFundRiskValuePacker.GetStr("organ_fundaccount", "");
                mRiskEntrust.TradeAccount = unFundRiskValuePacker.GetStr("trade_account", "");
                mRiskEntrust.BrokerId = unFundRiskValuePacker.GetStr("brokerid", "");
                mRiskEntrust.AccessPlatType = unFundRiskValuePacker.GetChar("accessplattype", ' ');
                // EntrustMargin, like PtRisktriggerValue and FutuEntrustPrice, is one of the
                // nested double fields and falls back to 0.0.
                mRiskEntrust.EntrustMargin = unFundRiskValuePacker.GetDouble("entrustmargin", 0.0);
                mRiskEntrust.WeaveType = unFundRiskValuePacker.GetChar("weavetype", ' ');
                mRiskEntrust.EntrustBs = unFundRiskValuePacker.GetChar("entrustbs", ' ');
                mRiskEntrust.FutucodeType = unFundRiskValuePacker.GetStr("futucodetype", "");
                mRiskEntrust.FuturesDirection = unFundRiskValuePacker.GetChar("futuresdirection", ' ');
                mRiskEntrust.FutuEntrustPrice = unFundRiskValuePacker.GetDouble("futuentrustprice", 0.0);
                mRiskEntrust.PtEntrustProp = unFundRiskValuePacker.GetStr("ptentrustprop", "");
                mRiskEntrust.TraderId = unFundRiskValuePacker.GetStr("traderid", "");
                mRiskEntrust.ProdAccount = unFundRiskValuePacker.GetStr("prodaccount", "");
                // The nested unpacker goes back to the same handler that created it. It is
                // released only on this path, after every field has been copied, so any new nested
                // read must stay above this call.
                t2.ReleaseT2UnPacker(unFundRiskValuePacker);
            }
        }
        #endregion
    }
}
