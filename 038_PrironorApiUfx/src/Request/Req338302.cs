/*
 * Builds a request for function 338302 on a T2 packer. The caller sets the properties, then calls
 * InitParams. InitParams declares sixteen fields and appends one value per field in the same
 * order. The password is held as text and only turned into encoded bytes when Pwd is read during
 * packing, while RequestID and Password themselves are not packed.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    public class Req338302 : IApiReq
    {
    public string UserToken { get; set; }
    public int OpBranchNo { get; set; }
    public char OpEntrustWay { get; set; }
    public string OpStation { get; set; }
    public int BranchNo { get; set; }
    public string ClientId { get; set; }
    public string FundAccount { get; set; }
    /// <summary>
    /// Recomputed on every read: Password is converted to bytes by Tool.PwdString2Byte, then passed
    /// through Crypto.EncodeExCSharp, giving the raw bytes packed under the TYPE_RAW "password"
    /// field.
    /// </summary>
    public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }
    public string FutuExchType { get; set; }
    public string FuturesAccount { get; set; }
    public string FutuCode { get; set; }
    public int EntrustNo { get; set; }
    public char QueryMode { get; set; }
    public char SortDirection { get; set; }
    public int RequestNum { get; set; }
    public string PositionStr { get; set; }

    public int RequestID { get; set; }

    /// <summary>
    /// Plain-text source for Pwd; it is not packed directly, so it must be set before InitParams
    /// runs.
    /// </summary>
    public string Password{get;set;}

    /// <summary>
    /// Fixed function number identifying this request type; it does not depend on any property.
    /// </summary>
    public int FunctionID
    {
        get { return 338302;}
    }

    
    
        /// <summary>
        /// All fields are declared before any value is added, and values follow the field order one
        /// for one. Moving or dropping a line in either list would shift every later value into the
        /// wrong field.
        /// </summary>
        public void InitParams(IT2Packer packer,IT2DataHandler t2 = null)
        {
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000,4);
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("futures_account", T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("query_mode", T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000,4);
            
            packer.AddValue(UserToken);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Pwd is evaluated here, so the password is encoded at pack time from whatever
            // Password holds now.
            packer.AddValue(Pwd);
            packer.AddValue(FutuExchType);
            packer.AddValue(FuturesAccount);
            packer.AddValue(FutuCode);
            packer.AddValue(EntrustNo);
            packer.AddValue(QueryMode);
            packer.AddValue(SortDirection);
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
            
            
        }
    }
}
