/*
 * Describes request 8106005: its properties hold the call's parameters, and InitParams writes them
 * into a T2 packer as seventeen named fields followed by their seventeen values. The password is
 * not sent as the plain Password string; it goes through Pwd, which turns it into bytes for the
 * raw "password" field. FunctionID gives the fixed number 8106005 for this request. RequestID is
 * not one of the packed fields.
 */
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Request
{
    public class Req8106005 : IApiReq
    {
         public int  RequestID  { get; set; }
         public int  OpBranchNo { get; set; }
         public char OpEntrustWay { get; set; }
         public string OpStation { get; set; }
         public int  BranchNo { get; set; }
         public string OperatorNo { get; set; }
         public string Password { get; set; }
         public string UserToken { get; set; }
         public string TradeUnit { get; set; }
         public string TraderId { get; set; }
         public string ProdAccount { get; set; }
         public string BrokerId { get; set; }
         public char AccessPlatType { get; set; }
         public string FundAccount { get; set; }
         public string FutuCode { get; set; }
         public string ExchangeType { get; set; }
         public int  RequestNum { get; set; }
         public string PositionStr { get; set; }
         /// <summary>
         /// Rebuilt from Password on every read: the string goes through Tool.PwdString2Byte, then
         /// Crypto.EncodeExCSharp, so changing Password changes what is packed next.
         /// </summary>
         public byte[] Pwd
         {
         		get
         		{
               return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
             }
         }
         /// <summary>
         /// Fixed for every instance; it matches the class name's number.
         /// </summary>
         public int FunctionID
         {
             get
             {
                 return 8106005;
             }
         }
         /// <summary>
         /// Every field is declared before any value is added, and the t2 argument is not read
         /// here.
         /// </summary>
         public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
         {
              // Every field is declared with the same two trailing arguments; only the name and
              // type differ. The password field is TYPE_RAW because it carries the byte array from
              // Pwd rather than a string.
              packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
              packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
              packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
              packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
              packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
              packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
              packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
              packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
              packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
              packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
              packer.AddField("broker_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
              packer.AddField("access_plat_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
              packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
              packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
              packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
              packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
              packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                // AddValue takes no field name, so values must follow the same order as the
                // AddField calls above. Adding, removing or moving a field needs the matching
                // change in both lists, or values end up under the wrong names.
                packer.AddValue(OpBranchNo);
                packer.AddValue(OpEntrustWay);
                packer.AddValue(OpStation);
                packer.AddValue(BranchNo);
                packer.AddValue(OperatorNo);
                // Packs the encoded bytes from Pwd, not Password itself.
                packer.AddValue(Pwd);
                packer.AddValue(UserToken);
                packer.AddValue(TradeUnit);
                packer.AddValue(TraderId);
                packer.AddValue(ProdAccount);
                packer.AddValue(BrokerId);
                packer.AddValue(AccessPlatType);
                packer.AddValue(FundAccount);
                packer.AddValue(FutuCode);
                packer.AddValue(ExchangeType);
                packer.AddValue(RequestNum);
                packer.AddValue(PositionStr);
         }
         public Req8106005()
         {
         }
    }
}
