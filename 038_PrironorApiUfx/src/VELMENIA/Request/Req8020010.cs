/*
 * Collects the inputs for one request, reports a fixed function number through FunctionID, and
 * writes itself into a T2 packer when InitParams is called. A caller sets the properties first and
 * then calls InitParams, which declares eleven named fields and then appends eleven values in the
 * same order, so the message carries the property values as they stand at that moment. The
 * password is never packed as typed text: InitParams reads Pwd, which converts and encodes
 * Password each time it is read. RequestID stays on the object and is not written into the packed
 * fields.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Block;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.VELMENIA.Request
{
    public class Req8020010 : IApiReq
    {

        /// <summary>
        /// Kept only on the object for callers; InitParams never adds it to the packer, so it does
        /// not appear among the declared fields.
        /// </summary>
        private int requestId;
		
        public int RequestID
        {
            get
            {
                return requestId;
            }
            set
            {
                requestId = value;
            }
        }

        private int opBranchNo;
		
        public int OpBranchNo
        {
            get
            {
                return opBranchNo;
            }
            set
            {
                opBranchNo = value;
            }
        }

        private char opEntrustWay;
		
        public char OpEntrustWay
        {
            get
            {
                return opEntrustWay;
            }
            set
            {
                opEntrustWay = value;
            }
        }

        private string opStation;
		
        public string OpStation
        {
            get
            {
                return opStation;
            }
            set
            {
                opStation = value;
            }
        }

        private int branchNo;
		
        public int BranchNo
        {
            get
            {
                return branchNo;
            }
            set
            {
                branchNo = value;
            }
        }

        private string operatorNo;
		
        public string OperatorNo
        {
            get
            {
                return operatorNo;
            }
            set
            {
                operatorNo = value;
            }
        }

        private char passwordType;
		
        public char PasswordType
        {
            get
            {
                return passwordType;
            }
            set
            {
                passwordType = value;
            }
        }

        /// <summary>
        /// Plain text as set by the caller; the packer receives the encoded bytes from Pwd in its
        /// place, never this string.
        /// </summary>
        private string password;
		
        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
            }
        }

        private string userToken;
		
        public string UserToken
        {
            get
            {
                return userToken;
            }
            set
            {
                userToken = value;
            }
        }

        private string traderId;
		
        public string TraderId
        {
            get
            {
                return traderId;
            }
            set
            {
                traderId = value;
            }
        }

        private int requestNum;
		
        public int RequestNum
        {
            get
            {
                return requestNum;
            }
            set
            {
                requestNum = value;
            }
        }

        private string positionStr;
		
        public string PositionStr
        {
            get
            {
                return positionStr;
            }
            set
            {
                positionStr = value;
            }
        }

		/// <summary>
		/// Built fresh on every read: Password is turned into bytes by Tool.PwdString2Byte and
		/// those bytes go through Crypto.EncodeExCSharp, so nothing is cached and a later change to
		/// Password shows up on the next read.
		/// </summary>
		public byte[] Pwd {
			get {
				return Impl.Crypto.EncodeExCSharp (Extend.Tool.PwdString2Byte (Password));
			}
		}

		/// <summary>
		/// Constant for this class and independent of every property value.
		/// </summary>
		public int FunctionID{
			get{
				return 8020010;
			}
		}

        /// <summary>
        /// Run this after all properties are set, since each value is read exactly once here;
        /// packer must be non-null because AddField is called on it straight away.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Every field is declared with the same two trailing numbers; only name and type vary,
            // and password is the one declared TYPE_RAW because it carries the byte array from Pwd
            // rather than a string.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Values follow the field declarations one for one, op_branch_no first and
            // position_str last, so adding, removing or moving a field means changing both lists
            // at the same position.
            packer.AddValue (OpBranchNo);
            packer.AddValue (OpEntrustWay);
            packer.AddValue (OpStation);
            packer.AddValue (BranchNo);
            packer.AddValue (OperatorNo);
            packer.AddValue (PasswordType);
            // Pwd, not Password, fills the raw password slot, so the conversion and encoding run
            // here, during packing.
            packer.AddValue (Pwd);
            packer.AddValue (UserToken);
            packer.AddValue (TraderId);
            packer.AddValue (RequestNum);
            packer.AddValue (PositionStr);
        }
    }
}
