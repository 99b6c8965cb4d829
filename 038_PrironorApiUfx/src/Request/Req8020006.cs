/*
 * Builds the request packet for function 8020006 from the settable properties. A caller fills the
 * properties, then InitParams writes fourteen field declarations into the given packer, followed
 * by fourteen values in the same order. The field list and the value list therefore line up
 * position by position. Password is never packed as text. Instead, the Pwd property turns it into
 * encoded bytes and that result fills the single raw field. RequestID is not written into the
 * packet.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using A83qES85rpywKVsjn0;


namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 查询普通账户资金
    /// </summary> 
    public class Req8020006 : IApiReq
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

        public string TraderAccount
        {
            get;set;
        }

        /// <summary>
        /// BeginDate and EndDate are packed unchanged as the tenth and eleventh fields, both
        /// declared as TYPE_INT.
        /// </summary>
        public int BeginDate
        {
            get;set;
        }

        public int EndDate
        {
            get;set;
        }

        public string MoneyType
        {
            get;set;
        }

        public char TotalType
        {
            get;set;
        }

        public string LanguageType
        {
            get;set;
        }

        /// <summary>
        /// Nothing is stored here: each read runs Password through Tool.PwdString2Byte and then
        /// Crypto.EncodeExCSharp, so the packed bytes always reflect the current Password.
        /// </summary>
        public byte[] Pwd
        {
            get { return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(this.Password)); }
        }

        /// <summary>
        /// Fixed identifier for this request type, equal to the number in the class name.
        /// </summary>
        public int FunctionID
        {
            get { return 8020006; }
        }

        
        /// <summary>
        /// Every field is declared before any value is added. Each declaration passes the same two
        /// trailing arguments, and each field's name comes from a numeric key given to
        /// aa3ZUEpaWbDgcMjtef.zgnUYztRHj2.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23808), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // This is the only raw field in the layout; it receives the encoded Pwd bytes rather
            // than the Password string.
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22970), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23858), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23882), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2544), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23902), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23926), T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values follow the declaration order exactly: the first field, an int, gets
            // OpBranchNo; the seventh, raw, gets Pwd; and LanguageType fills the fourteenth. Each
            // value's C# type matches its declared field type. Adding, dropping or reordering a
            // field needs the matching change here.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.TraderAccount);
            packer.AddValue(this.BeginDate);
            packer.AddValue(this.EndDate);
            packer.AddValue(this.MoneyType);
            packer.AddValue(this.TotalType);
            packer.AddValue(this.LanguageType);
            
        
        }

    }
}
