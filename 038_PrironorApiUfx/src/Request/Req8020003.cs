/*
 * Packs a request for function 8020003 made of branch, operator, trade unit, password type,
 * password and token fields. Callers set the plain properties first and then pass a packer to
 * InitParams. InitParams declares nine fields and then adds one value per field, in the same
 * order. The password is never packed as text: the Pwd getter converts Password to bytes and
 * encodes them when InitParams reads it, so Password has to be set before that call. RequestID is
 * held for the caller and is not written by InitParams.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 修改资金账户密码
    /// </summary>

    public class Req8020003 : IApiReq
    {
        /// <summary>
        /// 8020003
        /// </summary>
        public int FunctionID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // The getter has no setter and no state, so every instance of this class reports
                // this same number. Req8020005 differs here and by having no trade unit field.
                return (8020003);
            }
        }

        /// <summary>
        /// Exposed through RequestID only; none of the packed fields takes this value.
        /// </summary>
        private int requestId;

        /// <summary>
        /// Goes into =BRANCH_NO=, the first packed field. It is separate from branchNo, which goes
        /// into =SS_BRCH=.
        /// </summary>
        private int opBranchNo;

        /// <summary>
        /// Packed as a single char into =ENTRUST_WAY=; if it is never set, the default char '\0' is
        /// what gets added.
        /// </summary>
        private char opEntrustWay;

        /// <summary>
        /// Packed as a string into =STATION_ADDR=.
        /// </summary>
        private string opStation;

        /// <summary>
        /// Packed into =SS_BRCH=, the fourth field, after the three op values.
        /// </summary>
        private int branchNo;

        /// <summary>
        /// Packed as a string into =SS_ENTR=.
        /// </summary>
        private string operatorNo;

        /// <summary>
        /// Packed into =SS_PRDT=. This is the one field Req8020005 does not declare.
        /// </summary>
        private string tradeUnit;

        /// <summary>
        /// Packed as a char into =SS_PASS_TYPE=, just before the encoded password.
        /// </summary>
        private char passwordType;

        /// <summary>
        /// 密码原始明码，如果该接口此字段需要加密，请先加密后再传送。 =SS_ENCODE= 值为EncodeExCSharp(Password)
        /// </summary>
        private string password;

        /// <summary>
        /// Packed last, into =SS_USER_TOKEN=.
        /// </summary>
        private string userToken;

        /// <summary>
        /// 函数序列号
        /// </summary>
        public int RequestID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Holds the caller's request number; nothing in this class reads it.
                return requestId;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                requestId = value;
            }
        }

        public int OpBranchNo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return opBranchNo;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                opBranchNo = value;
            }
        }

        public char OpEntrustWay
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return opEntrustWay;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                opEntrustWay = value;
            }
        }

        public string OpStation
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return opStation;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                opStation = value;
            }
        }

        public int BranchNo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return branchNo;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                branchNo = value;
            }
        }

        public string OperatorNo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return operatorNo;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                operatorNo = value;
            }
        }

        public string TradeUnit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return tradeUnit;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                tradeUnit = value;
            }
        }

        public char PasswordType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return passwordType;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                passwordType = value;
            }
        }

        /// <summary>
        /// SS_ENST_PASS
        /// </summary>
        public string Password
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return password;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                password = value;
            }
        }

        public string UserToken
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return userToken;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                userToken = value;
            }
        }

        /// <summary>
        /// 加密字段，取=SS_ENST_PASS=字段，返回Bytes加密数据
        /// </summary>
        public byte[] Pwd
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Computed again on every read and never stored: Tool.PwdString2Byte turns the
                // current Password string into bytes, and Crypto.EncodeExCSharp encodes those
                // bytes. A change to Password therefore shows up in the next read of Pwd.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        /// <summary>
        /// Writes the field layout to the packer first and the values second. The t2 argument is
        /// not used in the body.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitParams(Prironor.Api.Ufx.Comm.IT2Packer packer, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
                //REQUEST
                
                packer.AddField("=BRANCH_NO=", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
                
                // Declared as a char field to match the char OpEntrustWay value added second.
                packer.AddField("=ENTRUST_WAY=", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                
                packer.AddField("=STATION_ADDR=", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
                
                // This field receives BranchNo, while =BRANCH_NO= above receives OpBranchNo.
                packer.AddField("=SS_BRCH=", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
                
                packer.AddField("=SS_ENTR=", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
                
                packer.AddField("=SS_PRDT=", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
                
                packer.AddField("=SS_PASS_TYPE=", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                
                // Declared as raw because its value is the encoded byte array from Pwd, not the
                // Password string.
                packer.AddField("=SS_ENST_PASS=", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
                
                packer.AddField("=SS_USER_TOKEN=", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
                

            // The AddValue calls run in the same order as the AddField calls above, one value per
            // field. Adding, removing or moving a field means making the matching change in this
            // list.
            packer.AddValue(OpBranchNo);
            
            packer.AddValue(OpEntrustWay);
            
            packer.AddValue(OpStation);
            
            packer.AddValue(BranchNo);
            
            packer.AddValue(OperatorNo);
            
            packer.AddValue(TradeUnit);
            
            packer.AddValue(PasswordType);
            
            // Reading Pwd here runs the encoding, using whatever Password holds at the moment
            // InitParams is called.
            packer.AddValue(Pwd);
            
            packer.AddValue(UserToken);
        }
                

        /// <summary>
        /// 修改资金账户密码
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Req8020003()
        {
            // Runs on each construction, before the caller sets any property.
            StaticHandlers.Init();
        }
    }
}
