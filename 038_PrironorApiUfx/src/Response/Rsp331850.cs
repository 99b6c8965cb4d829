/*
 * Copies one unpacked T2 reply about a futures account into a response object. Parser reads the
 * error fields, exchange type, account, account status, account type, restrictions, main-account
 * flag and position string, each by its F331850_t2sdk key, and stores them in the properties.
 * RequestID is not set by Parser.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 功能：期货账户变更查询
    /// </summary>
    public class Rsp331850 : IApiRsp
    {
        /// <summary>
        /// Parser never assigns this, so it keeps whatever value other code sets.
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误原因
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string FutuExchType { get; set; }
        
        /// <summary>
        /// 期货资金帐户
        /// </summary>
        public string FuturesAccount { get; set; }
        
        /// <summary>
        /// 期货账户状态
        /// </summary>
        public char FutuacctStatus { get; set; }
        
        /// <summary>
        /// 期货账户类型
        /// </summary>
        public char FutuacctType { get; set; }
        
        /// <summary>
        /// 交易所客户权限
        /// </summary>
        public string FutuacctRestricts { get; set; }
        
        /// <summary>
        /// 主资金帐户标志
        /// </summary>
        public char MainFlag { get; set; }
        
        /// <summary>
        /// 持仓列表
        /// </summary>
        public string PositionStr { get; set; }
        
        /// <summary>
        /// 数据包解析函数
        /// </summary>
        /// <param name="unPacker"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // ErrorNo is not checked here, so the account fields are read whatever its value.
            this.ErrorNo = unPacker.GetInt(F331850_t2sdk.ERROR_NO,0);
            this.ErrorInfo = unPacker.GetStr(F331850_t2sdk.ERROR_INFO,"");
            this.FutuExchType = unPacker.GetStr(F331850_t2sdk.FUTU_EXCH_TYPE,"");
            this.FuturesAccount = unPacker.GetStr(F331850_t2sdk.FUTURES_ACCOUNT,"");
            // Each single-character field passes (char)32, a space, as the second argument, while
            // the string fields pass an empty string and ErrorNo passes 0.
            this.FutuacctStatus = unPacker.GetChar(F331850_t2sdk.FUTUACCT_STATUS,(char)32);
            this.FutuacctType = unPacker.GetChar(F331850_t2sdk.FUTUACCT_TYPE,(char)32);
            this.FutuacctRestricts = unPacker.GetStr(F331850_t2sdk.FUTUACCT_RESTRICTS,"");
            this.MainFlag = unPacker.GetChar(F331850_t2sdk.MAIN_FLAG,(char)32);
            // PositionStr is stored as one string, and Parser does not split it into entries.
            this.PositionStr = unPacker.GetStr(F331850_t2sdk.POSITION_STR,"");
        }
    }
}
