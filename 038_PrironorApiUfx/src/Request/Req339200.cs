/*
 * Holds the inputs of one request with function number 339200 and writes them into a T2 packer as
 * sixteen typed fields. Callers fill the properties and then call InitParams, which declares all
 * sixteen fields and then appends the sixteen values in the same order. The password is sent as
 * the byte array derived by Pwd rather than the Password string, and PositionStr is written under
 * the locate-entry-string field instead of one named after it. RequestID is kept on the object but
 * InitParams does not pack it.
 */
namespace Prironor.Api.Ufx.Request
{
    using Prironor.Api.Ufx.Extend;
    using Prironor.Api.Ufx.Impl;
    using Prironor.Api.Ufx.T2Conn;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Built like Req338418: settable properties, a derived Pwd, a constant FunctionID and an
    /// InitParams that writes every property except RequestID; nothing checks values, so an unset
    /// int goes out as 0, an unset char as '\0' and an unset string as null.
    /// </summary>
    public class Req339200 : IApiReq
    {
        /// <summary>
        /// InitParams does not write this value into the packer.
        /// </summary>
        private int requestID;
        /// <summary>
        /// Packed as the first field, ahead of the entrust way, which the positional pairing in
        /// InitParams depends on.
        /// </summary>
        private int opBranchNo;
        private char opEntrustWay;
        private string opStation;
        private int branchNo;
        private string clientId;
        private string fundAccount;
        /// <summary>
        /// Kept as entered; only its converted bytes from Pwd are packed.
        /// </summary>
        private string password;
        /// <summary>
        /// Sent as its own TYPE_CHAR field next to the password bytes; it plays no part in how Pwd
        /// is computed.
        /// </summary>
        private char passwordType;
        private string userToken;
        private string moneyType;
        /// <summary>
        /// BeginDate and EndDate are plain ints packed with TYPE_INT; no conversion, ordering check
        /// between them or range check happens here.
        /// </summary>
        private int beginDate;
        private int endDate;
        /// <summary>
        /// Packed under T2_map_locate_entry_string; the property name and the field constant
        /// differ, so trace it by that constant.
        /// </summary>
        private string positionStr;
        private char queryMode;
        /// <summary>
        /// Passed through unchanged with TYPE_INT; nothing here bounds it, so 0 or a negative
        /// number is sent as given.
        /// </summary>
        private int requestNum;
        /// <summary>
        /// A single string packed with TYPE_STRING; nothing here splits it or validates it.
        /// </summary>
        private string enBusinessFlag;

        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.requestID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.requestID = value;
            }
        }

        public int OpBranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.opBranchNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.opBranchNo = value;
            }
        }

        public char OpEntrustWay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.opEntrustWay;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.opEntrustWay = value;
            }
        }

        public string OpStation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.opStation;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.opStation = value;
            }
        }

        public int BranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.branchNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.branchNo = value;
            }
        }

        public string ClientId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.clientId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.clientId = value;
            }
        }

        public string FundAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.fundAccount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.fundAccount = value;
            }
        }

        public string Password
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.password;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.password = value;
            }
        }

        public char PasswordType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.passwordType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.passwordType = value;
            }
        }

        public string UserToken
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.userToken;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.userToken = value;
            }
        }

        public string MoneyType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.moneyType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.moneyType = value;
            }
        }

        public int BeginDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.beginDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.beginDate = value;
            }
        }

        public int EndDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.endDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.endDate = value;
            }
        }

        public string PositionStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.positionStr;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.positionStr = value;
            }
        }

        public char QueryMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.queryMode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.queryMode = value;
            }
        }

        public int RequestNum
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.requestNum;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.requestNum = value;
            }
        }

        public string EnBusinessFlag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.enBusinessFlag;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.enBusinessFlag = value;
            }
        }

        /// <summary>
        /// Recomputed on every read: Tool.PwdString2Byte converts Password to bytes and
        /// Crypto.EncodeExCSharp converts those again; nothing is cached and there is no setter, so
        /// the value always follows the current Password.
        /// </summary>
        public byte[] Pwd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        /// <summary>
        /// Constant 339200 whatever the properties hold.
        /// </summary>
        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 339200;
            }
        }

        /// <summary>
        /// Writes the request in two passes, first the sixteen field declarations and then the
        /// sixteen values; the value at position N is meant for the field declared at position N,
        /// so both lists must change together and stay the same length.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null)
        {
            // Each TYPE_ matches the C# type of the property written at the same position below:
            // int with TYPE_INT, char with TYPE_CHAR, string with TYPE_STRING and byte[] with
            // TYPE_RAW; changing a property's type means changing its constant here too.
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_op_branch_no, Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_entrust_way, Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_op_station, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_branch_no, Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_client_id, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_fund_account, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // TYPE_RAW because the value added for this field is the byte[] from Pwd.
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_password, Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_password_type, Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_user_token, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_money_type, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_begin_date, Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_end_date, Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            // This is the field that receives PositionStr, the thirteenth value below.
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_locate_entry_string, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_query_mode, Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_request_num, Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(Prironor.Api.Ufx.T2Field.T2_map_en_business_flag, Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Values follow the declaration order above exactly; swapping two lines here would
            // send each value under the other's field constant.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // Reading Pwd runs the password conversion now, so Password has to be set before
            // InitParams is called.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.MoneyType);
            packer.AddValue(this.BeginDate);
            packer.AddValue(this.EndDate);
            // Thirteenth value, matching T2_map_locate_entry_string in the declaration list.
            packer.AddValue(this.PositionStr);
            packer.AddValue(this.QueryMode);
            packer.AddValue(this.RequestNum);
            // Sixteenth and last value, closing the pairing with the sixteenth declared field.
            packer.AddValue(this.EnBusinessFlag);
        }
    }
}
