/*
 * Builds the request packet for function 8020007. InitParams declares nine fields and then adds
 * nine values in the same order. The first eight fields use the same name keys, types and values
 * as Req8020006, and a ninth string field carries TradeUnit. The Pwd property encodes Password and
 * fills the one raw field, while RequestID stays out of the packet.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using A83qES85rpywKVsjn0;


namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 查询股票账户资金
    /// </summary> 
    public class Req8020007 : IApiReq
    {
        /// <summary>
        /// Request ID
        /// </summary>
        public int RequestID
        {
            get;set;
        }

        public int OpBranchNo
        {
            get;set;
        }

        public char OpEntrustWay
        {
            get;set;
        }

        public string OpStation
        {
            get;set;
        }

        /// <summary>
        /// Branch No
        /// </summary>
        public int BranchNo
        {
            get;set;
        }

        /// <summary>
        /// Operator No
        /// </summary>
        public string OperatorNo
        {
            get;set;
        }

        public char PasswordType
        {
            get;set;
        }

        public string Password
        {
            get;set;
        }

        public string UserToken
        {
            get;set;
        }

        public string TradeUnit
        {
            get;set;
        }

        /// <summary>
        /// Recomputed from Password on every read via Tool.PwdString2Byte and
        /// Crypto.EncodeExCSharp; this encoded form, not the text, is what gets packed.
        /// </summary>
        public byte[] Pwd
        {
            get { return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(this.Password)); }
        }

        /// <summary>
        /// Fixed identifier for this request type, matching the class name.
        /// </summary>
        public int FunctionID
        {
            get { return 8020007; }
        }

        
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23808), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // This is the only field that differs from the 8020006 layout: a string field under
            // its own key that receives TradeUnit.
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2106), T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // The value order must mirror the declarations above, so TradeUnit comes last to fill
            // the ninth field.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.TradeUnit);
            
        
        }

    }
}
