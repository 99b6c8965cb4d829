/*
 * Gathers the inputs for a second request of the same pattern and packs them into a T2 packer
 * through InitParams, with FunctionID fixed to its own number. Callers set the properties and then
 * call InitParams, which declares eleven fields and appends eleven values in matching order.
 * Compared with Req8020010 it drops password_type, request_num and position_str, adds
 * trader_account, money_type and operator_kind, and declares branch_no after user_token instead of
 * after op_station. As there, the password travels as the encoded bytes from Pwd, and RequestID is
 * not packed.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.VELMENIA.Request
{
    public class Req8020011 : IApiReq
    {

        /// <summary>
        /// Held on the object only; InitParams does not write it into the packer.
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

        /// <summary>
        /// Plain text from the caller; only the encoded form from Pwd reaches the packer.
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

        /// <summary>
        /// Packed after user_token in this class, unlike Req8020010 where it follows op_station;
        /// its place in InitParams decides its slot in the message.
        /// </summary>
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

        private string traderAccount;
		
        public string TraderAccount
        {
            get
            {
                return traderAccount;
            }
            set
            {
                traderAccount = value;
            }
        }

        private string moneyType;
		
        public string MoneyType
        {
            get
            {
                return moneyType;
            }
            set
            {
                moneyType = value;
            }
        }

        private char operatorKind;
		
        public char OperatorKind
        {
            get
            {
                return operatorKind;
            }
            set
            {
                operatorKind = value;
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

		/// <summary>
		/// Recomputed on each read by converting Password with Tool.PwdString2Byte and encoding the
		/// result with Crypto.EncodeExCSharp, so it always reflects the current Password and
		/// nothing is stored.
		/// </summary>
		public byte[] Pwd {
			get {
				return Impl.Crypto.EncodeExCSharp (Extend.Tool.PwdString2Byte (Password));
			}
		}

		/// <summary>
		/// Fixed for this class and not affected by any property.
		/// </summary>
		public int FunctionID{
			get{
				return 8020011;
			}
		}

        /// <summary>
        /// Call after every property is set, because each value is read once here; packer must be
        /// non-null since AddField is called on it immediately.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The declaration order below defines the field layout: password is declared TYPE_RAW
            // for the encoded bytes, and the three char and int fields use their own types while
            // the rest are strings.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_kind", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Each value lines up with the field declared at the same position, op_branch_no first
            // and trader_id last; a change to one list needs the matching change to the other.
            packer.AddValue (OpBranchNo);
            packer.AddValue (OpEntrustWay);
            packer.AddValue (OpStation);
            packer.AddValue (OperatorNo);
            // The encoded Pwd bytes, not the Password string, go into the raw password slot, so
            // encoding happens at this step.
            packer.AddValue (Pwd);
            packer.AddValue (UserToken);
            packer.AddValue (BranchNo);
            packer.AddValue (TraderAccount);
            packer.AddValue (MoneyType);
            packer.AddValue (OperatorKind);
            packer.AddValue (TraderId);
		}
	}
}
