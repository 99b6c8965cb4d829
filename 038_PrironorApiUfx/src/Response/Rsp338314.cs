/*
 * Carries one decoded reply record describing an exchange: its type, name, money type, init date,
 * entrust kind and status, plus error details. Parser copies these from an IT2UnPacker by field
 * name.
 */
namespace Prironor.Api.Ufx.Response
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;
    public class Rsp338314 : IApiRsp
    {
        public int RequestID      {get;set;}
        public int ErrorNo      {get;set;}
        public string ErrorInfo      {get;set;}
        public string FutuExchType      {get;set;}
        public string ExchangeName      {get;set;}
        public string MoneyType      {get;set;}
        public int InitDate      {get;set;}
        public char EntrustKind      {get;set;}
        public char ExchangeStatus      {get;set;}
        /// <summary>
        /// Each getter call is independent and keyed by field name, so the order of the calls does
        /// not matter; RequestID is left as it was before the call, which is 0 on a fresh instance.
        /// </summary>
        public void Parser(Prironor.Api.Ufx.Comm.IT2UnPacker unPacker, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("ErrorNo", 0);
            this.ErrorInfo = unPacker.GetStr("ErrorInfo", "");
            this.FutuExchType = unPacker.GetStr("FutuExchType", "");
            this.ExchangeName = unPacker.GetStr("ExchangeName", "");
            this.MoneyType = unPacker.GetStr("MoneyType", "");
            this.InitDate = unPacker.GetInt("InitDate", 0);
            this.EntrustKind = unPacker.GetChar("EntrustKind", ' ');
            this.ExchangeStatus = unPacker.GetChar("ExchangeStatus", ' ');
        }
    }
}
