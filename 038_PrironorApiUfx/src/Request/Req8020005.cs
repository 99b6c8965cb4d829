/*
 * Packs a request for function 8020005 made of branch, operator, password type, password and token
 * fields. It is laid out like Req8020003 except that it has no trade unit and no =SS_PRDT= field,
 * so eight fields are declared and eight values are added. Callers set the properties and then
 * call InitParams. InitParams reads Pwd, which encodes Password at that moment, so Password must
 * be set before packing. RequestID is kept on the instance and is not packed.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 重设资金账户密码
    /// </summary>

    public class Req8020005 : IApiReq
    {
        /// <summary>
        /// 8020005
        /// </summary>
        public int FunctionID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Constant with no setter; it is the number this class reports, and it differs
                // from Req8020003's 8020003.
                return (8020005);
            }
        }

        /// <summary>
        /// Exposed through RequestID only and not added to the packer.
        /// </summary>
        private int requestId;

        /// <summary>
        /// Goes into =BRANCH_NO=, not =SS_BRCH=; branchNo fills =SS_BRCH=.
        /// </summary>
        private int opBranchNo;

        /// <summary>
        /// Packed as a char into =ENTRUST_WAY=; left unset, it is '\0'.
        /// </summary>
        private char opEntrustWay;

        /// <summary>
        /// Packed as a string into =STATION_ADDR=.
        /// </summary>
        private string opStation;

        /// <summary>
        /// Packed into =SS_BRCH=, the fourth field.
        /// </summary>
        private int branchNo;

        /// <summary>
        /// Packed as a string into =SS_ENTR=, directly followed by the password type because there
        /// is no trade unit field.
        /// </summary>
        private string operatorNo;

        /// <summary>
        /// Packed as a char into =SS_PASS_TYPE=.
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
                // Rebuilt on each read from the current Password: Tool.PwdString2Byte gives the
                // bytes and Crypto.EncodeExCSharp encodes them. Nothing is cached between reads.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        /// <summary>
        /// Declares the eight-field layout, then adds the values in the same order. The t2 argument
        /// is not used in the body.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitParams(Prironor.Api.Ufx.Comm.IT2Packer packer, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
                //REQUEST
                
                packer.AddField("=BRANCH_NO=", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
                
                packer.AddField("=ENTRUST_WAY=", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                
                packer.AddField("=STATION_ADDR=", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
                
                // Filled by BranchNo, while =BRANCH_NO= receives OpBranchNo.
                packer.AddField("=SS_BRCH=", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
                
                packer.AddField("=SS_ENTR=", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
                
                packer.AddField("=SS_PASS_TYPE=", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                
                // Raw type because the value added for it is the encoded byte array from Pwd.
                packer.AddField("=SS_ENST_PASS=", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
                
                packer.AddField("=SS_USER_TOKEN=", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
                

            // One value per AddField call, in the same order. Keep both lists in step when a field
            // changes, or values will sit under the wrong field names.
            packer.AddValue(OpBranchNo);
            
            packer.AddValue(OpEntrustWay);
            
            packer.AddValue(OpStation);
            
            packer.AddValue(BranchNo);
            
            packer.AddValue(OperatorNo);
            
            packer.AddValue(PasswordType);
            
            // The password is encoded here, at packing time, from the Password value current when
            // InitParams is called.
            packer.AddValue(Pwd);
            
            packer.AddValue(UserToken);
        }
                

        /// <summary>
        /// 重设资金账户密码
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Req8020005()
        {
            // Runs for every new instance, before any property is assigned.
            StaticHandlers.Init();
        }
    }
}
