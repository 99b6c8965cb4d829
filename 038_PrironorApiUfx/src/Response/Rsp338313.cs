/*
 * Carries one decoded reply record with error details and exchange status flags; a caller hands an
 * IT2UnPacker to Parser, which pulls named fields from it into the properties.
 */
namespace Prironor.Api.Ufx.Response
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;
    public class Rsp338313 : IApiRsp
    {
        public int RequestID      {get;set;}
        public int ErrorNo      {get;set;}
        public string ErrorInfo      {get;set;}
        public string FutuExchType      {get;set;}
        public char ExchStatus      {get;set;}
        public char ExchangeStatus      {get;set;}
        public char EntradeFlag      {get;set;}
        public string PositionStr      {get;set;}
        /// <summary>
        /// Looks up each value by its field name, passing 0, an empty string or a space as the
        /// second getter argument according to type; RequestID is not assigned here and keeps its
        /// prior value.
        /// </summary>
        public void Parser(Prironor.Api.Ufx.Comm.IT2UnPacker unPacker, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("ErrorNo", 0);
            this.ErrorInfo = unPacker.GetStr("ErrorInfo", "");
            this.FutuExchType = unPacker.GetStr("FutuExchType", "");
            this.ExchStatus = unPacker.GetChar("ExchStatus", ' ');
            this.ExchangeStatus = unPacker.GetChar("ExchangeStatus", ' ');
            this.EntradeFlag = unPacker.GetChar("EntradeFlag", ' ');
        }
    }
}
