/*
 * Copies one unpacked T2 reply into a response object. Parser reads the error fields, then the
 * open date, fund account, money type, bank number, bank name, bank account and bank account
 * status, each by its F331157_t2sdk key, and stores them in the properties. RequestID is not
 * touched by Parser.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 功能：进入轻小标准修改开户资料界面
    /// </summary>
    public class Rsp331157 : IApiRsp
    {
        /// <summary>
        /// Parser does not assign this, so it keeps whatever value other code sets.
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
        /// 开户日期
        /// </summary>
        public int OpenDate { get; set; }
        
        /// <summary>
        /// 资金帐号
        /// </summary>
        public string FundAccount { get; set; }
        
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        
        /// <summary>
        /// 银行代码
        /// </summary>
        public string BankNo { get; set; }
        
        /// <summary>
        /// 银行名称
        /// </summary>
        public string BankName { get; set; }
        
        /// <summary>
        /// 银行账户
        /// </summary>
        public string BankAccount { get; set; }
        
        /// <summary>
        /// 银行帐户状态
        /// </summary>
        public char BkaccountStatus { get; set; }
        
        /// <summary>
        /// 数据包解析函数
        /// </summary>
        /// <param name="unPacker"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt(F331157_t2sdk.ERROR_NO,0);
            this.ErrorInfo = unPacker.GetStr(F331157_t2sdk.ERROR_INFO,"");
            // OpenDate is read with GetInt and 0 as the second argument, so it is held as a number
            // rather than as text.
            this.OpenDate = unPacker.GetInt(F331157_t2sdk.OPEN_DATE,0);
            this.FundAccount = unPacker.GetStr(F331157_t2sdk.FUND_ACCOUNT,"");
            this.MoneyType = unPacker.GetStr(F331157_t2sdk.MONEY_TYPE,"");
            this.BankNo = unPacker.GetStr(F331157_t2sdk.BANK_NO,"");
            this.BankName = unPacker.GetStr(F331157_t2sdk.BANK_NAME,"");
            this.BankAccount = unPacker.GetStr(F331157_t2sdk.BANK_ACCOUNT,"");
            // The status is a single char, and the second argument here is (char)32, a space,
            // where the string fields pass an empty string.
            this.BkaccountStatus = unPacker.GetChar(F331157_t2sdk.BKACCOUNT_STATUS,(char)32);
        }
    }
}
