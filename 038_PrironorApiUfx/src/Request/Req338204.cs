/*
 * Holds the inputs for request 338204 as settable properties and writes them into an IT2Packer as
 * one record when InitParams is called. InitParams first declares 25 field descriptors and then
 * adds 25 values in the same order; each value's type matches the descriptor at its position. A
 * caller creates the object with the empty constructor, sets the properties it needs, and then
 * passes a packer to InitParams. Any packed property left unset goes in with its default: 0, '\0',
 * 0.0 or null. The plain-text Password is not packed itself; InitParams reads Pwd, which encodes
 * it at that moment.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Besides the stored properties, the class has only three pieces of behaviour: FunctionID, the
    /// computed Pwd and InitParams. A change to the record layout is therefore made in InitParams,
    /// plus a property here if a new value is needed.
    /// </summary>
    public class Req338204 : IApiReq
    {
        private int requestId;
        public int RequestID
        {
            // MethodImplOptions.NoInlining stops the JIT from inlining this accessor, so each read
            // or write is a real call. Every accessor, the constructor and InitParams in this
            // class carry the same attribute.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.requestId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.requestId = value;
            }
        }

        private int opBranchNo;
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

        /// <summary>
        /// This single-character code is packed third, against a TYPE_CHAR descriptor. A char that
        /// is never set stays '\0' and is packed as that value.
        /// </summary>
        private char opEntrustWay;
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

        /// <summary>
        /// OpStation is packed fourth, against a TYPE_STRING descriptor. If it was never set,
        /// packer.AddValue receives null.
        /// </summary>
        private string opStation;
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

        private string ptinvestAccount;
        public string PtinvestAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ptinvestAccount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ptinvestAccount = value;
            }
        }

        /// <summary>
        /// BranchNo is packed fifth as TYPE_INT, apart from OpBranchNo, which goes second. The
        /// class sets neither from the other, so each must be assigned on its own.
        /// </summary>
        private int branchNo;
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

        /// <summary>
        /// FundAccount is packed sixth as a string, directly before the encoded password bytes.
        /// </summary>
        private string fundAccount;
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

        private string operatorNo;
        public string OperatorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.operatorNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.operatorNo = value;
            }
        }

        private char passwordType;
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

        /// <summary>
        /// UserToken is declared after most of the identity fields but is the first value
        /// InitParams adds, matching the first TYPE_STRING descriptor. The packed order comes from
        /// InitParams, not from the order of declarations in this class.
        /// </summary>
        private string userToken;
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

        /// <summary>
        /// ExchangeType and FutuCode are packed eighth and ninth, each against a TYPE_STRING
        /// descriptor.
        /// </summary>
        private string exchangeType;
        public string ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.exchangeType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.exchangeType = value;
            }
        }

        private string futuCode;
        public string FutuCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.futuCode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.futuCode = value;
            }
        }

        /// <summary>
        /// EntrustBs, FuturesDirection and HedgeType are packed tenth to twelfth. Their three
        /// consecutive TYPE_CHAR descriptors must stay in step with these three AddValue calls.
        /// </summary>
        private char entrustBs;
        public char EntrustBs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustBs;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustBs = value;
            }
        }

        private char futuresDirection;
        public char FuturesDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.futuresDirection;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.futuresDirection = value;
            }
        }

        private char hedgeType;
        public char HedgeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.hedgeType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.hedgeType = value;
            }
        }

        /// <summary>
        /// EntrustAmount is declared before EntrustPrice but packed after it, at position 14 under
        /// TYPE_INT. Swapping the two AddValue calls would put a double under that INT descriptor
        /// and an int under the DOUBLE at position 13.
        /// </summary>
        private int entrustAmount;
        public int EntrustAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustAmount = value;
            }
        }

        /// <summary>
        /// EntrustPrice is packed thirteenth, against the first of the two TYPE_DOUBLE descriptors.
        /// The class does no rounding or range check on it.
        /// </summary>
        private double entrustPrice;
        public double EntrustPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustPrice = value;
            }
        }

        private string ptEntrustProp;
        public string PtEntrustProp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ptEntrustProp;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ptEntrustProp = value;
            }
        }

        /// <summary>
        /// TimeCondition is packed sixteenth as TYPE_CHAR. ValidDate sits between it and
        /// VolumeCondition in the packed order.
        /// </summary>
        private char timeCondition;
        public char TimeCondition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.timeCondition;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.timeCondition = value;
            }
        }

        /// <summary>
        /// VolumeCondition is packed eighteenth as TYPE_CHAR, directly after ValidDate.
        /// </summary>
        private char volumeCondition;
        public char VolumeCondition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.volumeCondition;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.volumeCondition = value;
            }
        }

        /// <summary>
        /// FexMinVolume is the last value packed, the 25th, and matches the final TYPE_INT
        /// descriptor.
        /// </summary>
        private int fexMinVolume;
        public int FexMinVolume
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.fexMinVolume;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.fexMinVolume = value;
            }
        }

        private string schemeNo;
        public string SchemeNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.schemeNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.schemeNo = value;
            }
        }

        private string schemedetailNo;
        public string SchemedetailNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.schemedetailNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.schemedetailNo = value;
            }
        }

        private int directNo;
        public int DirectNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.directNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.directNo = value;
            }
        }

        private int batchNo;
        public int BatchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.batchNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.batchNo = value;
            }
        }

        /// <summary>
        /// EntrustReference is packed 24th as a string, just before FexMinVolume.
        /// </summary>
        private string entrustReference;
        public string EntrustReference
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustReference;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustReference = value;
            }
        }

        private string combiNo;
        public string CombiNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.combiNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.combiNo = value;
            }
        }

        /// <summary>
        /// SpringPrice is packed fifteenth, against the second TYPE_DOUBLE descriptor, directly
        /// after EntrustAmount.
        /// </summary>
        private double springPrice;
        public double SpringPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.springPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.springPrice = value;
            }
        }

        /// <summary>
        /// ValidDate is an int packed seventeenth as TYPE_INT. This class checks neither its range
        /// nor its format.
        /// </summary>
        private int validDate;
        public int ValidDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.validDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.validDate = value;
            }
        }

        /// <summary>
        /// WeaveType is packed nineteenth as TYPE_CHAR, directly before the run of five string
        /// values that ends with EntrustReference.
        /// </summary>
        private char weaveType;
        public char WeaveType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.weaveType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.weaveType = value;
            }
        }

        /// <summary>
        /// SecondCode, ArbitCode and EntrustOccasion are packed 21st to 23rd, each as TYPE_STRING,
        /// after PtEntrustProp at 20th.
        /// </summary>
        private string secondCode;
        public string SecondCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.secondCode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.secondCode = value;
            }
        }

        private string arbitCode;
        public string ArbitCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.arbitCode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.arbitCode = value;
            }
        }

        private string entrustOccasion;
        public string EntrustOccasion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entrustOccasion;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entrustOccasion = value;
            }
        }

        /// <summary>
        /// This holds the password as plain text. Only the encoded form from Pwd is handed to the
        /// packer, so changing Password before InitParams changes what gets packed.
        /// </summary>
        private string password;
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


        /// <summary>
        /// Pwd is recomputed on every read and never cached. The text goes through
        /// Tool.PwdString2Byte and the result through Crypto.EncodeExCSharp. It has no setter, so
        /// the only way to change it is through Password.
        /// </summary>
        public byte[] Pwd { [MethodImpl(MethodImplOptions.NoInlining)] get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }


        /// <summary>
        /// The constructor sets nothing, so every field starts at its default until a caller
        /// assigns it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req338204()
        {
        }

        /// <summary>
        /// This returns the constant 338204, the same number as in the class name, whatever the
        /// object's state.
        /// </summary>
        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 338204; }
        }

        /// <summary>
        /// Declares the record layout, then fills one row. The 25 AddField calls come first and the
        /// 25 AddValue calls follow in matching order and type. Adding, removing or reordering a
        /// field means changing both lists at the same position. The t2 argument is optional and
        /// not read here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Every descriptor passes the same trailing arguments, 16000000 and 4, and differs
            // only in the name it gets from A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2 and
            // in its type.
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(928), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // This TYPE_RAW descriptor is the seventh and pairs with the byte array from Pwd. It
            // is the only raw field in the record.
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5820), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3234), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1206), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2568), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2606), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // This is the first TYPE_DOUBLE descriptor, paired with EntrustPrice. The second, two
            // lines below, pairs with SpringPrice, with the INT for EntrustAmount between them.
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3060), T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1460), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3412), T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2702), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(15078), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2666), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3332), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1706), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3386), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3356), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10824), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(12952), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3166), T2PackerFieldType.TYPE_INT, 16000000, 4);

            // The values start here, in the same order as the descriptors above. The first is the
            // user token, which goes under the first TYPE_STRING descriptor.
            packer.AddValue(this.UserToken);
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.FundAccount);
            // Reading Pwd at this point runs the encoding, so the packed bytes reflect Password as
            // it stands when InitParams is called.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.EntrustBs);
            packer.AddValue(this.FuturesDirection);
            packer.AddValue(this.HedgeType);
            // Price comes before amount here, unlike the property order, to match the DOUBLE, INT,
            // DOUBLE descriptors at positions 13 to 15.
            packer.AddValue(this.EntrustPrice);
            packer.AddValue(this.EntrustAmount);
            packer.AddValue(this.SpringPrice);
            packer.AddValue(this.TimeCondition);
            packer.AddValue(this.ValidDate);
            packer.AddValue(this.VolumeCondition);
            packer.AddValue(this.WeaveType);
            packer.AddValue(this.PtEntrustProp);
            packer.AddValue(this.SecondCode);
            packer.AddValue(this.ArbitCode);
            packer.AddValue(this.EntrustOccasion);
            packer.AddValue(this.EntrustReference);
            // This final value completes the row; with 25 values for 25 descriptors, each position
            // has exactly one value.
            packer.AddValue(this.FexMinVolume);
        }
    }
}
