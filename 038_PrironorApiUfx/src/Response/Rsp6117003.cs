/*
 * Holds one reply for code 6117003, filled by Parser, which reads each field by name from a T2
 * unpacker into the matching property. Every read passes a fallback: 0 for numbers, an empty
 * string for text and a space for single-character flags.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp6117003 : IApiRsp
    {

        /// <summary>
        /// Parser does not set this, so it stays 0 unless the caller assigns it.
        /// </summary>
        public int RequestID { set; get; }

        public int ErrorNo { set; get; }

        public string ErrorInfo { set; get; }

        public string ComponentCode { set; get; }

        public string ComponentName { set; get; }

        public int ComponentAmount { set; get; }

        public char ReplaceFlag { set; get; }

        public double ReplaceRatio { set; get; }

        public double ReplaceBalance { set; get; }

        public int EnableAmount { set; get; }

        public int EnableSell { set; get; }

        public char CodeStatus { set; get; }

        public double UpPrice { set; get; }

        public double DownPrice { set; get; }

        public char ComponentType { set; get; }

        public double LastPrice { set; get; }

        public string SecuMarketCode { set; get; }

        public double RedeemReplaceBalance { set; get; }

        public double ClosePrice { set; get; }

        public int StoreUnit { set; get; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Parser reads the error fields but does not check them, so a reply carrying an error
            // still fills every other property from whatever the unpacker returns.
            this.ErrorNo = unPacker.GetInt("error_no", 0);
            this.ErrorInfo = unPacker.GetStr("error_info", "");
            this.ComponentCode = unPacker.GetStr("component_code", "");
            this.ComponentName = unPacker.GetStr("component_name", "");
            this.ComponentAmount = unPacker.GetInt("component_amount", 0);
            this.ReplaceFlag = unPacker.GetChar("replace_flag", ' ');
            this.ReplaceRatio = unPacker.GetDouble("replace_ratio", 0);
            this.ReplaceBalance = unPacker.GetDouble("replace_balance", 0);
            this.EnableAmount = unPacker.GetInt("enable_amount", 0);
            this.EnableSell = unPacker.GetInt("enable_sell", 0);
            // The key is "codestatus", with no underscore, unlike most keys here; each key must
            // match the packed field name exactly.
            this.CodeStatus = unPacker.GetChar("codestatus", ' ');
            this.UpPrice = unPacker.GetDouble("up_price", 0);
            this.DownPrice = unPacker.GetDouble("down_price", 0);
            this.ComponentType = unPacker.GetChar("component_type", ' ');
            this.LastPrice = unPacker.GetDouble("last_price", 0);
            // This key has no underscore either, like "codestatus" above.
            this.SecuMarketCode = unPacker.GetStr("secumarketcode", "");
            this.RedeemReplaceBalance = unPacker.GetDouble("redeem_replace_balance", 0);
            this.ClosePrice = unPacker.GetDouble("close_price", 0);
            this.StoreUnit = unPacker.GetInt("store_unit", 0);
        }

    }
}
