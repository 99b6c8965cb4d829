/*
 * Builds the request for function 338202, which carries futures order parameters such as account,
 * contract code, direction, open/close flag, hedge flag, quantity and price. A caller fills the
 * properties, then calls InitParams. InitParams first declares 19 input fields on the packer, then
 * adds 19 values in the same order, so each value lines up with its field by position. The
 * password is never packed as text: the Pwd property turns Password into bytes, and those bytes
 * are sent as the single raw field.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// A plain property bag. Every setter stores the value as given, with no checks, so null
    /// strings and out-of-range numbers reach the packer unchanged.
    /// </summary>
    public class Req338202 : Prironor.Api.Ufx.T2Conn.IApiReq
    {
        /// <summary>
        /// InitParams does not pack this value. It travels beside the packed fields rather than
        /// inside them.
        /// </summary>
        private int _requestId;
        public int RequestID
        {
            get
            {
                return this._requestId;
            }
            set
            {
                this._requestId = value;
            }
        }

	    /// <summary>
	    /// 用户token
	    /// </summary>
	    private string _userToken;
	    public string UserToken {
		get { return _userToken; }
		set { _userToken = value; }
	    }

	    /// <summary>
	    /// 操作营业部
	    /// </summary>
	    private int _opBranchNo;
	    public int OpBranchNo {
		get { return _opBranchNo; }
		set { _opBranchNo = value; }
	    }

	    /// <summary>
	    /// 操作方式
	    /// </summary>
	    private char _opEntrustWay;
	    public char OpEntrustWay {
		get { return _opEntrustWay; }
		set { _opEntrustWay = value; }
	    }

	    /// <summary>
	    /// 委托站点
	    /// </summary>
	    private string _opStation;
	    public string OpStation {
		get { return _opStation; }
		set { _opStation = value; }
	    }

	    /// <summary>
	    /// 营业部代码
	    /// </summary>
	    private int _branchNo;
	    public int BranchNo {
		get { return _branchNo; }
		set { _branchNo = value; }
	    }

	    /// <summary>
	    /// 客户代码
	    /// </summary>
	    private string _clientId;
	    public string ClientId {
		get { return _clientId; }
		set { _clientId = value; }
	    }

	    /// <summary>
	    /// 资金账号
	    /// </summary>
	    private string _fundAccount;
	    public string FundAccount {
		get { return _fundAccount; }
		set { _fundAccount = value; }
	    }

	    /// <summary>
	    /// 交易密码
	    /// </summary>
	    private string _password;
	    public string Password {
		get { return _password; }
		set { _password = value; }
	    }

	    /// <summary>
	    /// 交易类别
	    /// </summary>
	    private string _futuExchType;
	    public string FutuExchType {
		get { return _futuExchType; }
		set { _futuExchType = value; }
	    }

	    /// <summary>
	    /// 期货账号
	    /// </summary>
	    private string _futuresAccount;
	    public string FuturesAccount {
		get { return _futuresAccount; }
		set { _futuresAccount = value; }
	    }

	    /// <summary>
	    /// 期货合约代码
	    /// </summary>
	    private string _futuCode;
	    public string FutuCode {
		get { return _futuCode; }
		set { _futuCode = value; }
	    }

	    /// <summary>
	    /// 期货委托方向
	    /// </summary>
	    private char _entrustBs;
	    public char EntrustBs {
		get { return _entrustBs; }
		set { _entrustBs = value; }
	    }

	    /// <summary>
	    /// 开平标志
	    /// </summary>
	    private char _futuresDirection;
	    public char FuturesDirection {
		get { return _futuresDirection; }
		set { _futuresDirection = value; }
	    }

	    /// <summary>
	    /// 投套取保标志
	    /// </summary>
	    private char _hedgeType;
	    public char HedgeType {
		get { return _hedgeType; }
		set { _hedgeType = value; }
	    }

	    /// <summary>
	    /// Packed as the 15th field, typed TYPE_INT. Being an int, it holds whole quantities only.
	    /// </summary>
	    private int _entrustAmount;
	    public int EntrustAmount {
		get { return _entrustAmount; }
		set { _entrustAmount = value; }
	    }

	    /// <summary>
	    /// 委托价格
	    /// </summary>
	    private double _futuEntrustPrice;
	    public double FutuEntrustPrice {
		get { return _futuEntrustPrice; }
		set { _futuEntrustPrice = value; }
	    }

	    /// <summary>
	    /// 委托属性
	    /// </summary>
	    private string _entrustProp;
	    public string EntrustProp {
		get { return _entrustProp; }
		set { _entrustProp = value; }
	    }

	    /// <summary>
	    /// 委托场合
	    /// </summary>
	    private string _entrustOccasion;
	    public string EntrustOccasion {
		get { return _entrustOccasion; }
		set { _entrustOccasion = value; }
	    }

	    /// <summary>
	    /// 委托参考
	    /// </summary>
	    private string _entrustReference;
	    public string EntrustReference {
		get { return _entrustReference; }
		set { _entrustReference = value; }
	    }

        /// <summary>
        /// Recomputed on every read from the current Password: Tool.PwdString2Byte converts it,
        /// then Crypto.EncodeExCSharp encodes the result. Nothing is cached, so a Password change
        /// made before InitParams runs is picked up when the value is packed.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }
        /// <summary>
        /// Fixed at 338202, the same number as in the class name, and it has no setter.
        /// </summary>
        public int FunctionID
		{
			get { return 338202; }
		}

        /// <summary>
        /// Sets nothing, so until a caller assigns them, strings are null, ints 0, chars '\0' and
        /// the price 0.0. These defaults are packed as they stand.
        /// </summary>
        public Req338202()
        {
        }

        /// <summary>
        /// Works in two phases that must stay in step. All AddField calls come first, then all
        /// AddValue calls in the same order. The types also match pairwise: STRING with string, INT
        /// with int, CHAR with char, RAW with byte[], DOUBLE with double.
        /// </summary>
        public void InitParams(Prironor.Api.Ufx.Comm.IT2Packer packer, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
            // Every field is declared as DRT_INPUT with a final argument of 4. Each field name
            // comes from Variable.CMByte2String applied to a numeric key. To add a field, insert
            // an AddField here and an AddValue at the matching position below.
            packer.AddField(Variable.CMByte2String(8502), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, Prironor.Api.Ufx.Comm.T2PackerDirectionType.DRT_INPUT, 4);
	    packer.AddField(Variable.CMByte2String(23780), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, Prironor.Api.Ufx.Comm.T2PackerDirectionType.DRT_INPUT, 4);
	    packer.AddField(Variable.CMByte2String(18858), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, Prironor.Api.Ufx.Comm.T2PackerDirectionType.DRT_INPUT, 4);
	    packer.AddField(Variable.CMByte2String(11078), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, Prironor.Api.Ufx.Comm.T2PackerDirectionType.DRT_INPUT, 4);
	    packer.AddField(Variable.CMByte2String(906), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, Prironor.Api.Ufx.Comm.T2PackerDirectionType.DRT_INPUT, 4);
	    packer.AddField(Variable.CMByte2String(9286), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, Prironor.Api.Ufx.Comm.T2PackerDirectionType.DRT_INPUT, 4);
	    packer.AddField(Variable.CMByte2String(928), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, Prironor.Api.Ufx.Comm.T2PackerDirectionType.DRT_INPUT, 4);
	    // The only TYPE_RAW field, in 8th position. It pairs with the encoded Pwd bytes added at
	    // the same position below.
	    packer.AddField(Variable.CMByte2String(23838), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_RAW, Prironor.Api.Ufx.Comm.T2PackerDirectionType.DRT_INPUT, 4);
	    packer.AddField(Variable.CMByte2String(5820), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, Prironor.Api.Ufx.Comm.T2PackerDirectionType.DRT_INPUT, 4);
	    packer.AddField(Variable.CMByte2String(10602), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, Prironor.Api.Ufx.Comm.T2PackerDirectionType.DRT_INPUT, 4);
	    packer.AddField(Variable.CMByte2String(3234), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, Prironor.Api.Ufx.Comm.T2PackerDirectionType.DRT_INPUT, 4);
	    packer.AddField(Variable.CMByte2String(1206), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, Prironor.Api.Ufx.Comm.T2PackerDirectionType.DRT_INPUT, 4);
	    packer.AddField(Variable.CMByte2String(2568), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, Prironor.Api.Ufx.Comm.T2PackerDirectionType.DRT_INPUT, 4);
	    packer.AddField(Variable.CMByte2String(2606), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, Prironor.Api.Ufx.Comm.T2PackerDirectionType.DRT_INPUT, 4);
	    packer.AddField(Variable.CMByte2String(1460), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, Prironor.Api.Ufx.Comm.T2PackerDirectionType.DRT_INPUT, 4);
	    // The only TYPE_DOUBLE field, in 16th position. It pairs with FutuEntrustPrice.
	    packer.AddField(Variable.CMByte2String(3060), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_DOUBLE, Prironor.Api.Ufx.Comm.T2PackerDirectionType.DRT_INPUT, 4);
	    packer.AddField(Variable.CMByte2String(1706), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, Prironor.Api.Ufx.Comm.T2PackerDirectionType.DRT_INPUT, 4);
	    packer.AddField(Variable.CMByte2String(10824), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, Prironor.Api.Ufx.Comm.T2PackerDirectionType.DRT_INPUT, 4);
	    packer.AddField(Variable.CMByte2String(12952), Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, Prironor.Api.Ufx.Comm.T2PackerDirectionType.DRT_INPUT, 4);

	    // AddValue takes no field name, so each value is tied to its field only by call order. For
	    // example, swapping the FutuCode and FuturesAccount lines would send each string under the
	    // other's field name, with no type error to catch it.
	    packer.AddValue(UserToken);
	    packer.AddValue(OpBranchNo);
	    packer.AddValue(OpEntrustWay);
	    packer.AddValue(OpStation);
	    packer.AddValue(BranchNo);
	    packer.AddValue(ClientId);
	    packer.AddValue(FundAccount);
	    // Reads Pwd at this point, so the password is encoded during packing and only the encoded
	    // bytes go into the raw field.
	    packer.AddValue(Pwd);
	    packer.AddValue(FutuExchType);
	    packer.AddValue(FuturesAccount);
	    packer.AddValue(FutuCode);
	    packer.AddValue(EntrustBs);
	    packer.AddValue(FuturesDirection);
	    packer.AddValue(HedgeType);
	    // The int quantity, matching the TYPE_INT field declared 15th above.
	    packer.AddValue(EntrustAmount);
	    packer.AddValue(FutuEntrustPrice);
	    packer.AddValue(EntrustProp);
	    packer.AddValue(EntrustOccasion);
	    // The 19th and last value, matching the last declared field.
	    packer.AddValue(EntrustReference);
        }
    }
}
