/*
 * Holds one exchange-rate response: a rate type, a source and a destination currency type, and a
 * bank conversion rate. Parser reads all four from a T2 unpacker by field name, each with a
 * default. RequestID, ErrorNo and ErrorInfo are not touched by Parser.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

//银证转账外围汇率查询
namespace Prironor.Api.Ufx.Response
{
    public class Rsp8105009 : IApiRsp
    {
        //类成员和方法
        #region property
        private int _RequestID;
        public int RequestID { get { return _RequestID; } set { _RequestID = value; } }//请求编号
        private int _ErrorNo;
        public int ErrorNo { get { return _ErrorNo; } set { _ErrorNo = value; } }//错误号
        private string _ErrorInfo;
        public string ErrorInfo { get { return _ErrorInfo; } set { _ErrorInfo = value; } }//错误信息
        private char _ExchrateType;
        public char ExchrateType { get { return _ExchrateType; } set { _ExchrateType = value; } }//汇率类型
        private string _MoneyTypeSrc;
        public string MoneyTypeSrc { get { return _MoneyTypeSrc; } set { _MoneyTypeSrc = value; } }//币种类型
        private string _MoneyTypeDest;
        public string MoneyTypeDest { get { return _MoneyTypeDest; } set { _MoneyTypeDest = value; } }//币种类型
        private double _ExchangeRate;
        public double ExchangeRate { get { return _ExchangeRate; } set { _ExchangeRate = value; } }//银行折算汇率
        #endregion

        /// <summary>
        /// Defaults are a space for the rate type, empty strings for both currency types and 0.0
        /// for the rate. A 0.0 rate used as a divisor would give infinity in double arithmetic.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ExchrateType = unPacker.GetChar("exchrate_type", ' ');
            this.MoneyTypeSrc = unPacker.GetStr("money_type_src", "");
            this.MoneyTypeDest = unPacker.GetStr("money_type_dest", "");
            // ExchangeRate is a double, so it carries binary rounding. For example, a rate of 0.1
            // is stored only approximately.
            this.ExchangeRate = unPacker.GetDouble("exchange_rate", 0.0);

        }


    }
}
