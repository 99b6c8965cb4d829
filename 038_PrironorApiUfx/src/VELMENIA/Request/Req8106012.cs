/*
 * Holds the inputs of request 8106012 as settable properties and writes them into a T2 packer when
 * InitParams runs. InitParams first declares thirteen fields and then appends thirteen values in
 * the same sequence, so each value lands in the field declared at the same position. The password
 * is never packed as text: the packer gets bytes from Pwd, which derives them from Password on
 * every read. RequestID and FunctionID are not packed, and FunctionID is a fixed constant.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
/*
 * 合约委托
 */
namespace Prironor.Api.Ufx.VELMENIA.Request
{
    public class Req8106012 : IApiReq
    {
        private int _requestId;
        private int _opBranchNo;
        /// <summary>
        /// _opEntrustWay and _passwordType are single chars and are packed into TYPE_CHAR fields,
        /// so only a one-character code such as those listed in their summaries fits.
        /// </summary>
        private char _opEntrustWay;
        private string _opStation;
        private string _operatorNo;
        private string _password;
        private char _passwordType;
        private string _userToken;
        private string _exchangeType;
        private string _futuCode;
        private string _secondCode;
        private string _arbitCode;
        private int _requestNum;
        private string _positionStr;

        /// <summary>
        /// 请求编号，用于异步请求的应答匹配，由接口在10亿范围内自动生成
        /// </summary>
        public int RequestID 
        {
            get { return _requestId; }
            set { _requestId = value; }
		}
		
        /// <summary>
        /// 操作分支机构/
///输入值=0
///回参=操作员登录分支机构
/// </summary>
        public int OpBranchNo
        {
            get { return _opBranchNo; }
            set { _opBranchNo = value; }
        }
		
        /// <summary>
        /// 操作方式/
///网络委托 ：b 电话委托 ：t/
///柜面委托 ：c 磁卡委托 ：d/
///钱龙接口 ：i 银河接口：j/
///Reuters接口: k 大参/
///定制接口：l/
///远程代理委托 :m/
///银河财智 :n/
///乾隆定制:o/
///招银期货：p/
///证代上证通委托(柜台)：q/
///证代上证通委托(电话)：r/
///远程椅子（网上银行）:s/
///远程椅子（电话委托）:t/
///远程椅子（手机银行）:u/
///柜面指定交易 :v/
///证代交易： :w/
///致富汇大智慧委托:x
/// </summary>
        public char OpEntrustWay
        {
            get { return _opEntrustWay; }
            set { _opEntrustWay = value; }
        }
		
        /// <summary>
        /// 操作站点
/// </summary>
        public string OpStation
        {
            get { return _opStation; }
            set { _opStation = value; }
        }
		
        /// <summary>
        /// 操作员代码
/// </summary>
        public string OperatorNo
        {
            get { return _operatorNo; }
            set { _operatorNo = value; }
        }
		    
        /// <summary>
        /// 密码
/// </summary>
        public string Password
        {
            get { return _password; }
			set { _password = value; }
		}

        /// <summary>
        /// Recomputed on each read: Password is turned into bytes by Tool.PwdString2Byte, and those
        /// bytes go through Crypto.EncodeExCSharp. Nothing is cached, so changing Password after
        /// setting the other properties still changes what InitParams packs.
        /// </summary>
        public byte[] Pwd
        {
            get {  return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }

        /// <summary>
        /// 密码类别/
///0：非加密/
///1：DES加密/
///2：BASE64加密
/// </summary>
        public char PasswordType
        {
            get { return _passwordType; }
            set { _passwordType = value; }
        }
		
        /// <summary>
        /// 票证
/// </summary>
        public string UserToken
        {
            get { return _userToken; }
            set { _userToken = value; }
        }
		
        /// <summary>
        /// 交易市场代码
/// </summary>
        public string ExchangeType
        {
            get { return _exchangeType; }
            set { _exchangeType = value; }
        }
		
        /// <summary>
        /// 秒速通标的主代码/
///秒速通标的主代码/
///把将要改单/撤单的委托单的秒速通标的主代码/
///作为输入参数传进去
/// </summary>
        public string FutuCode
        {
            get { return _futuCode; }
            set { _futuCode = value; }
        }
		
        /// <summary>
        /// 秒速通标的次代码/
///秒速通标的次代码/
///把将要改单/撤单的委托单的秒速通标的次代码/
///作为输入参数传进去
/// </summary>
        public string SecondCode
        {
            get { return _secondCode; }
            set { _secondCode = value; }
        }
		
        /// <summary>
        /// 秒速通标的第三代码/
///秒速通标的第三代码/
///把将要改单/撤单的委托单的秒速通标的第三代码/
///作为输入参数传进去
/// </summary>
        public string ArbitCode
        {
            get { return _arbitCode; }
            set { _arbitCode = value; }
        }
		
        /// <summary>
        /// 1 ~ N*6 个字符表达的N个数字
/// </summary>
        public int RequestNum
        {
            get { return _requestNum; }
            set { _requestNum = value; }
        }
		
        /// <summary>
        /// 1+1+1+1+n+1+1+1+1+1+1+1+g+h+1+k
///n字符
/// </summary>
        public string PositionStr
        {
            get { return _positionStr; }
            set { _positionStr = value; }
        }
        /// <summary>
        /// Fixed code identifying this request; it is exposed as a property and is not among the
        /// packed fields.
        /// </summary>
        public int FunctionID
        {
            get { return 8106012; }
        }
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The declared types must match the values added below at the same position: INT,
            // CHAR, two STRING, RAW for the encoded password, CHAR, five STRING, INT, STRING.
            // Inserting or moving a field here without moving its AddValue shifts every later
            // value into the wrong field.
            packer.AddField(((char)23780).ToString(), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(((char)18858).ToString(), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(((char)11078).ToString(), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The keys used here for OperatorNo and below for RequestNum and PositionStr are the
            // same char-code keys Req8300590 uses for those properties, so changing one here makes
            // the two requests disagree.
            packer.AddField(((char)2080).ToString(), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(((char)23838).ToString(), T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(((char)23808).ToString(), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(((char)8502).ToString(), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(((char)1004).ToString(), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(((char)3234).ToString(), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(((char)3386).ToString(), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(((char)3356).ToString(), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // RequestNum is the second of only two INT fields; the value added at this position
            // must stay an int.
            packer.AddField(((char)23956).ToString(), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(((char)5758).ToString(), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Each AddValue fills the next declared field in turn. Unset string properties are
            // still passed, as null, which keeps thirteen values for thirteen fields.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(OperatorNo);
            // The RAW field receives the encoded bytes from Pwd, not the Password string.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(ExchangeType);
            packer.AddValue(FutuCode);
            packer.AddValue(SecondCode);
            packer.AddValue(ArbitCode);
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
        }
    }
}
