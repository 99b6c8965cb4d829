/*
 * Holds the inputs of request function 6411000 as settable properties and writes them into a T2
 * packer. A caller fills in the properties and then calls InitParams. InitParams first declares
 * twelve fields, each with a numeric id and a type, and then adds twelve values in the same order.
 * The password is added as the bytes that the Pwd getter derives from Password at the moment
 * InitParams runs.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    public class Req6411000 : IApiReq
    {
        public int RequestID
        {
            get; set;
        }
        
        public int OpBranchNo
        {
            get;set;
        }

        public char OpEntrustWay
        {
            get; set;
        }

        public string OpStation
        {
            get; set;
        }

        public string PtinvestAccount
        {
            get; set;
        }

        public int BranchNo
        {
            get; set;
        }

        public string TradeUnit
        {
            get; set;
        }

        public string OperatorNo
        {
            get; set;
        }

        public char PasswordType
        {
            get; set;
        }

        public string UserToken
        {
            get; set;
        }

        public string ExchangeType
        {
            get; set;
        }

        public string FutuCode
        {
            get; set;
        }

        public char HedgeType
        {
            get; set;
        }

        public string Password
        {
            get; set;
        }
        
        /// <summary>
        /// Derived on every read: Password goes through Tool.PwdString2Byte and then
        /// Crypto.EncodeExCSharp. Nothing is cached, so a change to Password shows up in the next
        /// call to InitParams.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }
        
        public Req6411000()
        {
        }

        /// <summary>
        /// A fixed value, identical to the number in the class name, that the caller reads to
        /// identify this request.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 6411000;
            }
        }

        /// <summary>
        /// Must run on a fresh packer after the properties are set, because it reads each property
        /// once at this point. The declarations come first, then the values.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The twelve declarations line up by position with the twelve AddValue calls below.
            // For example, the first is an int and gets OpBranchNo, and the eighth is raw and gets
            // Pwd.
            packer.AddField(263002, T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(263080, T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(736002, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(752002, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(262004, T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(752011, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(752122, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(263111, T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(263128, T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(422322, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(752002, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(262011, T2PackerFieldType.TYPE_STRING, 16000000, 4);
            //request
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(PtinvestAccount);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // The raw eighth field gets the byte array from Pwd rather than the Password string,
            // so Password is encoded here at packing time.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(FutuCode);
            packer.AddValue(ExchangeType);

        }
    }
}
