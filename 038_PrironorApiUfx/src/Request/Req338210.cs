/*
 * Carries the inputs of one call to function 338210 and writes them into a T2 packer. Callers fill
 * the public properties, then InitParams declares eighteen named, typed fields and appends one
 * value per field in the same order, giving a one-row request. The password is the only value
 * changed on the way: Pwd turns the plain Password string into encoded bytes.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    public class Req338210 : T2Conn.IApiReq
    {
        /// <summary>
        /// RequestID is not written by InitParams, so it is not among the packed fields.
        /// </summary>
        public int RequestID { get; set; }

        public int OpBranchNo { get; set; }

        public char OpEntrustWay { get; set; }

        public string OpStation { get; set; }

        public int BranchNo { get; set; }

        public string ClientId { get; set; }

        public string FundAccount { get; set; }

        public string Password { get; set; }

        public string UserToken { get; set; }

        public string FutuExchType { get; set; }

        public string FuturesAccount { get; set; }

        public string ArbitCode { get; set; }

        public string FutuCode { get; set; }

        public string SecondCode { get; set; }

        public char EntrustBs { get; set; }

        public char FuturesDirection { get; set; }

        public char HedgeType { get; set; }

        public double FutuEntrustPrice { get; set; }

        public char WeaveType { get; set; }
        /// <summary>
        /// Recomputed on every read: Password is first converted to bytes and then encoded, and
        /// nothing is cached, so changing Password changes the next packed value.
        /// </summary>
        public byte[] Pwd
        {
            get { return Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(this.Password)); }
        }


        #region IApiReq 成员

        /// <summary>
        /// A fixed number matching the class name, which identifies the function the packed fields
        /// are meant for.
        /// </summary>
        public int FunctionID
        {
            get { return 338210; }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Every field is declared before any value is added, so the packer receives the names
            // and types first and then the row.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared raw rather than as a string because the value supplied for it is the byte
            // array from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futures_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("second_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("futures_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("futu_entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("weave_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

            // AddValue takes no field name, so each value lands in the field at the same position;
            // keep this list in the exact order of the AddField calls above, or values shift into
            // the wrong fields.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.FutuExchType);
            packer.AddValue(this.FuturesAccount);
            packer.AddValue(this.ArbitCode);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.SecondCode);
            packer.AddValue(this.EntrustBs);
            packer.AddValue(this.FuturesDirection);
            packer.AddValue(this.HedgeType);
            packer.AddValue(this.FutuEntrustPrice);
            packer.AddValue(this.WeaveType);

        }
        #endregion

    }
}
