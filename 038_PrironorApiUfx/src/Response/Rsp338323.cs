/*
 * Carries one decoded reply record holding contract codes, an entrust direction char, hedge types,
 * amounts and margin, plus error details. Parser fills every property except RequestID from an
 * IT2UnPacker, reading each field by name.
 */
namespace Prironor.Api.Ufx.Response
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;
    public class Rsp338323 : IApiRsp
    {
        public int RequestID      {get;set;}
        public int ErrorNo      {get;set;}
        public string ErrorInfo      {get;set;}
        public string FutuExchType      {get;set;}
        public string PositionStr      {get;set;}
        public char EntrustBs      {get;set;}
        public string FutuCode      {get;set;}
        public string SecondCode      {get;set;}
        /// <summary>
        /// EnableAmount and BeginAmount are whole numbers read through GetInt, while HoldMargin is
        /// the only double in this record.
        /// </summary>
        public int EnableAmount      {get;set;}
        public double HoldMargin      {get;set;}
        public int BeginAmount      {get;set;}
        public string FuturesAccount      {get;set;}
        public string ArbitCode      {get;set;}
        public char WeaveType      {get;set;}
        public char HedgeType      {get;set;}
        public char SecondHedgeType      {get;set;}
        /// <summary>
        /// The field names passed to the getters match the property names exactly, and the second
        /// argument is 0, an empty string or a space according to type; RequestID is not assigned
        /// here and keeps its prior value.
        /// </summary>
        public void Parser(Prironor.Api.Ufx.Comm.IT2UnPacker unPacker, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("ErrorNo", 0);
            this.ErrorInfo = unPacker.GetStr("ErrorInfo", "");
            this.FutuExchType = unPacker.GetStr("FutuExchType", "");
            this.PositionStr = unPacker.GetStr("PositionStr", "");
            this.EntrustBs = unPacker.GetChar("EntrustBs", ' ');
            this.FutuCode = unPacker.GetStr("FutuCode", "");
            this.SecondCode = unPacker.GetStr("SecondCode", "");
            this.EnableAmount = unPacker.GetInt("EnableAmount", 0);
            // The integer literal 0 is passed as the second argument here, and C# converts it
            // implicitly to the double 0.0.
            this.HoldMargin = unPacker.GetDouble("HoldMargin", 0);
            this.BeginAmount = unPacker.GetInt("BeginAmount", 0);
            this.FuturesAccount = unPacker.GetStr("FuturesAccount", "");
            this.ArbitCode = unPacker.GetStr("ArbitCode", "");
            this.WeaveType = unPacker.GetChar("WeaveType", ' ');
            this.HedgeType = unPacker.GetChar("HedgeType", ' ');
            this.SecondHedgeType = unPacker.GetChar("SecondHedgeType", ' ');
        }
    }
}
