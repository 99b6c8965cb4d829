/*
 * Holds one 333001 reply as plain get/set properties and fills them from a T2 unpacker. Parser
 * copies the error code, error text and four integer amounts out of the unpacker by field name,
 * passing 0 or an empty string as the fallback for each read. RequestID and TradeUnit are not
 * touched by Parser, so they keep whatever a caller assigns, or 0 and null by default.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
namespace Prironor.Api.Ufx.Response
{
    ///<summary>
    /// Rsp333001
    /// 
    ///</summary>
    public class Rsp333001 : IApiRsp
    {
        /// <summary>
        /// Backing fields for the properties below; requestId and tradeUnit are written only
        /// through their setters, while the rest are also written by Parser.
        /// </summary>
        private int requestId;
        private int errorNo;
        private string errorInfo;
        private int enableAmount;
        private int storeUnit;
        private int highAmount;
        private int enableBuyAmount;
        private string tradeUnit;
        /// <summary>
        /// ûôÓ│
        /// </summary>
        public int RequestID
        {
            get { return requestId; }
            set { requestId = value; }
        }

        /// <summary>
        /// ÚâÜô╗úþáü
        /// </summary>
        public int ErrorNo
        {
            get { return errorNo; }
            set { errorNo = value; }
        }

        /// <summary>
        /// ÚÖÉÕêÂÞç¬µ£¼ÕÅìÚâ¿þáü
        /// </summary>
        public string ErrorInfo
        {
            get { return errorInfo; }
            set { errorInfo = value; }
        }

        /// <summary>
        /// ÕÅ»õ╣░Þé×µò░
        /// </summary>
        public int EnableAmount
        {
            get { return enableAmount; }
            set { enableAmount = value; }
        }

        /// <summary>
        /// Õìòõ陆
        /// </summary>
        public int StoreUnit
        {
            get { return storeUnit; }
            set { storeUnit = value; }
        }

        /// <summary>
        /// ÕÅ»õ╣░µîüõ╗ÊõÞé×þÑ¿µò░ÚçÅ
        /// </summary>
        public int HighAmount
        {
            get { return highAmount; }
            set { highAmount = value; }
        }

        /// <summary>
        /// Þé░õ╗Àõ╣░ÕàÑÕÅ»þö¿õ¢ÖÚóØ
        /// </summary>
        public int EnableBuyAmount
        {
            get { return enableBuyAmount; }
            set { enableBuyAmount = value; }
        }

        /// <summary>
        /// õ║ñµÿôÕìòõ¢ì
        /// </summary>
        public string TradeUnit
        {
            get { return tradeUnit; }
            set { tradeUnit = value; }
        }
        /// <summary>
        /// ÞºúÚØúµô¼Õ║öÕÅéµò░
        /// </summary>
        /// <param name="unPacker">UnPacker</param>
        /// <param name="t2">IT2DataHandler</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Each call looks up one field by its wire name, e.g. "error_no", and stores the int
            // it returns, with 0 passed as the fallback.
            ErrorNo = unPacker.GetInt("error_no", 0);
            // Parser never branches on ErrorNo, so the amounts below are still read when the error
            // code is nonzero.
            ErrorInfo = unPacker.GetStr("error_info", "");
            EnableAmount = unPacker.GetInt("enable_amount", 0);
            StoreUnit = unPacker.GetInt("store_unit", 0);
            EnableBuyAmount = unPacker.GetInt("enable_buy_amount", 0);
            HighAmount = unPacker.GetInt("high_amount", 0);
        }
    }
}
