/*
 * Holds the inputs of request function 6411001 as settable properties and writes them into a T2
 * packer. It carries the same twelve leading inputs as request 6411000, plus three
 * single-character codes and a double price. A caller sets the properties and then calls
 * InitParams. InitParams declares sixteen typed fields by numeric id and then adds sixteen values
 * in the same order, so each value sits at the position of its declaration. The password is added
 * as bytes computed from Password by the Pwd getter when InitParams reads it.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    public class Req6411001 : IApiReq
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

        public char EntrustBs
        {
            get; set;
        }

        public char FuturesDirection
        {
            get; set;
        }

        public char HedgeType
        {
            get; set;
        }

        /// <summary>
        /// Packed as a double under the sixteenth declared field, with no rounding or range check
        /// in this class.
        /// </summary>
        public double FutuEntrustPrice
        {
            get; set;
        }

        public string Password
        {
            get; set;
        }
        
        /// <summary>
        /// Computed anew on each read by passing Password through Tool.PwdString2Byte and then
        /// Crypto.EncodeExCSharp. Setting Password before InitParams is therefore enough to change
        /// the packed bytes.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }
        
        public Req6411001()
        {
        }

        /// <summary>
        /// A constant equal to the class's number, which the caller uses to tell this request apart
        /// from the others.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 6411001;
            }
        }

        /// <summary>
        /// Reads every property once, so they must be set before this call. All field declarations
        /// are made before any value is added.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Positions one to twelve match the declarations in request 6411000. Positions
            // thirteen to sixteen add three char fields and one double.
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
            // These four declarations pair by position with the last four AddValue calls:
            // EntrustBs, FuturesDirection and HedgeType as chars, then FutuEntrustPrice as a
            // double.
            packer.AddField(252006, T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(256106, T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(256122, T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(306006, T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            //request
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(PtinvestAccount);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // The raw eighth field takes the encoded byte array from Pwd, not the plain Password
            // text.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(FutuCode);
            packer.AddValue(ExchangeType);
            // Three char values in a row; swapping any of them would pair it with another field's
            // id, since only position links a value to its declaration.
            packer.AddValue(EntrustBs);
            packer.AddValue(FuturesDirection);
            packer.AddValue(HedgeType);
            packer.AddValue(FutuEntrustPrice);

       
        }
    }
}
